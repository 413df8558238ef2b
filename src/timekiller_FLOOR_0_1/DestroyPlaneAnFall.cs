using UnityEngine;

namespace timekiller_FLOOR_0_1
{
public class DestroyPlaneAnFall : MonoBehaviour {
	
	[SerializeField]
	private Story firstStoryCube;
	
	private static DestroyPlaneAnFall instance;
	public static DestroyPlaneAnFall Instance { get { return instance; } } 
	
	// Use this for initialization
	void Start () {
		// Instance stays null until Start runs; the last started one wins.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Destroy (){
	}
}
}
