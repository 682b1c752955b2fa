public enum WheelPos
{
	FRONT_LEFT = 0,   /* This is the standard ordering for WheelCollider.GetWorldPose - see http://unity3d.com/support/documentation/ScriptReference/WheelCollider.GetWorldPose.html */
	FRONT_RIGHT = 1,
	REAR_LEFT = 2,
	REAR_RIGHT = 3
};
