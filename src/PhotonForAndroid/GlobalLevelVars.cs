/*
 * Keeps process-wide player state in static fields: a gender flag that the name picker reads, and
 * the current player name. Setting Name also saves it to PlayerPrefs under "playerName".
 * LoadPlayerName reads that key back, strips everything except letters and digits, stores the
 * result and returns it.
 */
using System.Linq;
using UnityEngine;

using PhotonForAndroid ;


namespace PhotonForAndroid
{
    public class GlobalLevelVars : MonoBehaviour
    {

        #region < MyVariables >
        public static bool GenreIsMale = false;


        /// <summary>
        /// Stays "NO NAME" until Name is set or LoadPlayerName runs.
        /// </summary>
        static string nameOfPlayer = "NO NAME";




        public static string stringToSendBN = string.Empty;




        public static string Name
        {
            get
            {

                return nameOfPlayer;
            }

            set
            {
                PlayerPrefs.SetString("playerName", value);
                nameOfPlayer = value;
            }
        }






        static string DeleteNoLettersNoDigitsAndSpaces(string _inString)
        {
            return new string((from c in _inString
                               where char.IsLetterOrDigit(c)
                               select c).ToArray());
        }

        #endregion




        void Start()
        {

        }

        /// <summary>
        /// Save nameOfPlayer to static var
        /// </summary>
        /// <returns></returns>
        public static string LoadPlayerName()
        {
            // A missing key yields an empty string, which callers test for, and a saved "Adam 7"
            // comes back as "Adam7".
            nameOfPlayer = PlayerPrefs.GetString("playerName", string.Empty);
            nameOfPlayer = DeleteNoLettersNoDigitsAndSpaces(nameOfPlayer);

            return nameOfPlayer;
        }


        void Update()
        {

        }



    }
}
