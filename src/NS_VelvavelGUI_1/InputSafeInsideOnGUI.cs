using System.Collections.Generic;
using UnityEngine;

namespace NS_VelvavelGUI_1
{
    /// <summary>
    /// Press state of a screen rect read from the pointer (Input, not GUI events), so it can be
    /// asked from inside OnGUI. Rects are in GUI pixels from the top left.
    /// </summary>
    public class InputSafeInsideOnGUI
    {
        public enum EnTouchPhase
        {
            NotPressd,
            PressdNow,
            Holding,
            ReleasedInside,
            ReleasedOutside
        }

        private static InputSafeInsideOnGUI instance;

        private readonly HashSet<Rect> pressedRects = new HashSet<Rect>();

        public static InputSafeInsideOnGUI GetInstance()
        {
            if (instance == null)
            {
                instance = new InputSafeInsideOnGUI();
            }
            return instance;
        }

        /// <summary>
        /// PressdNow in the frame a press starts inside the rect, Holding while that press lasts,
        /// then ReleasedInside or ReleasedOutside in the frame it ends.
        /// </summary>
        public EnTouchPhase Pressd(Rect _rect)
        {
            Vector2 pointer = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            bool inside = _rect.Contains(pointer);

            if (Input.GetMouseButtonDown(0) && inside)
            {
                pressedRects.Add(_rect);
                return EnTouchPhase.PressdNow;
            }

            if (pressedRects.Contains(_rect))
            {
                if (Input.GetMouseButton(0))
                {
                    return EnTouchPhase.Holding;
                }
                pressedRects.Remove(_rect);
                return inside ? EnTouchPhase.ReleasedInside : EnTouchPhase.ReleasedOutside;
            }

            return EnTouchPhase.NotPressd;
        }
    }
}
