using UnityEngine;

namespace TALVAFEN
{
    /// <summary>
    /// Position and euler angles as six '@'-separated floats: x@y@z@ex@ey@ez.
    /// </summary>
    public class TALVAFEN_PackerPPPEEE
    {
        public static Vector3 Position { get; set; }

        public static Vector3 Eulers { get; set; }

        public static string Pack(GameObject _go)
        {
            return _go.transform.position.x + "@" + _go.transform.position.y + "@" + _go.transform.position.z
                   + "@" + _go.transform.eulerAngles.x + "@" + _go.transform.eulerAngles.y + "@" + _go.transform.eulerAngles.z;
        }

        public static void RePack(string _dataString)
        {
            string[] dataString = _dataString.Split('@');
            // Wrong field count is logged and the previous Position and Eulers are kept;
            // float.Parse throws on text it cannot read.
            if (dataString.Length != 6)
            {
                Debug.Log("PackerPPPEEE: " + _dataString);
                Debug.LogError("class PackerPPPEEE - function RePack");
                return;
            }
            Position = new Vector3(float.Parse(dataString[0]), float.Parse(dataString[1]), float.Parse(dataString[2]));
            Eulers = new Vector3(float.Parse(dataString[3]), float.Parse(dataString[4]), float.Parse(dataString[5]));
        }
    }
}
