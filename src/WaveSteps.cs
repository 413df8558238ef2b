/*
 * Bobs a transform vertically along a sine wave around its first-seen local position. The first
 * ProcessingY call only records that position. Later calls advance the phase by Speed per second
 * and set the height to the initial value plus sine times TopBottomBounds.
 */
using UnityEngine;

public class WaveSteps
{
	public float TopBottomBounds = 0.3f;
	public float Speed =  4;

	private float stepsDone;
	private bool wasInit = false;
	private Vector3 initPosition = Vector3.zero;
	public WaveSteps(float topBottomBounds, float speed)
	{
		TopBottomBounds = topBottomBounds;
		Speed = speed;
	}
	//---------------------------------------------------------------------------------

	public WaveSteps()
	{
	}

	//---------------------------------------------------------------------------------
	 
	public void ProcessingY(Transform transformOfCamera)
	{
		if(wasInit) 
		{
			stepsDone += Speed * Time.deltaTime;
			// With the defaults 4 and 0.3, one full up-and-down cycle takes about 1.57 seconds and
			// spans 0.6 units. The x and z offsets from the initial position are reset each call.
			transformOfCamera.localPosition = initPosition + new Vector3(0, Mathf.Sin(stepsDone) * TopBottomBounds, 0);
		}
		else
		{
			wasInit = true;
			initPosition = transformOfCamera.localPosition;
		}
	}
}
