/*
 * Draws a simple name-entry screen with Unity's immediate-mode GUI, through OnGUIMy called on
 * every GUI pass. The first call loads the saved name through GlobalLevelVars. Each call then
 * draws a box below the ad banner, a Play button at the bottom and a text field above it. Typed
 * text is reduced to letters and digits at once. Pressing Play raises the entered flags, stores
 * the name in GlobalLevelVars.Name, which also saves it, and makes OnGUIMy return true.
 */
using System.Linq;
using System;
using UnityEngine;
using PhotonForAndroid;



namespace PhotonForAndroid
{
    public class GUIEnterName2 : MonoBehaviour
    {
        private static GUIEnterName2 instance;
        public GUIEnterName2()
        {
        }

        /// <summary>
        /// Stays as the shown name when no saved name exists or when the saved name filters to
        /// empty.
        /// </summary>
        public string playerName = "Alex";
        private Texture2D textureBlack;


        public bool wasEntaredName = false;

        private bool wasInited = false;


        // переменные которые задаются в Start - кофигурируются от размера текста 


        private int vertOffset;
        private int generallWidth;
        private int textFieldHeight;
        private int buttonHeight;






        /// <summary>
        /// These sizes are screen percentages converted to pixels, and they must be set in Start
        /// before OnGUIMy first draws.
        /// </summary>
        private void InitedVarsInStart()
        {
            vertOffset = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(5);
            generallWidth = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(70);

            textFieldHeight = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(11);
            buttonHeight = ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15);
        }


        /// <summary>
        /// On first access, if no instance is registered, creates a new GameObject carrying this
        /// component.
        /// </summary>
        public static GUIEnterName2 Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject __go = new GameObject("GUIEnterName2_singletone");
                    instance = __go.AddComponent<GUIEnterName2>();
                }
                return instance;
            }
        }



        /// <summary>
        /// Registers this component as the singleton, replacing any instance the Instance getter
        /// created earlier.
        /// </summary>
        void Start()
        {
            InitedVarsInStart();

            instance = this;
        }


        /// <summary>
        /// Runs its body only once, guarded by wasInited: it builds a 1x1 black texture and loads
        /// the saved name, already reduced to letters and digits by LoadPlayerName.
        /// </summary>
        void InitAutoflag()
        {
            if (!wasInited)
            {
                wasInited = true;
                textureBlack = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                textureBlack.SetPixel(0, 0, Color.black);
                textureBlack.Apply();

                string __NameLoaded = PhotonForAndroid.GlobalLevelVars.LoadPlayerName();
                if (__NameLoaded != string.Empty)
                {
                    playerName = __NameLoaded;
                }
            }
        }


        /// <summary>
        /// return true if user enterd name and pressed play button     - in this case save playerName into singleton
        /// </summary>
        /// <returns></returns>
        public bool OnGUIMy()
        {            
            ScreenPersantage_v1f1.ScreenPersentage.AdaptFontSize();  // по умолчанию устанавливаем нужный размер шрифтов если не переопределять

            InitAutoflag();

            bool ret = false;


            GUI.Box(new Rect(0,  NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS,  Screen.width, Screen.height - NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS),string.Empty);
              
            // Layout runs upward from the bottom edge. On a 1000-pixel-high screen with vertOffset
            // 50 and buttonHeight 150, the button top is at 800, and a 110-pixel text field goes
            // at 800 - 160 = 640.
            int __downOffsetPixeles = Screen.height - vertOffset - buttonHeight;


            Rect __rect = new Rect(Screen.width / 2 - generallWidth / 2, __downOffsetPixeles, generallWidth, buttonHeight);
            if (NS_MyGUI.VelvavelGUIStatic.ButtonShowStates(__rect, NS_Localizator_5.Localizator.I.String(LE_XML_common.PLAY), TextAnchor.MiddleCenter, false) == NS_MyGUI.VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT)
            {
                // The button is handled before the text field, so the name stored here is the
                // already-filtered value from the previous pass.
                EnterNameBase.Instance().NameWasEntered = true;
                wasEntaredName = true;
                GlobalLevelVars.Name = playerName;
                ret = true;
            }


            __downOffsetPixeles -= (vertOffset + textFieldHeight);
            Rect __textFieldRect = new Rect(Screen.width / 2 - generallWidth / 2, __downOffsetPixeles, generallWidth, textFieldHeight);
            playerName = GUI.TextField(__textFieldRect, playerName);

            // Runs on every pass, so a typed space or symbol is gone by the next frame.
            playerName = DeleteNoLettersNoDigitsAndSpaces(playerName);

            return ret;
        }


        /// <summary>
        /// Keeps whitespace as well as letters and digits.
        /// </summary>
        string DeleteNoLettersOrDigits(string _inString)
        {
            return new string((from c in _inString
                               where char.IsLetterOrDigit(c) || char.IsWhiteSpace(c)
                               select c).ToArray());
        }
        /// <summary>
        /// Keeps letters and digits only, dropping spaces as well.
        /// </summary>
        string DeleteNoLettersNoDigitsAndSpaces(string _inString)
        {
            return new string((from c in _inString
                               where char.IsLetterOrDigit(c)
                               select c).ToArray());
        }




    }
}
