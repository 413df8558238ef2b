/*
 * Draws a demo screen with Unity's immediate-mode GUI. The top label names the selected language.
 * A second label shows the string that LocalizatorLocalExample returns for LOCAL_EXAMPLE. Pressing
 * Escape loads the selectLanguarge scene.
 */
using UnityEngine;
using NS_Localizator_5_localLocalizatioExample;
using NS_Localizator_5;
using NS_Framework_3_1;

public class LocalizatorExample : MonoBehaviour
{
	void Start () {
	}
	
	void Update () {
	    
	}
	
	void OnGUI()
	{
		// Only EN and RU have a case, so any other selected language draws no top label at all.
		switch( NS_Localizator_5.Localizator.GetLanguargeSelected() )
		{
			case NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN:
			{
				GUI.Label( new Rect( 0, 0, Screen.width, 25 ), "EN English" );
			}; break;
			
			
			case NS_Localizator_5.AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.RU:
			{
				GUI.Label( new Rect( 0, 0, Screen.width, 25 ), "RU Russian" );				
			}; break;
		}
		
		GUI.Label( new Rect( 0, 50, Screen.width, 25 ), LocalizatorLocalExample.I().String(LE_XML_LocalExample.LOCAL_EXAMPLE) );

        if( Input.GetKeyDown(KeyCode.Escape) )
        {
            Application.LoadLevel( "selectLanguarge" );
        }
	}
}
