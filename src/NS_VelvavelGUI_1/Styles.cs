/*
 * Keeps one shared GUIStyle for centered single-line labels, built in the static constructor with
 * a font size converted from GlobalGameVars' default in millimeters. Every
 * GetStyleLabelCenterAlign overload writes text color and size into that shared style and returns
 * the same object. An omitted argument falls back to white or to the default size, never to what
 * an earlier call set. A caller that keeps the returned style sees the changes made by later
 * calls.
 */
using UnityEngine;

//Simple static style library without MonoBehavior

namespace NS_VelvavelGUI_1
{
    public static class Styles
    {
        //labelCenterAlign
        private static Color   defaultColor_StyleLabelCenterAlign = Color.white;
        private static int     defaultFontSize_StyleLabelCenterAlign;
        private static GUIStyle labelCenterAlign;

        //Singl-------------------------------------------------------------------------------------------------
        static Styles()
        {
            // Computed before the style is configured, because InitStyle_labelCenterAlign reads
            // it.
            defaultFontSize_StyleLabelCenterAlign = PixelPerfect_v1f1.PixelPerfect.MMtoPX(GlobalGameVars.Get_fontSizeDefaultMM());

            // Must exist before InitStyle_labelCenterAlign runs, since that method changes this
            // object in place.
            labelCenterAlign = new GUIStyle();

            InitStyle_labelCenterAlign();
        }

        //Calls-------------------------------------------------------------------------------------------------
        public static GUIStyle GetStyleLabelCenterAlign(Color _in_fontColor, int _in_fontSize)
        {
            ChangeStyleTextColor    (labelCenterAlign, _in_fontColor);
            ChangeStyleTextSize(labelCenterAlign, _in_fontSize);
            
            return labelCenterAlign;
        }

        public static GUIStyle GetStyleLabelCenterAlign(int _in_fontSize)
        {
            // Resets the color to white so a color set by an earlier call doesn't carry over.
            ChangeStyleTextColor    (labelCenterAlign, defaultColor_StyleLabelCenterAlign);
            ChangeStyleTextSize(labelCenterAlign, _in_fontSize);
                        
            return labelCenterAlign;
        }

        public static GUIStyle GetStyleLabelCenterAlign(Color _in_fontColor)
        {
            ChangeStyleTextColor    (labelCenterAlign, _in_fontColor);
            ChangeStyleTextSize(labelCenterAlign, defaultFontSize_StyleLabelCenterAlign);
            
            return labelCenterAlign;
        }

        public static GUIStyle GetStyleLabelCenterAlign()
        {
            ChangeStyleTextColor    (labelCenterAlign, defaultColor_StyleLabelCenterAlign);
            ChangeStyleTextSize(labelCenterAlign, defaultFontSize_StyleLabelCenterAlign);
            
            return labelCenterAlign;
        }

        //private funcs-------------------------------------------------------------------------------------------------
        private static void InitStyle_labelCenterAlign()
        {
            ChangeStyleTextSize(labelCenterAlign, defaultFontSize_StyleLabelCenterAlign);
            // No wrapping together with Clip means long text is cut at the rect edge rather than
            // flowing onto new lines.
            labelCenterAlign.wordWrap               = false;

            labelCenterAlign.clipping = TextClipping.Clip;

            labelCenterAlign.border = new RectOffset(0, 0, 0, 0);
            labelCenterAlign.alignment = TextAnchor.MiddleCenter;

            // No backgrounds in any state, so the label draws only text over whatever lies beneath
            // it, such as a button texture.
            labelCenterAlign.normal.background      = null;
            labelCenterAlign.hover.background     = null;
            labelCenterAlign.active.background     = null;
            ChangeStyleTextColor(labelCenterAlign, defaultColor_StyleLabelCenterAlign);

            // Zero padding and margin let MiddleCenter center the text on the whole rect.
            int paddingValue = 0;
            labelCenterAlign.padding = new RectOffset(paddingValue, paddingValue, paddingValue, paddingValue);

            //no margin for automatic control
            labelCenterAlign.margin = new RectOffset(0, 0, 0, 0);
        }

        private static void ChangeStyleTextSize(GUIStyle _in_style, int _in_textSize)
        {
            _in_style.fontSize = _in_textSize;
        }

        private static void ChangeStyleTextColor(GUIStyle _in_style, Color _in_color)
        {
            // Normal, hover and active get the same color, so the text doesn't change under the
            // pointer or while pressed.
            _in_style.normal.textColor  = _in_color;
            _in_style.hover.textColor = _in_color;
            _in_style.active.textColor = _in_color;
        }
    }
}
