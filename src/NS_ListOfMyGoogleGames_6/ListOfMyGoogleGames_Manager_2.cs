/*
 * Singleton that chooses which downloaded app the games-list GUI shows. Start triggers the list
 * download and subscribes to the GUI's advert-button event to open that app's market URL. While
 * the panel is closed, Update either pins the index to the record marked with "+" or advances it
 * every GetAppsAutoSlideIntervalSeconds, wrapping at the end. OnGUIMy and SetNewText are forwarded
 * to the ListOfMyGoogleGames_GUI2 instance this component owns.
 */
using UnityEngine;
using NS_Framework_3_1;

namespace NS_ListOfMyGoogleGames_6
{
	public class ListOfMyGoogleGames_Manager_2 : MonoBehaviour 
	{
        /*
            что делает игра
            1. при запуске начинает грузится с интернета список рекламы. 
            2. после того, как список загрузиться начинает проверяться список собственного бандла

            автоматическое обновление

            1. засечь время
            2. если время превысило предел, то -> 1 / 2
            
            если возможно показать 1 выбраную рекламу, то показать ее. все остальное не делать
            */
        private static ListOfMyGoogleGames_Manager_2 instance;
        private ListOfMyGoogleGames_GUI2 listOfMyGoogleGames_GUI = new ListOfMyGoogleGames_GUI2();
        /// <summary>
        /// Time.time of the last index change; NextApplication also updates it, so manual moves
        /// restart the interval.
        /// </summary>
        private float  lastTime_AppChanged;
        /// <summary>
        /// Index into the ApplicationsList array; it starts at 0 and is meaningful only once that
        /// array is non-empty.
        /// </summary>
        private int    curentIndexOfGame;
        
		
		public static ListOfMyGoogleGames_Manager_2 GetInstance()
		{
			if( instance == null )
			{
                var go   = new GameObject("singletone_ListOfMyGoogleGames_Manager_2");
                instance = go.AddComponent<ListOfMyGoogleGames_Manager_2>();
            }
		
			return instance;
		}
		
		public void SetNewText( string _in_text )
		{
			listOfMyGoogleGames_GUI.SetNewText( _in_text );
		}

		public ListOfMyGoogleGames_GUI2.EN_Events OnGUIMy()
		{
            return listOfMyGoogleGames_GUI.OnGUIMy();
		}
		
		public ListOfMyGoogleGames_GUI2.EN_curentState GetEnCurentState()
		{
			return listOfMyGoogleGames_GUI.GetEN_curentState();
		}
		
		public bool IsButtonsPanelOpened()
		{
			// Either open state counts as opened; every other state counts as closed.
			if ( listOfMyGoogleGames_GUI.GetEN_curentState() == ListOfMyGoogleGames_GUI2.EN_curentState.PANEL_OPENED
				||
			     listOfMyGoogleGames_GUI.GetEN_curentState() == ListOfMyGoogleGames_GUI2.EN_curentState.PANEL_ADS_OPENED      )
			{
				return true;
			}
			
			return false;
		}
		
		void Update()
		{
            // A marked record takes priority: while the panel is closed, the index is reset to it
            // on every frame, which overrides Next or Previous.
            if( ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex() >= 0 
                &&
                listOfMyGoogleGames_GUI.GetEN_curentState() == ListOfMyGoogleGames_GUI2.EN_curentState.PANEL_CLOSED  )
            {
                SelectApplicationThatShouldBeAllTheTime();
            }
            else if(  ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex() == -1 
                      &&
            		  listOfMyGoogleGames_GUI.GetEN_curentState() == ListOfMyGoogleGames_GUI2.EN_curentState.PANEL_CLOSED )
            {
                // With an interval of 5 and the last change at 12.0 s, the index advances on the
                // first closed-panel frame after 17.0 s.
                if( Time.time - lastTime_AppChanged > ListOfMyGoogleGames_Overwrite_2.GetAppsAutoSlideIntervalSeconds )
                {
                    NextApplication();
                    lastTime_AppChanged = Time.time;
                }
            }

            
        }

        public void NextApplication()
        {
            lastTime_AppChanged = Time.time;
            
			curentIndexOfGame++;
            
            // With an empty list Length is 0, so the index goes back to 0.
            if( curentIndexOfGame >=  ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList().Length )
            {
                curentIndexOfGame = 0;
            }
        }
        
        public void SelectApplicationThatShouldBeAllTheTime()
        {
           curentIndexOfGame = ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex();
        }
        
        public void PreviousApplication()
        {
            curentIndexOfGame--;
            
			if( curentIndexOfGame < 0 )
            {
                // Wraps to the last index; with an empty list this gives -1.
                curentIndexOfGame = ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList().Length - 1 ;
            }            
        }

        
        public ListOfMyGoogleGames_LoadFromWWW.ApplicationMy GetCurentApplicationFromArray()
        {
            // Indexes a fresh copy of the list; it throws while the list is empty or the index is
            // out of range.
            return ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList()[curentIndexOfGame];
        }
		
		
        void HandlerEvent_BUTTON_PRESSD_GAME_ADVERTISMENT()
        {
            // Opens the market URL of the app at the current index, run when the GUI raises its
            // advert-button event.
            OpenUrlGooglePlay( ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList()[curentIndexOfGame].marketURL );
        }
        
        void Init()
        {
            InitFunctionMain();
        }
        
        /*
         *   INIT FUNCTION MAIN
         */   
        void InitFunctionMain()
        {
            // Starts the download; ApplicationsList stays empty until the reply is parsed.
            ListOfMyGoogleGames_LoadFromWWW.Instance().LoadInfoFromWWW();
            // Subscribed once per Start and stays attached for the lifetime of the GUI object.
            listOfMyGoogleGames_GUI.Event_BUTTON_PRESSD_GAME_ADVERTISMENT += HandlerEvent_BUTTON_PRESSD_GAME_ADVERTISMENT;
        }

        
        
        void Start()
        {
            // Start runs before this component's first Update, so the download and the event
            // handler are in place before sliding begins.
            Init();
        }

        // Открыть URL в Google Play
        static void OpenUrlGooglePlay(string url)
        {
            
           Application.OpenURL(url);
        }
		
	}
}
