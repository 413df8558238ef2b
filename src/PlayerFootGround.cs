/*
 * Returns the position and forward vector of the transform cached in Start; calls made before
 * Start find transformMy null.
 */
using UnityEngine; 
 
public class PlayerFootGround : MonoBehaviour {
	
	Transform transformMy;
	
	[HideInInspector]
	public Vector3 getPosition(){
		return transformMy.position;
	}
	[HideInInspector]
	public Vector3 getForward(){
		return transformMy.forward;
	}
	
	void Start () {
		transformMy = this.transform;
	}
	 
	void Update () {
	
	}
	
}
