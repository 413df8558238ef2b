/*
 * Alternates between two textures at a fixed interval for a limited number of swaps.
 * StartTextureFlashing stores the settings, resets the count and marks the effect active. Draw is
 * called on every GUI pass: it flips the texture once delay_time has passed, counts the flip, and
 * reports whether the effect is still active.
 */
using UnityEngine;

public class SceneActivatingEffect : MonoBehaviour
{
	#region STRUCTURE
	struct TextureFlashingStr
	{
		public Rect rect;
		public Texture2D texture_1;
		public Texture2D texture_2;
		public float how_long;
		public bool activ;
		public float last_time;
		public float delay_time;
		public bool draw_tex_number_1;
		public int how_many_done;
	}
	#endregion STRUCTURE

	TextureFlashingStr textureFlashingStr;
	public bool Draw(Rect rect)
	{
		float curr_time = Time.time;
		float delta_time = curr_time - textureFlashingStr.last_time;

		if(delta_time > textureFlashingStr.delay_time)
		{
			textureFlashingStr.draw_tex_number_1 = !textureFlashingStr.draw_tex_number_1; 
			textureFlashingStr.last_time = Time.time;

			textureFlashingStr.how_many_done++;
		}

		// how_long counts flips, not seconds. With how_long 6 and delay_time 0.5, activ turns
		// false after six flips, about three seconds in, but Draw still draws a texture on that
		// call.
		if(textureFlashingStr.how_many_done >= textureFlashingStr.how_long)
		{
			textureFlashingStr.activ = false;
		}

		if(textureFlashingStr.draw_tex_number_1)
		{
			GUI.DrawTexture(rect, textureFlashingStr.texture_1);
		}
		else
		{
			GUI.DrawTexture(rect, textureFlashingStr.texture_2);
		}
		
		return textureFlashingStr.activ;
	}

	public void StartTextureFlashing(Rect _rect, Texture2D _texture_1, Texture2D _texture_2, int _how_long, float _delay_time)
	{
		textureFlashingStr.rect 		= _rect;
		textureFlashingStr.texture_1 	= _texture_1;
		textureFlashingStr.texture_2 	= _texture_2;
		textureFlashingStr.how_long 	= _how_long;
		textureFlashingStr.activ 		= true;
		textureFlashingStr.last_time 	= Time.time;
		textureFlashingStr.delay_time 	= _delay_time;
		textureFlashingStr.how_many_done = 0;
	}

	public bool IsActiv()
	{
		return textureFlashingStr.activ;
	}
}
