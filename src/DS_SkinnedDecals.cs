using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecals : SkinnedDecals
{
	protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
	{
		SkinnedDecalsMeshRenderer meshRenderer = a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
		return meshRenderer;
	}
}
