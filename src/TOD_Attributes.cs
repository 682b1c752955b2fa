/*
 * Three Unity property attributes that carry float bounds for an inspector field: a minimum, a
 * maximum, or both, each stored unchanged from its constructor.
 */
using UnityEngine;

public class TOD_MinAttribute : PropertyAttribute
{
	public float min;

	public TOD_MinAttribute(float min) : base()
	{
		this.min = min;
	}
}

public class TOD_MaxAttribute : PropertyAttribute
{
	public float max;

	public TOD_MaxAttribute(float max) : base()
	{
		this.max = max;
	}
}

public class TOD_RangeAttribute : PropertyAttribute
{
	public float min;
	public float max;

	public TOD_RangeAttribute(float min, float max) : base()
	{
		this.min = min;
		this.max = max;
	}
}
