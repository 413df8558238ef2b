/*
 * Bobs a camera up and down around its starting local height. Init must run first to record the
 * transform and its rest position. WavingYAxe, called once per frame, moves the camera by
 * _waveStep units per second toward the current bound and reverses direction once that bound is
 * passed.
 */
using UnityEngine;

public class StepsCameraWave
{
	Vector3 initCameraPosition = new Vector3();
	Transform cameraTransform = null;
	enum EnCurentWavingStage
	{
		UP,
		DUWN
	}
	EnCurentWavingStage curentWavingStage = EnCurentWavingStage.UP;

	public void Init(Transform _cameraTransform)
	{
		cameraTransform = _cameraTransform;
		initCameraPosition = _cameraTransform.localPosition;
	}
	
	//---------------------------------------------------------------------------------

	public void WavingYAxe(float _waveMaxDist = 0.2f, float _waveStep = 1)
	{	
		switch(curentWavingStage)
		{
			case EnCurentWavingStage.UP:
			{
				// With the defaults 0.2 and 1 and a rest y of 0, the camera climbs about one unit
				// per second until y reaches 0.2. The next call then only switches to DUWN without
				// moving.
				if(cameraTransform.localPosition.y < initCameraPosition.y + _waveMaxDist)
				{
					//Up
					cameraTransform.localPosition = 
						new Vector3(
						cameraTransform.localPosition.x, 
						cameraTransform.localPosition.y + (_waveStep * Time.deltaTime),
						cameraTransform.localPosition.z);
				}
				else
				{curentWavingStage = EnCurentWavingStage.DUWN;}
				break;
			}

			case EnCurentWavingStage.DUWN:
			{
				if(cameraTransform.localPosition.y > initCameraPosition.y - _waveMaxDist)
				{
					//Down
					cameraTransform.localPosition = 
						new Vector3(
						cameraTransform.localPosition.x, 
						cameraTransform.localPosition.y - (_waveStep * Time.deltaTime),
						cameraTransform.localPosition.z);
				}
				else
				{
					curentWavingStage = EnCurentWavingStage.UP;
				}

				break;
			}
		}
	}
}
