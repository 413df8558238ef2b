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
        /// Numbers are formatted in the current culture.
        /// </summary>
        public static string Pack(GameObject _go)
        {
            return "" + _go.transform.position.x
                + "@" + _go.transform.position.y
                + "@" + _go.transform.position.z
                + "@" + _go.transform.eulerAngles.x
                + "@" + _go.transform.eulerAngles.y
                + "@" + _go.transform.eulerAngles.z;
        }




        /// <summary>
        /// Parses in the current culture, so sender and receiver must agree on the decimal
        /// separator. Results go to the static Position and Eulers, shared by all callers. With a
        /// count other than 6 they keep their previous values. A bad number throws.
        /// </summary>
        public static void RePack(string _dataString)
        {

            string[] __splitedAnmeArr = _dataString.Split('@');

            if (__splitedAnmeArr.Length != 6)
            {
                Debug.Log("PackerPPPEEE: " + _dataString);
                Debug.LogError("class PackerPPPEEE - function RePack");
            }
            else
            {
                Position = new Vector3(float.Parse(__splitedAnmeArr[0]), float.Parse(__splitedAnmeArr[1]), float.Parse(__splitedAnmeArr[2]));
                Eulers = new Vector3(float.Parse(__splitedAnmeArr[3]), float.Parse(__splitedAnmeArr[4]), float.Parse(__splitedAnmeArr[5]));
            }


        }
    }
}
