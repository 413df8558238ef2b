/*
 * Draws a slider that edits CaracterMove.rotation_speed_divider between 1 and 150 with its value
 * shown, then a full-screen box and a Finish button. Returns true on the pass where Finish is
 * clicked.
 */
using UnityEngine;

public class Settings
{
	public static bool OnGUIMy()
	{
		CaracterMove.rotation_speed_divider = GUI.HorizontalSlider(new Rect(20, 20, 200, 10), 
		                                                           CaracterMove.rotation_speed_divider, 1, 150);
		GUI.Label(new Rect(20, 40, 200, 40), CaracterMove.rotation_speed_divider + string.Empty);


		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
	
		if ( GUI.Button (new Rect (Screen.width - 100, Screen.height - 40, 100, 40), "Finish") == true )
		{
			return true;
		}

		return false;
	}
}
