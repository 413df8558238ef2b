/*
 * A MonoBehaviour singleton, created on the first GetInstance call. It owns a GUI object and
 * forwards text and GUI passes to it. It also holds the index of the current application in the
 * list loaded by ListOfMyGoogleGames_LoadFromWWW. Start begins the load and subscribes to the
 * GUI's game-selected event, which opens that application's market URL. While the GUI is in its
 * main state, Update either pins the index to the single advertised app or advances it every
 * GetAppsAutoSlideIntervalSeconds.
 */
using UnityEngine;
using PixelPerfect_v1f1;

namespace NS_ListOfMyGoogleGames_6
{
    public class ListOfMyGoogleGames_Manager : MonoBehaviour
    {
        private float lastTime_AppChanged;

        private static ListOfMyGoogleGames_Manager instance;
        private ListOfMyGoogleGames_GUI listOfMyGoogleGames_GUI = new ListOfMyGoogleGames_GUI();

        /// <summary>
        /// Created lazily on a new GameObject. Unity's == null is also true for a destroyed
        /// component, so a new instance is made in that case.
        /// </summary>
        public static ListOfMyGoogleGames_Manager GetInstance()
        {
            if (instance == null)
            {
                GameObject gameObject = new GameObject("singletone_ListOfMyGoogleGames_Manager");

                instance = gameObject.AddComponent<ListOfMyGoogleGames_Manager>();
            }

            return instance;
        }
            
        
        public void SetNewText(string _in_text)
        {
            listOfMyGoogleGames_GUI.SetNewText(_in_text);
        }

        public ListOfMyGoogleGames_GUI.EN_Events OnGUIMy()
        {
            return listOfMyGoogleGames_GUI.OnGUIMy();
        }

        public static int GetPanelHeight()
        {
            return ListOfMyGoogleGames_Overwrite.PanelHeight;
        }

		void Update()
		{
            // An index of 0 or more pins one application. An index of -1 enables auto-sliding; any
            // other negative value does nothing.
            if (ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex() >= 0
                && listOfMyGoogleGames_GUI.GetEN_curentState () == ListOfMyGoogleGames_GUI.EN_curentState.PANEL_MAIN)
            {
                SelectApplicationThatShouldBeAllTheTime();
            }
            else
                if (ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex() == -1
                && listOfMyGoogleGames_GUI.GetEN_curentState() == ListOfMyGoogleGames_GUI.EN_curentState.PANEL_MAIN
                && Time.time - lastTime_AppChanged > ListOfMyGoogleGames_Overwrite.GetAppsAutoSlideIntervalSeconds)
                {
                    NextApplication();
                    lastTime_AppChanged = Time.time;
                }
		}

        /// <summary>
        /// Wraps past the end, so with 3 apps the index goes 2 → 0. Resetting the timer means a
        /// manual step also delays the next auto slide.
        /// </summary>
        public void NextApplication()
        {
            lastTime_AppChanged = Time.time;

            curentIndexOfGame++;

            if (curentIndexOfGame >= ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList().Length)
            {
                curentIndexOfGame = 0;
            }
        }

        public void SelectApplicationThatShouldBeAllTheTime()
        { 
            curentIndexOfGame = ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex();
        }

        /// <summary>
        /// Wraps below zero to the last entry, so with 3 apps the index goes 0 → 2.
        /// </summary>
        public void PreviousApplication()
        {
            curentIndexOfGame--;

            if (curentIndexOfGame < 0)
            {
                curentIndexOfGame = ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList().Length - 1;
            }
        }

        /// <summary>
        /// Reads the loaded list at the stored index, so the list must already be loaded and hold
        /// that index.
        /// </summary>
        public ListOfMyGoogleGames_LoadFromWWW.ApplicationMy GetCurentApplicationFromArray()
        {
            InitCurentApplicationIndex();
            return ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList()[curentIndexOfGame];
        }

        /// <summary>
        /// Opens the URL of whichever application is current when the event fires.
        /// </summary>
        void HandlerEvent_BUTTON_PRESSD_GAME_ADVERTISMENT()
        {
            OpenUrlGooglePlay(ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList()[curentIndexOfGame].marketURL);
        }

        void Init()
        {
            InitFunctionMain();   
        }

        /// <summary>
        /// Runs once from Start. It starts the load first, then subscribes to the GUI event.
        /// </summary>
        void InitFunctionMain()
        {
            ListOfMyGoogleGames_LoadFromWWW.Instance().LoadInfoFromWWW();

            listOfMyGoogleGames_GUI.Event_BUTTON_PRESSD_GAME_ADVERTISMENT += HandlerEvent_BUTTON_PRESSD_GAME_ADVERTISMENT;
        }

        private bool wasInited_InitCurentApplicationIndex;

        private int curentIndexOfGame = 0;

        void InitCurentApplicationIndex()
        {
            if (!wasInited_InitCurentApplicationIndex)
            {
                wasInited_InitCurentApplicationIndex = true;
            }
        }
            
		void Start()
		{
            Init();
		}

        static void OpenUrlGooglePlay(string url)
        {
            Application.OpenURL(url);
        }
    }
}
