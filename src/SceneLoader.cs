/*
 * Loads scenes in two steps. The static LoadScene stores the target name and opens the
 * "sceneLoader" scene. There, this component draws waitImage in the centre and loads the stored
 * scene on its first Update. The name is static, so it survives the scene change.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour {

	[SerializeField]
	private Texture2D waitImage;
	void Start () {
	
	}
	
	public static void LoadScene(string _name){
		sceneToLoadName = _name;
		Application.LoadLevel("sceneLoader");
	}
	static string sceneToLoadName = string.Empty;
	
	void OnGUI(){
		GUI.DrawTexture(new Rect(Screen.width/2 - waitImage.width/2, Screen.height/2 - waitImage.height/2,waitImage.width,waitImage.height),waitImage);
	}
	bool wasLoaded = false;
	void Update(){
		if(wasLoaded == false){
			wasLoaded = true;
			Application.LoadLevel(sceneToLoadName);
		}
	}
}
