/*
 * On Escape, disconnects from Photon and loads sceneToLoad through SceneLoader.
 */
using UnityEngine;

public class LoadSceneOnEsc : MonoBehaviour {

	[SerializeField]
	private string sceneToLoad = "scene1";

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			PhotonNetwork.Disconnect();
			SceneLoader.LoadScene(sceneToLoad);
		}
	}
}
