using UnityEngine;

using PhotonForAndroid;

namespace PhotonForAndroid
{
    public class PackerPPPEEE
    {
        public PackerPPPEEE()
        {

        }

        public static Vector3 Position
        {
            set;
            get;
        }

        public static Vector3 Eulers
        {
            set;
            get;
        }

        /// <summary>
        /// Joins position x, y, z and then Euler x, y, z with '@', for example "1.5@0@2@0@90@0".
        /// Numbers are formatted with '.' as the decimal separator, whatever the device's culture.
        /// </summary>
        public static string Pack(GameObject _go)
        {
            System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
            return _go.transform.position.x.ToString(invariant)
                + "@" + _go.transform.position.y.ToString(invariant)
                + "@" + _go.transform.position.z.ToString(invariant)
                + "@" + _go.transform.eulerAngles.x.ToString(invariant)
                + "@" + _go.transform.eulerAngles.y.ToString(invariant)
                + "@" + _go.transform.eulerAngles.z.ToString(invariant);
        }




        /// <summary>
        /// Parses with '.' as the decimal separator, as Pack writes on every device. Results go to
        /// the static Position and Eulers, shared by all callers. With a
        /// count other than 6 they keep their previous values. A bad number throws.
        /// </summary>
        public static void RePack(string _dataString)
        {

            string[] __splitedPoseArr = _dataString.Split('@');

            if (__splitedPoseArr.Length != 6)
            {
                Debug.Log("PackerPPPEEE: " + _dataString);
                Debug.LogError("class PackerPPPEEE - function RePack");
            }
            else
            {
                System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
                Position = new Vector3(float.Parse(__splitedPoseArr[0], invariant), float.Parse(__splitedPoseArr[1], invariant), float.Parse(__splitedPoseArr[2], invariant));
                Eulers = new Vector3(float.Parse(__splitedPoseArr[3], invariant), float.Parse(__splitedPoseArr[4], invariant), float.Parse(__splitedPoseArr[5], invariant));
            }


        }
    }
}
