using UnityEngine;

/// <summary>
/// Holds no state and runs nothing in Start or Update.
/// </summary>
public class ManuManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
