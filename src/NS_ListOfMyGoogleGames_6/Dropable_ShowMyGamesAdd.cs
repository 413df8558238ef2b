/*
 * Drives the games-list manager singleton: each OnGUI pass is forwarded to it, Q sends it the text
 * "+1", and Escape quits the application.
 */
using UnityEngine;
using NS_Localizator_5;
using NS_ListOfMyGoogleGames_6;

namespace NS_ListOfMyGoogleGames_6
{
	public class Dropable_ShowMyGamesAdd : MonoBehaviour 
	{
		void Update()
		{
			if( Input.GetKeyDown( KeyCode.Q ) )
			{
                ListOfMyGoogleGames_Manager_2.GetInstance().SetNewText( "+1" );
            }
            
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				Application.Quit();
			}
		}
		
        void OnGUI()
        {
            ListOfMyGoogleGames_Manager_2.GetInstance().OnGUIMy();
        }
		
	}
}
