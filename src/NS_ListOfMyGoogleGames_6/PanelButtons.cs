/*
 * Singleton component that holds the panel's button list and handles the LOAD_LEVEL button. Start
 * fills the list with a back button using ResourcesPickture.previous_level() and a MY_ADS button
 * with no image. GetList returns the live list, so it stays empty until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;
using NS_AdMobVelvavel;
using NS_VelvavelGUI_1;
using ScreenPersantage_v1f1;
using PixelPerfect_v1f1;

/*
	отображает кнопки, которые ведут на страницы
	чат
	моих рекламы
	
	has instance
*/
namespace NS_ListOfMyGoogleGames_6
{
	public class PanelButtons : MonoBehaviour
	{
		private static PanelButtons instance;
		//==================================// public
		public enum  EN_NameWorking
		{
			MY_ADS,
			CHAT,
			LOAD_LEVEL
		}
		
		//==================================// private
		private List<ButtonForPanelButtons> panelButtonsList = new List<ButtonForPanelButtons>();

		// ===========================================================/ init
		/*
		 помогает мне переопределить фунцкию нажатия кнопки для проекта с руссифицированным списком рекламы
		 */
		public void Override_PanelButtonPressd( EN_NameWorking _en_nameWorkin )
		{
			// Only LOAD_LEVEL has a case; MY_ADS and CHAT do nothing here.
			switch( _en_nameWorkin )
			{
				case EN_NameWorking.LOAD_LEVEL:
				{
					// Toggles scenes: from menu3D it goes to selectLanguarge, and from any other
					// scene it goes back to menu3D.
					if( Application.loadedLevelName == "menu3D" )
					{
						SceneLoader.LoadScene( "selectLanguarge" );
					}
					else
					{
						SceneLoader.LoadScene( "menu3D" );
					}
				}; break;
			}
		}
		
		void Start()
		{
			panelButtonsList.Add( new ButtonForPanelButtons( string.Empty, EN_NameWorking.LOAD_LEVEL, ResourcesPickture.previous_level() ) );
			panelButtonsList.Add( new ButtonForPanelButtons( string.Empty, EN_NameWorking.MY_ADS, null ) );
		}
		// ===========================================================\ init

		public static PanelButtons GetI()
		{
			if( instance == null )
			{
				GameObject go  = new GameObject("singletone_PanelButtons");
				instance = go.AddComponent<PanelButtons>();
			}

			return instance;
		}
		
		public List<ButtonForPanelButtons> GetList()
		{
			return panelButtonsList;
		}
	}
}
