/*
 * Shows Screen.width and Screen.height at the top left and sets the shared label font size to 12.
 */
using UnityEngine;

public class PrintResolution : MonoBehaviour {

	void OnGUI(){
		GUI.skin.label.fontSize = 12;
		string msg = "Screen.width:"+Screen.width+"\n"
			+"Screen.height:"+Screen.height;

		GUI.Label(new Rect (0, 0, 500, 100), msg);
	}
}
