/*
 * Builds three GUIStyles once, in the static constructor. They are a blue button with left-aligned
 * text, a centred copy of it, and a chat-coloured variant. Colors come from
 * ListOfMyGoogleGames_Overwrite and backgrounds from ListOfMyGoogleGamesTextures. Normal and hover
 * use the same values, so hovering changes nothing.
 */
using UnityEngine;
using PixelPerfect_v1f1;

namespace NS_ListOfMyGoogleGames_6
{
    public static class ListOfMyGoogleGames_Styles
    {
        public static GUIStyle buttonStyle = new GUIStyle();
        public static GUIStyle buttonTextCenterStyle = new GUIStyle();
        public static GUIStyle buttonRightStyle = new GUIStyle();

        /// <summary>
        /// Order matters: the centred style copies buttonStyle, so buttonStyle must be filled
        /// first.
        /// </summary>
        static ListOfMyGoogleGames_Styles()
        {
            InitSkin_buttonStyle();
            InitSkin_buttonTextCenterStyle();
            InitSkin_buttonRightStyle();
        }

        private static void InitSkin_buttonStyle()
        {
            buttonStyle.fontSize = ListOfMyGoogleGames_Overwrite.GetFontSize();
            buttonStyle.wordWrap = false;
            buttonStyle.clipping = TextClipping.Clip;
            buttonStyle.border = new RectOffset(0, 0, 0, 0);
            buttonStyle.alignment = TextAnchor.MiddleLeft;

            // Normal and hover share the same texture and color; only active uses the darker pair.
            buttonStyle.normal.background = ListOfMyGoogleGamesTextures.TextureButtons_FromColor;
            buttonStyle.normal.textColor = ListOfMyGoogleGames_Overwrite.ColorText;

            buttonStyle.hover.background = ListOfMyGoogleGamesTextures.TextureButtons_FromColor;
            buttonStyle.hover.textColor = ListOfMyGoogleGames_Overwrite.ColorText;

            buttonStyle.active.background = ListOfMyGoogleGamesTextures.TextureButtonsActive_FromColor;
            buttonStyle.active.textColor = ListOfMyGoogleGames_Overwrite.ColorTextActive;

            // A 2-pixel inner padding on each side and no margin, so adjacent rects touch.
            int offsetTextFromBorder = 2;
            buttonStyle.padding = new RectOffset(offsetTextFromBorder, offsetTextFromBorder, offsetTextFromBorder, offsetTextFromBorder);
            buttonStyle.margin = new RectOffset(0, 0, 0, 0);
        }

        private static void InitSkin_buttonTextCenterStyle()
        {
            // Replaces the instance created by the field initializer with a copy of the finished
            // buttonStyle, changing only the alignment.
            buttonTextCenterStyle = ListOfMyGoogleGames_Helpers.CopyGUIStyle(buttonStyle);
            buttonTextCenterStyle.alignment = TextAnchor.MiddleCenter;
        }

        /// <summary>
        /// The same layout as buttonStyle, including MiddleLeft alignment, but with the chat
        /// textures and text colors.
        /// </summary>
        private static void InitSkin_buttonRightStyle()
        {
            buttonRightStyle.fontSize = ListOfMyGoogleGames_Overwrite.GetFontSize();
            buttonRightStyle.wordWrap = false;
            buttonRightStyle.clipping = TextClipping.Clip;
            buttonRightStyle.border = new RectOffset(0, 0, 0, 0);
            buttonRightStyle.alignment = TextAnchor.MiddleLeft;

            buttonRightStyle.normal.background = ListOfMyGoogleGamesTextures.TextureChatButtons_FromColor;
            buttonRightStyle.normal.textColor = ListOfMyGoogleGames_Overwrite.ColorChatText;

            buttonRightStyle.hover.background = ListOfMyGoogleGamesTextures.TextureChatButtons_FromColor;
            buttonRightStyle.hover.textColor = ListOfMyGoogleGames_Overwrite.ColorChatText;

            buttonRightStyle.active.background = ListOfMyGoogleGamesTextures.TextureChatButtonsActive_FromColor;
            buttonRightStyle.active.textColor = ListOfMyGoogleGames_Overwrite.ColorChatTextActive;

            int offsetTextFromBorder = 2;
            buttonRightStyle.padding = new RectOffset(offsetTextFromBorder, offsetTextFromBorder, offsetTextFromBorder, offsetTextFromBorder);
            buttonRightStyle.margin = new RectOffset(0, 0, 0, 0);
        }
    }
}
