using UnityEngine;
using NS_VelvavelGUI_1;

namespace NS_MyGUI
{
    /// <summary>
    /// Static GUI helpers: a button that reports each stage of a press, and one shared scroll
    /// view.
    /// </summary>
    public static class VelvavelGUIStatic
    {
        public enum EnButtonState
        {
            NONE,
            DOWN,
            HOLDING,
            UP_ON_DOWN_RECT,
            UP_OUT_OF_BUTTON
        }

        private static readonly VelvavelGUINoStatic scrollView = new VelvavelGUINoStatic();

        public static Vector2 scrollArea
        {
            get { return scrollView.scrollArea; }
            set { scrollView.scrollArea = value; }
        }

        public static void BeginScrolView(Rect _rect)
        {
            scrollView.BeginScrolView(_rect);
        }

        /// <summary>
        /// The skin's button text size and padding, with the anchor and wrapping given.
        /// </summary>
        internal static GUIStyle ButtonStyle(TextAnchor _textAnchor, bool _wordWrap)
        {
            GUIStyle style = new GUIStyle();
            style.fontSize = GUI.skin.button.fontSize;
            style.padding = GUI.skin.button.padding;
            style.alignment = _textAnchor;
            style.wordWrap = _wordWrap;
            return style;
        }

        /// <summary>
        /// Draws the button, then tells the stage of the press: DOWN in the frame it starts
        /// inside, HOLDING while held, and UP_ON_DOWN_RECT or UP_OUT_OF_BUTTON in the frame it is
        /// released inside or outside.
        /// </summary>
        public static EnButtonState ButtonShowStates(Rect _rect, string _text, TextAnchor _textAnchor, bool _wordWrap)
        {
            GUI.Button(_rect, _text, ButtonStyle(_textAnchor, _wordWrap));

            switch (InputSafeInsideOnGUI.GetInstance().Pressd(_rect))
            {
                case InputSafeInsideOnGUI.EnTouchPhase.PressdNow:
                    return EnButtonState.DOWN;
                case InputSafeInsideOnGUI.EnTouchPhase.Holding:
                    return EnButtonState.HOLDING;
                case InputSafeInsideOnGUI.EnTouchPhase.ReleasedInside:
                    return EnButtonState.UP_ON_DOWN_RECT;
                case InputSafeInsideOnGUI.EnTouchPhase.ReleasedOutside:
                    return EnButtonState.UP_OUT_OF_BUTTON;
            }
            return EnButtonState.NONE;
        }
    }
}
