/*
 * Converts a GameObject's position and euler angles to and from the six-field text described
 * below. Pack reads the transform directly. RePack parses a string into the static Position and
 * Eulers properties, which callers then read.
 */
using UnityEngine;

namespace TALVAFEN
{
    /// <summary>
    /// Position and euler angles as six '@'-separated floats: x@y@z@ex@ey@ez, with '.' as the
    /// decimal separator on every device.
    /// </summary>
    public class TALVAFEN_PackerPPPEEE
    {
        public static Vector3 Position { get; set; }

        public static Vector3 Eulers { get; set; }

        public static string Pack(GameObject _go)
        {
            System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
            return _go.transform.position.x.ToString(invariant) + "@" + _go.transform.position.y.ToString(invariant) + "@" + _go.transform.position.z.ToString(invariant)
                   + "@" + _go.transform.eulerAngles.x.ToString(invariant) + "@" + _go.transform.eulerAngles.y.ToString(invariant) + "@" + _go.transform.eulerAngles.z.ToString(invariant);
        }

        public static void RePack(string _dataString)
        {
            string[] splitedPoseArr = _dataString.Split('@');
            // On a wrong field count it logs and returns, leaving Position and Eulers at their
            // previous values. For example, "1.5@0@2@0@90@0" gives Position (1.5, 0, 2) and Eulers
            // (0, 90, 0).
            if (splitedPoseArr.Length != 6)
            {
                Debug.Log("PackerPPPEEE: " + _dataString);
                Debug.LogError("class PackerPPPEEE - function RePack");
                return;
            }
            System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
            Position = new Vector3(float.Parse(splitedPoseArr[0], invariant), float.Parse(splitedPoseArr[1], invariant), float.Parse(splitedPoseArr[2], invariant));
            Eulers = new Vector3(float.Parse(splitedPoseArr[3], invariant), float.Parse(splitedPoseArr[4], invariant), float.Parse(splitedPoseArr[5], invariant));
        }
    }
}
