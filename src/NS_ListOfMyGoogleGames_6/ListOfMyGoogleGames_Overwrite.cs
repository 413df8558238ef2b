/*
 * Static configuration for the panel: colors, sizes given in millimetres and converted to pixels
 * through PixelPerfect, and timing values in seconds. Screen-relative rectangles are rebuilt from
 * Screen in their getters. It also maps the selected language to a prefix string, and it reports
 * chat as off.
 */
using UnityEngine;
using PixelPerfect_v1f1;
using NS_PlayerSettings_2;
using NS_Localizator_5;

namespace NS_ListOfMyGoogleGames_6
{
    public class ListOfMyGoogleGames_Overwrite
    {
        public static Color ColorBackground = new Color(1, 1, 1, 0.5f);

        public static Color ColorButtons = ListOfMyGoogleGames_Helpers.ColorFrom255(63, 72, 204, 255);
        public static Color ColorText = ListOfMyGoogleGames_Helpers.ColorFrom255(255, 255, 255, 255);

        public static Color ColorButtonsActive = ListOfMyGoogleGames_Helpers.ColorFrom255(37, 45, 137, 255);
        public static Color ColorTextActive = ListOfMyGoogleGames_Helpers.ColorFrom255(255, 255, 255, 125525);

        public static Color ColorChatButtons = ListOfMyGoogleGames_Helpers.ColorFrom255(210, 84, 0, 255);
        public static Color ColorChatText = new Color (1, 1, 1, 1);

        public static Color ColorChatButtonsActive = ListOfMyGoogleGames_Helpers.ColorFrom255(155, 62, 0, 255);
        public static Color ColorChatTextActive = new Color (1, 1, 1, 1);

        public static Color ColorTextureCantLoadFromHosting = Color.gray;


        /// <summary>
        /// These sizes are converted once, when the class is first used.
        /// </summary>
        private static int ButtonsSize = PixelPerfect.MMtoPX(8);
        public static int OffsetHorisontalSmall = PixelPerfect.MMtoPX(1);
        private static float OffsetBetweenSeparatedButtons = PixelPerfect.MMtoPX(1);
        public static int PanelHeight = PixelPerfect.MMtoPX(5);

        /// <summary>
        /// The interval, in seconds, between automatic application changes in the manager's Update.
        /// </summary>
        public static float GetAppsAutoSlideIntervalSeconds = 10;

        /// <summary>
        /// Seconds for which a new-message marker is kept visible.
        /// </summary>
        public static float TextPanel_HowLongToShowNewText = 4;

        public static int HostingPluginVersion = 4;




        private static Rect Rect_MainPanel = new Rect(0, 0, 0, 0);
        private static Rect Rect_SeparatePanel_GamePanel = new Rect(0, 0, GetSeparateButtonWidth(), PanelHeight);
        /// <summary>
        /// These initializers read Screen.width on first use of the class; the getters below read
        /// it again on every call.
        /// </summary>
        private static Rect Rect_SeparatePanel_TextPanel = new Rect(Screen.width - GetSeparateButtonWidth(), 0, GetSeparateButtonWidth(), PanelHeight);

        public static int GetButtonsSize()
        {
            return ButtonsSize;
        }

        public static bool IsChatEnabled()
        {
            // Always false, so code using this check treats chat as disabled.
            return false;
        }

        public static string GetBundleIdentifer()
        {
            return PlayerSettingsVelvavel.bundleIdentifer;
        }

        public static int GetFontSize()
        {
            return PixelPerfect.MMtoPX(GlobalGameVars.Get_fontSizeDefaultMM());
        }

        /// <summary>
        /// Only EN and RU are mapped; any other language falls back to EN.
        /// </summary>
        public static string GetWWWLocatizationPrefix()
        {
            switch (Localizator.GetLanguargeSelected())
            {
                case AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN:
                    return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.EN.ToString();

                case AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.RU:
                    return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.RU.ToString();

                default:
                    return ListOfMyGoogleGames_WWWLocalizationEnum.EnumMain.EN.ToString();
            }
        }

        /// <summary>
        /// A square of ButtonsSize centred at the bottom edge. For example, a 1080x1920 screen and
        /// size 80 give (500, 1840, 80, 80).
        /// </summary>
        public static Rect GetRect_MainPanel()
        {
            Rect_MainPanel = new Rect(Screen.width / 2 - ButtonsSize / 2, Screen.height - ButtonsSize, ButtonsSize, ButtonsSize);
            return Rect_MainPanel;
        }

        public static Rect GetRect_SeparatePanel_GamePanel()
        {
            Rect_SeparatePanel_GamePanel.width = GetSeparateButtonWidth();
            return Rect_SeparatePanel_GamePanel;
        }

        public static Rect GetRect_SeparatePanel_TextPanel()
        {
            Rect_SeparatePanel_TextPanel.x = Screen.width - GetSeparateButtonWidth();
            Rect_SeparatePanel_TextPanel.width = GetSeparateButtonWidth();
            return Rect_SeparatePanel_TextPanel;
        }

        /// <summary>
        /// Half the screen width minus half the gap. For example, width 1080 and gap 10 give 535,
        /// so the game panel spans 0–535, the text panel starts at 545, and 10 px remain between
        /// them.
        /// </summary>
        private static int GetSeparateButtonWidth()
        {
            return (int)((Screen.width / 2) - OffsetBetweenSeparatedButtons / 2);
        }
    }
}
