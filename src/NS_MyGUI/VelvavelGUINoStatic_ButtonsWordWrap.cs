/*
 * Draws a button of a given width whose height is measured from its text at that width. It returns
 * whether the button was clicked together with the size it used, so a caller stacking buttons in a
 * scroll view can place the next one below.
 */
using UnityEngine;

namespace NS_MyGUI
{
    /// <summary>
    /// The scroll view of VelvavelGUINoStatic with word-wrapped buttons whose height follows their
    /// text at the width given.
    /// </summary>
    public class VelvavelGUINoStatic_ButtonsWordWrap : VelvavelGUINoStatic
    {
        public class ButtonScrollAdapted_Return
        {
            public bool Pressd;
            public Vector2 ButtonSize_dependentFromTextSize;
        }

        public ButtonScrollAdapted_Return ButtonScrollAdapted_HorAutoscale(int _x, int _y, int _width, string _text, TextAnchor _textAnchor, bool _clipText)
        {
            GUIStyle style = VelvavelGUIStatic.ButtonStyle(_textAnchor, true);
            style.clipping = _clipText ? TextClipping.Clip : TextClipping.Overflow;

            ButtonScrollAdapted_Return result = new ButtonScrollAdapted_Return();
            // Measured with the same style and width that draw the button, so the rect is exactly
            // as tall as the text needs in that style.
            result.ButtonSize_dependentFromTextSize = new Vector2(_width, style.CalcHeight(new GUIContent(_text), _width));
            result.Pressd = GUI.Button(new Rect(_x, _y, _width, result.ButtonSize_dependentFromTextSize.y), _text, style);
            return result;
        }
    }
}
