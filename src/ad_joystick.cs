using UnityEngine;

/// <summary>
/// Draws the joystick picture centred on its resting position, in screen pixels from the top
/// left; a subclass sets that position.
/// </summary>
public class ad_joystick : MonoBehaviour
{
	public Texture2D joustick_tx;

	protected float jous_awake_pos_x;
	protected float jous_awake_pos_y;

	void OnGUI ()
	{
		GUI.DrawTexture(new Rect(jous_awake_pos_x - joustick_tx.width/2, jous_awake_pos_y - joustick_tx.height/2, joustick_tx.width, joustick_tx.height), joustick_tx);
	}
}
