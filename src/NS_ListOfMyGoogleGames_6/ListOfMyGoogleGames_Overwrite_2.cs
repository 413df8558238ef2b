/*
 * Central settings for the games-list package: colours, sizes in pixels, timing, the server
 * version and the screen rectangles of the panels. The static fields are computed once, when the
 * class is first touched. The Rect getters recompute from the current screen size on every call.
 * The styles class copies the text colours and font size at its own first use, so later changes to
 * those fields do not reach it.
 */
using UnityEngine;
using NS_Framework_3_1;
using NS_AdMobVelvavel;
using NS_ListOfMyGoogleGames_6;
using PixelPerfect_v1f1;
using ScreenPersantage_v1f1;

namespace NS_ListOfMyGoogleGames_6
{
    public class ListOfMyGoogleGames_Overwrite_2 
	{
        /*
            ПЕРЕОПРЕДЕЛЕНИЕ ЦВЕТОВ
            они задаются в формате 255 цветов .... потому что так привычнее. Значение передаюся в переменные класса Color, которые имеют диапазон от 0 до 1
            можно переделать так, чтобы вы могли задавать цвета в формате Color, но тогда появится небольшое неудобство - ведь наши все привычные
            цвета находятся в диапазоне от 0 до 255 так, что это нужно будет делить на 255, чтобы получить корректное значение для класса Color.
        */
		public static Color ColorBackground       = new Color(1, 1, 1, 1);
        /// <summary>
        /// Maps 0–255 channels to the 0–1 range of Color; 63, 72, 204 give about 0.247, 0.282, 0.8.
        /// </summary>
        public static Color ColorButtons          = ListOfMyGoogleGames_Helpers.ColorFrom255(63, 72, 204, 255);
        public static Color ColorText             = ListOfMyGoogleGames_Helpers.ColorFrom255(255, 255, 255, 255);

        public static Color ColorButtonsActive    = ListOfMyGoogleGames_Helpers.ColorFrom255(37, 45, 137, 255);
        public static Color ColorTextActive       = ListOfMyGoogleGames_Helpers.ColorFrom255(255, 255, 255, 125525);
        
        public static Color ColorChatButtons      = ListOfMyGoogleGames_Helpers.ColorFrom255(210,  84, 0, 255);
        public static Color ColorChatText         = new Color(1, 1, 1, 1);
        public static Color ColorChatButtonsActive= ListOfMyGoogleGames_Helpers.ColorFrom255(155, 62, 0, 255);
        public static Color ColorChatTextActive   = new Color(1, 1, 1, 1);

        public static Color ColorTextureCantLoadFromHosting = Color.gray;
		
		/*
            ПРОЧИЕ ПЕРЕОПРЕДЕЛЕНИЯ
        */
		public  static  int   OffsetHorisontalSmall   = PixelPerfect.MMtoPX( 1.0f  );
		/// <summary>
		/// These pixel sizes are fixed when the class initialises and do not follow later
		/// resolution changes.
		/// </summary>
		private static  float OffsetBetweenSeparatedButtons = PixelPerfect.MMtoPX( 1.0f  );
		private static  int   ButtonsSize = ScreenPersentage.PersentToPX( 13f );
		private static int BigGameImageSize = PixelPerfect.MMtoPX( 8 );
		private static int PanelGameButtonsOffset = PixelPerfect.MMtoPX( 1.0f ); // collum width and offset between them and right and left bounds

		
		/*
		 private
		 */
		private static Rect Rect_MainPanel = new Rect( 0, 0, 0, 0 );
		/// <summary>
		/// Static initialisers run in text order, so ButtonsSize and the offset above are already
		/// set when these rects read them; moving those fields below would leave zeros.
		/// </summary>
		private static Rect Rect_SeparatePanel_GamePanel = new Rect( 0, 0, GetSeparateButtonWidth(), ButtonsSize );
		private static Rect Rect_SeparatePanel_TextPanel = new Rect( Screen.width - GetSeparateButtonWidth(), 0, GetSeparateButtonWidth(), ButtonsSize );
		
		/// <summary>
		/// A field despite its Get name; the manager's Update reads it as the auto-slide interval.
		/// </summary>
		public static float GetAppsAutoSlideIntervalSeconds = 5; // seconds
		public static float TextPanel_HowLongToShowNewText  = 4; // seconds
		public static int   HostingPluginVersion = 4; // это чтобы можно было обновлять плагин и при этом не разрушать работоспособность всех старых плагинов на сервере


		public static int GetButtonsSize()
		{
			return ButtonsSize;
		}
		
        public static int GetBigGameImageSize()
		{
			return BigGameImageSize;
		}
		
		public static int GetPanelGameButtonsOffset()
		{
			return PanelGameButtonsOffset;
		}

        public static bool IsChatEnabled()
		{
			return true;
		} 
		
		
        public static int GetTopOffset()
		{
			// One and a half banner heights; for example, a 50-pixel banner gives 50 + 25 = 75.
			return AdsSizeHelper.Banner_HEIGHT_PIXELS + AdsSizeHelper.Banner_HEIGHT_PIXELS/2;
		} 
		
		public static string GetBundleIdentifer()
		{
            return NS_PlayerSettings_2.PlayerSettingsVelvavel.bundleIdentifer;
		}
		
        public static int GetFontSize()
		{ 
            return PixelPerfect.MMtoPX( GlobalGameVars.Get_fontSizeDefaultMM() );	
		}
		
		public static string GetWWWLocatizationPrefix()
		{
				// Any language other than RU, including languages not listed here, sends EN.
				switch (NS_Localizator_5.Localizator.GetLanguargeSelected())
				{
					case NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN:
						return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.EN.ToString();

					case NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.RU:
						return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.RU.ToString();

					default:
						return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.EN.ToString();
				}
		}
		
		public static Rect GetRect_MainPanel()
		{
			// Centred horizontally at the bottom edge; on a 1080x1920 screen with 140-pixel
			// buttons this gives x 470, y 1780 and a 140 square.
			Rect_MainPanel = new Rect( Screen.width/2 - ButtonsSize/2, Screen.height - ButtonsSize, ButtonsSize, ButtonsSize );
			return Rect_MainPanel;
		}
		
		public static Rect GetRect_SeparatePanel_GamePanel()
		{
			// Only the width is refreshed; x stays 0 and the height keeps the ButtonsSize from
			// initialisation.
			Rect_SeparatePanel_GamePanel.width = GetSeparateButtonWidth();
			return Rect_SeparatePanel_GamePanel;
		}

		public static Rect GetRect_SeparatePanel_TextPanel()
		{
			// Anchored to the right edge, so x plus width always equals Screen.width.
			Rect_SeparatePanel_TextPanel.x = Screen.width - GetSeparateButtonWidth();
			Rect_SeparatePanel_TextPanel.width = GetSeparateButtonWidth();
			return Rect_SeparatePanel_TextPanel;
		}
		
		
		
		// support functions for this class
		private static int GetSeparateButtonWidth()
		{
			// Half the screen minus half the gap, truncated. Width 1080 with a 12-pixel gap gives
			// 540 - 6 = 534, which leaves 12 pixels between the two panels.
			return (int)(Screen.width/2 - OffsetBetweenSeparatedButtons/2);
		}
		
	}
}
