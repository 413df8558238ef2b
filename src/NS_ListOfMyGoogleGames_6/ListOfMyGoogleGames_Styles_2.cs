/*
 * Builds two shared GUIStyles once, in the static constructor. The first is a centred,
 * non-wrapping button style filled with the 1x1 button textures. The second is a centred, wrapping
 * black label with no background. Both take their font size from
 * ListOfMyGoogleGames_Overwrite_2.GetFontSize and have zero border, padding and margin. Every
 * caller gets the same instances, so a change made by one caller is seen by all of them.
 */
using UnityEngine;

namespace NS_ListOfMyGoogleGames_6
{
	public static class ListOfMyGoogleGames_Styles_2
	{
		public static GUIStyle buttonStyleCenterAlign;
		public static GUIStyle Label_black_center;

		static ListOfMyGoogleGames_Styles_2()
		{
			// The styles must exist before the Init methods run, because those methods set fields
			// on them.
			buttonStyleCenterAlign = new GUIStyle();
			Label_black_center     = new GUIStyle();
			
			InitSkin_buttonStyleCenterAlign();
			InitSkin_Label_black_center();
		}

		private static void InitSkin_buttonStyleCenterAlign()
		{
			buttonStyleCenterAlign.fontSize  = ListOfMyGoogleGames_Overwrite_2.GetFontSize();
			buttonStyleCenterAlign.wordWrap  = false;
			buttonStyleCenterAlign.clipping  = TextClipping.Clip;
			buttonStyleCenterAlign.border    = new RectOffset(0, 0, 0, 0);
			buttonStyleCenterAlign.alignment = TextAnchor.MiddleCenter;

			// Reading this field first runs the textures class's static constructor, so the
			// texture exists before it is assigned.
			buttonStyleCenterAlign.normal.background = ListOfMyGoogleGamesTextures.TextureButtons_FromColor;
			buttonStyleCenterAlign.normal.textColor  = ListOfMyGoogleGames_Overwrite_2.ColorText;

			// Hover reuses the normal texture, so only pressing the button changes its look.
			buttonStyleCenterAlign.hover.background  = ListOfMyGoogleGamesTextures.TextureButtons_FromColor;
			buttonStyleCenterAlign.hover.textColor   = ListOfMyGoogleGames_Overwrite_2.ColorText;

			buttonStyleCenterAlign.active.background = ListOfMyGoogleGamesTextures.TextureButtonsActive_FromColor;
			buttonStyleCenterAlign.active.textColor  = ListOfMyGoogleGames_Overwrite_2.ColorTextActive;

			buttonStyleCenterAlign.padding = new RectOffset(0, 0, 0, 0);
			buttonStyleCenterAlign.margin = new RectOffset(0, 0, 0, 0);
		}

		private static void InitSkin_Label_black_center()
		{
			Label_black_center.fontSize  = ListOfMyGoogleGames_Overwrite_2.GetFontSize();
			Label_black_center.wordWrap  = true;
			Label_black_center.clipping  = TextClipping.Clip;
			Label_black_center.border    = new RectOffset(0, 0, 0, 0);
			Label_black_center.alignment = TextAnchor.MiddleCenter;

			// With null backgrounds, only the text is drawn.
			Label_black_center.normal.background = null;
			Label_black_center.normal.textColor  = Color.black;

			Label_black_center.hover.background = null;
			Label_black_center.hover.textColor  = Color.black;

			Label_black_center.active.background = null;
			Label_black_center.active.textColor  = Color.black;

			Label_black_center.padding = new RectOffset(0, 0, 0, 0);
			Label_black_center.margin = new RectOffset(0, 0, 0, 0);
		}

	}
}
