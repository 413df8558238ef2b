using UnityEngine;

/// <summary>
/// Spins the object and pulses each scale axis on its own between a random minimum and 1.
/// </summary>
public class StotyObjectRandomizer : MonoBehaviour {

	Vector3 rotateSpeed;
	Vector3 scaleMin ;
	Vector3 scaleSpeed ;
	/// <summary>
	/// Axes start shrinking. A direction turns back toward the range only after a bound is
	/// crossed, so scale may pass it by one frame's step.
	/// </summary>
	int scaleXDirection = -1;
	int scaleYDirection = -1;
	int scaleZDirection = -1;
	
	int GetRandomRotateSpeed (){
		return Random.Range (70, 100);
	}
	
	float GetRandomScale (){
		return Random.Range (0.5f, 1f);
	}
	
	float GetRandomScaleSpeed (){
		return Random.Range (0.4f, 1f);
	}
	
	// Use this for initialization
	void Start () {

		rotateSpeed = new Vector3(GetRandomRotateSpeed(), GetRandomRotateSpeed(), GetRandomRotateSpeed());
		scaleMin = new Vector3(
			GetRandomScale(), 
			GetRandomScale(), 
			GetRandomScale());
		
		scaleSpeed = new Vector3 (GetRandomScaleSpeed(), GetRandomScaleSpeed(), GetRandomScaleSpeed());
		
		// Reading .material gives this renderer its own material copy, so each object keeps its
		// own colour. Only RGB is random; alpha is fixed.
		this.GetComponent<Renderer>().material.color  = new Color (Random.Range(0,255)/255f, Random.Range(0,255)/255f,Random.Range(0,255)/255f, 0.68235296f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (rotateSpeed.x*Time.deltaTime, rotateSpeed.y*Time.deltaTime, rotateSpeed.z*Time.deltaTime);
		transform.localScale = new Vector3 (
			transform.localScale.x +scaleXDirection* scaleSpeed.x *Time.deltaTime,
			transform.localScale.y +scaleYDirection* scaleSpeed.y *Time.deltaTime,
			transform.localScale.z +scaleZDirection* scaleSpeed.z *Time.deltaTime);
		
		if(transform.localScale.x < scaleMin.x ||transform.localScale.x > 1f){scaleXDirection = transform.localScale.x < scaleMin.x ? 1 : -1;}
		if(transform.localScale.y < scaleMin.y ||transform.localScale.y > 1f){scaleYDirection = transform.localScale.y < scaleMin.y ? 1 : -1;}
		if(transform.localScale.z < scaleMin.z ||transform.localScale.z > 1f){scaleZDirection = transform.localScale.z < scaleMin.z ? 1 : -1;}
	}
}
