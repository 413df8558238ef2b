/*
 * Eases the object's position and rotation toward target values on each frame. TranslateZ, RotateY
 * and the setters change only the targets, which Start seeds from the current transform. Update
 * covers a lerpSpeed fraction of the remaining gap per frame, so motion slows near the target and
 * depends on frame rate.
 */
using UnityEngine;

public class TransformLerp : MonoBehaviour 
{
	public 	bool 		transformLerp;
	public  bool 		eulerLerp = true;

	public 	float 		lerpSpeed 	= 0.01f;		

	private Vector3 	vtNextPos;
	private Vector3 	vtNextRot;
	
	public Vector3 VTNextPos 
	{
		set 
		{ 
			vtNextPos = value;
		}
	}

	public Vector3 VTNextkRot
	{
		set 
		{ 
			vtNextRot = value;
		}
	}

	void Start()
	{
		vtNextPos = transform.position;
		vtNextRot = transform.eulerAngles;
	}

	public void TranslateZ(float _zTranslatePower)
	{
		// Uses the current forward direction, so repeated calls add up along whichever way the
		// object faces at each call.
		vtNextPos += transform.forward * _zTranslatePower;
	}

	public void RotateY(float _yRotPower)
	{
		vtNextRot = new Vector3(vtNextRot.x, vtNextRot.y + _yRotPower, vtNextRot.z);
	}


	void Update()
	{
		if(transformLerp == true)
		{
			transform.position = 	Vector3.Lerp(transform.position, vtNextPos, lerpSpeed)	;
		}
		
		if(eulerLerp == true)
		{
			transform.rotation = 
				Quaternion.Slerp(Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z) , 
				                 Quaternion.Euler(vtNextRot.x, vtNextRot.y, vtNextRot.z) , lerpSpeed)	;
		}
	}
}
