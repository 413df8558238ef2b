using UnityEngine;

public class ad_joustick_rl : ad_joystick
{
	// Use this for initialization
	void Start ()
	{
		jous_awake_pos_x = Screen.width/2;
		// Centred horizontally, with the centre one and a half texture heights above the bottom.
		jous_awake_pos_y = Screen.height - (joustick_tx.height/2) - joustick_tx.height;
	}
	
	// Update is called once per frame
	void Update () { }
}
