// Stand-in for the Edelweiss decal system: plain bases, nothing projected or drawn. Decals and
// SkinnedDecals make their renderer child object when they start, through the overridable methods.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
	public class DecalProjectorComponent : MonoBehaviour {}
	public class DecalProjectorGroup : MonoBehaviour {}
	public class DecalsMeshRenderer : MonoBehaviour {}
	public class SkinnedDecalProjectorComponent : MonoBehaviour {}
	public class SkinnedDecalProjectorGroup : MonoBehaviour {}
	public class SkinnedDecalsMeshRenderer : MonoBehaviour {}

	public class Decals : MonoBehaviour {
		protected void Start () {
			GameObject child = new GameObject ("Decals Mesh Renderer");
			child.transform.SetParent (transform, false);
			AddDecalsMeshRendererComponentToGameObject (child);
		}

		protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject (GameObject a_GameObject) {
			return a_GameObject.AddComponent<DecalsMeshRenderer> ();
		}
	}

	public class SkinnedDecals : MonoBehaviour {
		protected void Start () {
			GameObject child = new GameObject ("Skinned Decals Mesh Renderer");
			child.transform.SetParent (transform, false);
			AddSkinnedDecalsMeshRendererComponentToGameObject (child);
		}

		protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject (GameObject a_GameObject) {
			return a_GameObject.AddComponent<SkinnedDecalsMeshRenderer> ();
		}
	}
}
