/*
 * Scales a touch's movement in one event to the current frame's duration, returning 0 when the
 * touch reports no elapsed time.
 */
using UnityEngine;

public static class IndependentSlide
{
	public static float X_SpeedDependent(Touch _touch)
	{
		if(_touch.deltaTime > 0)
		{return _touch.deltaPosition.x * (Time.deltaTime / _touch.deltaTime);}
		else
		{return 0;}
	}

	public static float Y_SpeedDependent(Touch _touch)
	{
		if(_touch.deltaTime > 0)
		{return _touch.deltaPosition.y * (Time.deltaTime / _touch.deltaTime);}
		else
		{return 0;}
	}
}
