// Stand-in for the Unity engine: immediate-mode GUI with one pass a frame. Nothing is rendered: each
// control drawn is recorded (Host.Gui) with its screen rect and text. Text is measured with a fixed font
// metric. Buttons fire in the frame the left button is released inside after a press inside; typed text
// goes to the focused text field.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextClipping { Overflow, Clip }

    public class GUIContent
    {
        public string text = string.Empty;
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? string.Empty; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        public int fontSize;
        public bool wordWrap;
        public TextClipping clipping;
        public TextAnchor alignment;
        public RectOffset border = new RectOffset(), padding = new RectOffset(), margin = new RectOffset();
        public GUIStyleState normal { get; } = new GUIStyleState();
        public GUIStyleState hover { get; } = new GUIStyleState();
        public GUIStyleState active { get; } = new GUIStyleState();

        public GUIStyle() { }

        /// <summary>The current skin's style of that name ("label", "button", "box", "textfield", "textarea").</summary>
        public static implicit operator GUIStyle(string styleName) { return GUI.skin.Find(styleName); }

        internal int Size { get { return fontSize > 0 ? fontSize : GUI.DefaultFontSize; } }
        internal static float CharWidth(int size) { return size * 0.5f; }
        internal static float LineHeight(int size) { return (float)Math.Ceiling(size * 1.25f); }

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = (content.text ?? string.Empty).Split('\n');
            float w = lines.Max(l => l.Length) * CharWidth(Size);
            return new Vector2(w + padding.horizontal, lines.Length * LineHeight(Size) + padding.vertical);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            if (!wordWrap) return CalcSize(content).y;
            return Wrap(content.text, width - padding.horizontal).Count * LineHeight(Size) + padding.vertical;
        }

        /// <summary>Breaks text into lines of at most width pixels, at spaces where it can.</summary>
        internal List<string> Wrap(string text, float width)
        {
            int perLine = Math.Max(1, (int)(width / CharWidth(Size)));
            List<string> result = new List<string>();
            foreach (string paragraph in (text ?? string.Empty).Split('\n'))
            {
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string w = word;
                    string candidate = line.Length == 0 ? w : line + " " + w;
                    if (candidate.Length <= perLine) { line = candidate; continue; }
                    if (line.Length > 0) result.Add(line);
                    while (w.Length > perLine) { result.Add(w.Substring(0, perLine)); w = w.Substring(perLine); }
                    line = w;
                }
                result.Add(line);
            }
            return result;
        }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle { name = "label", wordWrap = true, alignment = TextAnchor.UpperLeft, padding = new RectOffset(2, 2, 2, 2) };
        public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter, padding = new RectOffset(6, 6, 3, 3) };
        public GUIStyle box = new GUIStyle { name = "box", wordWrap = true, alignment = TextAnchor.UpperCenter, padding = new RectOffset(4, 4, 4, 4) };
        public GUIStyle textField = new GUIStyle { name = "textfield", alignment = TextAnchor.UpperLeft, padding = new RectOffset(3, 3, 3, 3) };
        public GUIStyle textArea = new GUIStyle { name = "textarea", wordWrap = true, alignment = TextAnchor.UpperLeft, padding = new RectOffset(3, 3, 3, 3) };

        public GUISkin() { box.normal.background = new Texture2D(1, 1); button.normal.background = new Texture2D(1, 1); }

        internal GUIStyle Find(string styleName)
        {
            foreach (GUIStyle s in new[] { label, button, box, textField, textArea })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            // An unknown name gives the label style in this stub. Unity instead logs a warning and
            // returns its error style.
            return label;
        }
    }

    /// <summary>One control drawn in the last GUI pass: kind, rect on the screen (top-left origin), text.</summary>
    public class GuiControl
    {
        public string Kind;
        public Rect Rect;
        public string Text;
        public int FontSize;
        public string Name;
        public Texture Image;
        public override string ToString()
        {
            return Kind + " [" + (int)Rect.x + "," + (int)Rect.y + " " + (int)Rect.width + "x" + (int)Rect.height + "] \"" + Text + "\"";
        }
    }

    public static class GUI
    {
        internal const int DefaultFontSize = 12;
        internal static GUISkin defaultSkin = new GUISkin();
        static GUISkin current;
        public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
        /// <summary>
        /// Never applied to the recorded controls in this stub, whereas Unity tints what is drawn
        /// with it.
        /// </summary>
        public static Color color = Color.white;
        /// <summary>
        /// Stored but unused in this stub. In Unity, scripts with lower depth draw on top and take
        /// input first.
        /// </summary>
        public static int depth;

        internal static int lastId, hotControl, keyboardControl;
        internal static string nextName, focusName;
        internal static Vector2 mouse;
        internal static bool mouseDown, mouseUp, mouseHeld;
        struct Frame { public Vector2 origin; public Rect clip; }
        static readonly Stack<Frame> frames = new Stack<Frame>();

        internal static void BeginPass()
        {
            Host.Gui.Clear();
            lastId = 0;
            frames.Clear();
            GUILayout.areas.Clear();
            namedIds.Clear();
            frames.Push(new Frame { origin = Vector2.zero, clip = new Rect(0, 0, Screen.width, Screen.height) });
            mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            mouseDown = Input.GetMouseButtonDown(0);
            mouseUp = Input.GetMouseButtonUp(0);
            mouseHeld = Input.GetMouseButton(0);
        }

        internal static void BeginScript() { current = null; color = Color.white; }

        internal static void EndPass()
        {
            if (mouseUp) hotControl = 0;
            focusName = null;
        }

        internal static void Reset()
        {
            defaultSkin = new GUISkin(); current = null; hotControl = keyboardControl = lastId = 0;
            nextName = focusName = null; frames.Clear();
        }

        static Rect ToScreen(Rect r) { Vector2 o = frames.Peek().origin; return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }
        static bool MouseIn(Rect screenRect) { return screenRect.Contains(mouse) && frames.Peek().clip.Contains(mouse); }

        static GuiControl Record(string kind, Rect r, string text, GUIStyle style)
        {
            GuiControl c = new GuiControl { Kind = kind, Rect = ToScreen(r), Text = text ?? string.Empty, FontSize = style == null ? 0 : style.Size, Name = nextName };
            Host.Gui.Add(c);
            return c;
        }

        static readonly Dictionary<string, int> namedIds = new Dictionary<string, int>();

        static int NextId(out string controlName)
        {
            controlName = nextName;
            nextName = null;
            int id = ++lastId;
            if (controlName != null) namedIds[controlName] = id;
            if (controlName != null && controlName == focusName) keyboardControl = id;
            return id;
        }

        static bool ButtonWork(Rect r, string text, GUIStyle style)
        {
            GuiControl rec = Record("Button", r, text, style);
            int id = NextId(out _);
            bool inside = MouseIn(rec.Rect);
            if (mouseDown && inside) hotControl = id;
            return mouseUp && hotControl == id && inside;
        }

        public static bool Button(Rect position, string text) { return ButtonWork(position, text, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return ButtonWork(position, text, style); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            bool pressed = ButtonWork(position, content.text, style);
            Host.Gui[Host.Gui.Count - 1].Image = content.image;
            return pressed;
        }

        public static void Label(Rect position, string text) { Record("Label", position, text, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
        public static void Box(Rect position, string text) { Record("Box", position, text, skin.box); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
        public static void DrawTexture(Rect position, Texture image)
        {
            Record("Texture", position, image == null ? string.Empty : image.name, null).Image = image;
        }

        static string TextWork(string kind, Rect r, string text, GUIStyle style, bool multiline)
        {
            text = text ?? string.Empty;
            GuiControl rec = Record(kind, r, text, style);
            int id = NextId(out _);
            if (mouseDown && MouseIn(rec.Rect)) keyboardControl = id;
            if (keyboardControl == id)
            {
                foreach (char ch in Input.inputString)
                {
                    // Backspace and typed characters always act at the end of the text in this
                    // stub, not at a cursor position as in Unity.
                    if (ch == '\b') { if (text.Length > 0) text = text.Substring(0, text.Length - 1); }
                    else if (ch == '\n' || ch == '\r') { if (multiline) text += "\n"; }
                    else text += ch;
                }
                rec.Text = text;
            }
            return text;
        }

        public static string TextField(Rect position, string text) { return TextWork("TextField", position, text, skin.textField, false); }
        public static string TextArea(Rect position, string text) { return TextWork("TextArea", position, text, skin.textArea, true); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            GuiControl rec = Record("Slider", position, value.ToString("0.##"), null);
            int id = NextId(out _);
            if (mouseDown && MouseIn(rec.Rect)) hotControl = id;
            if (hotControl == id && (mouseHeld || mouseUp) && rec.Rect.width > 0)
            {
                float t = Mathf.Clamp01((mouse.x - rec.Rect.x) / rec.Rect.width);
                value = leftValue + t * (rightValue - leftValue);
                rec.Text = value.ToString("0.##");
            }
            return value;
        }

        public static void SetNextControlName(string name) { nextName = name; }
        /// <summary>Focuses the named control, at once when it was drawn already in this pass.</summary>
        public static void FocusControl(string name)
        {
            if (namedIds.TryGetValue(name, out int id)) keyboardControl = id;
            else focusName = name;
        }

        const float ScrollbarWidth = 15;
        static float thumbGrab;

        /// <summary>
        /// Controls inside are offset by the scroll position and clipped to the view. Content taller
        /// than the view gets a vertical scrollbar at the view's right edge: a press on its track above
        /// or below the thumb moves the view by a page, and the thumb follows a drag.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Rect screen = ToScreen(position);
            int id = NextId(out _);
            float range = viewRect.height - position.height;
            scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
            scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, range));
            // Only a vertical scrollbar is made in this stub, although x is still clamped. Unity
            // also draws a horizontal scrollbar when viewRect is wider than position.
            if (range > 0)
            {
                Rect track = Record("Scrollbar", new Rect(position.xMax - ScrollbarWidth, position.y, ScrollbarWidth, position.height), string.Empty, null).Rect;
                float thumbHeight = track.height * position.height / viewRect.height;
                float thumbY = track.y + (track.height - thumbHeight) * scrollPosition.y / range;
                if (mouseDown && MouseIn(track))
                {
                    if (mouse.y < thumbY) scrollPosition.y -= position.height;
                    else if (mouse.y > thumbY + thumbHeight) scrollPosition.y += position.height;
                    else { hotControl = id; thumbGrab = mouse.y - thumbY; }
                }
                else if (hotControl == id && (mouseHeld || mouseUp))
                    scrollPosition.y = (mouse.y - thumbGrab - track.y) / (track.height - thumbHeight) * range;
                scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, range);
                Host.Gui.Add(new GuiControl { Kind = "ScrollbarThumb", Rect = new Rect(track.x, track.y + (track.height - thumbHeight) * scrollPosition.y / range, track.width, thumbHeight), Text = string.Empty });
                screen.width = Math.Max(0, screen.width - ScrollbarWidth);
            }
            Rect clip = Intersect(frames.Peek().clip, screen);
            frames.Push(new Frame { origin = new Vector2(screen.x - scrollPosition.x + viewRect.x, screen.y - scrollPosition.y + viewRect.y), clip = clip });
            return scrollPosition;
        }

        public static void EndScrollView() { if (frames.Count > 1) frames.Pop(); }

        internal static void PushArea(Rect r)
        {
            Rect screen = ToScreen(r);
            frames.Push(new Frame { origin = new Vector2(screen.x, screen.y), clip = Intersect(frames.Peek().clip, screen) });
        }
        internal static void PopArea() { if (frames.Count > 1) frames.Pop(); }

        static Rect Intersect(Rect a, Rect b)
        {
            float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
            return new Rect(x, y, Math.Max(0, Math.Min(a.xMax, b.xMax) - x), Math.Max(0, Math.Min(a.yMax, b.yMax) - y));
        }
    }

    public static class GUIUtility
    {
        public static int keyboardControl { get { return GUI.keyboardControl; } set { GUI.keyboardControl = value; } }
        public static int hotControl { get { return GUI.hotControl; } set { GUI.hotControl = value; } }
    }

    public static class GUILayout
    {
        internal static readonly Stack<(float width, float cursor)> areas = new Stack<(float, float)>();
        public static void BeginArea(Rect screenRect) { GUI.PushArea(screenRect); areas.Push((screenRect.width, 0)); }
        public static void EndArea() { if (areas.Count > 0) areas.Pop(); GUI.PopArea(); }
    }

    public static class GUILayoutUtility
    {
        /// <summary>The next rect of the current area's vertical layout, as wide as the area and as high as the content needs.</summary>
        public static Rect GetRect(GUIContent content, GUIStyle style)
        {
            // Outside an area, every call gives a rect at y 0 in this stub instead of stacking
            // below the last one. Unity hands out a placeholder rect during the Layout event; this
            // stub returns the final rect at once.
            if (GUILayout.areas.Count == 0) return new Rect(0, 0, Screen.width, style.CalcHeight(content, Screen.width));
            (float width, float cursor) = GUILayout.areas.Pop();
            float height = style.CalcHeight(content, width);
            GUILayout.areas.Push((width, cursor + height));
            return new Rect(0, cursor, width, height);
        }
    }
}
