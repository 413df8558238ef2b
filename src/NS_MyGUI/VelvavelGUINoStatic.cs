using UnityEngine;

namespace NS_MyGUI
{
    /// <summary>
    /// A vertical scroll view over content whose size the caller sets in scrollArea after drawing
    /// it; the caller closes the view with GUI.EndScrollView.
    /// </summary>
    public class VelvavelGUINoStatic
    {
        public Vector2 scrollArea = Vector2.zero;

        private Vector2 scrollPosition = Vector2.zero;

        public void BeginScrolView(Rect _rect)
        {
            scrollPosition = GUI.BeginScrollView(_rect, scrollPosition, new Rect(0, 0, Mathf.Max(_rect.width, scrollArea.x), scrollArea.y));
        }
    }
}
