/*
 * Loads sceneToLoad through SceneLoader when this object's collider is clicked.
 */
using UnityEngine;

public class OnClickLoadScene : MonoBehaviour {

	[SerializeField]
	private string sceneToLoad = "scene1";
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnMouseDown(){
		SceneLoader.LoadScene(sceneToLoad);
	}
}
