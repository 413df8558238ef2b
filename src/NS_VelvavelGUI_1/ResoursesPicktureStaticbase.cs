using UnityEngine;

namespace NS_VelvavelGUI_1
{
    /// <summary>
    /// Loads a picture from the Resources folder by name; a missing one logs an error and gives
    /// null.
    /// </summary>
    public static class ResoursesPicktureStaticbase
    {
        public static void Load(out Texture2D _texture, string _name)
        {
            _texture = Resources.Load(_name) as Texture2D;
            if (_texture == null)
            {
                Debug.LogError("ResoursesPicktureStaticbase: no picture " + _name + " in Resources");
            }
        }
    }
}
