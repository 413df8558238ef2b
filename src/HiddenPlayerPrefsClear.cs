/*
 * Draws a 30-pixel button near the top-left corner that deletes all PlayerPrefs. When show is
 * false, an empty GUIStyle makes it invisible but it still works.
 */
using UnityEngine;


public class HiddenPlayerPrefsClear : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	[SerializeField]
	bool show = true;

	void OnGUI(){
		Rect rect = new Rect(0,35,30,30);
		if(show){
			if(GUI.Button(rect,string.Empty)){
				PlayerPrefs.DeleteAll();
			}
		}else{
			if(GUI.Button(rect,string.Empty,new GUIStyle())){
				PlayerPrefs.DeleteAll();
			}
		}
		
	}
}
