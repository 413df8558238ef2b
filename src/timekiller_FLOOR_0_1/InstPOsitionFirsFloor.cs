using UnityEngine;
namespace timekiller_FLOOR_0_1
{
public class InstPOsitionFirsFloor : MonoBehaviour {
	public Transform instPosition;
	
	private static InstPOsitionFirsFloor instance;
	public static InstPOsitionFirsFloor Instance { get { return instance; } }
	
	// Use this for initialization
	void Start () {
		// Null until Start runs; with several objects, the last started wins.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}		 
	
}
}
