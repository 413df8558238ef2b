using UnityEngine;

namespace NS_MyGUI
{
    /// <summary>
    /// The game's one GUI skin; Apply puts it on GUI.skin for the current OnGUI pass.
    /// </summary>
    public class MySkin
    {
        private static MySkin instance;

        private readonly GUISkin skin = new GUISkin();

        public static MySkin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MySkin();
                }
                return instance;
            }
        }

        public void Apply()
        {
            GUI.skin = skin;
        }
    }
}
