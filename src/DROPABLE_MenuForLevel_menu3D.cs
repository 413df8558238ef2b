/*
 * Switches this level's GUI between the camera controls, shown first, and the main menu.
 * SafeEscPressd opens the menu, its closed event returns to the controls, and its back event loads
 * scenePreviousToLoad through SceneLoader.
 */
using UnityEngine;
using ScreenPersantage_v1f1;
using NS_MyGUI;
using NS_ListOfMyGoogleGames_6;
public class DROPABLE_MenuForLevel_menu3D : MonoBehaviour
{
	private enum EnCurentGUI
	{
		MAIN_MENU,
		CONTROLLS
	}
	[SerializeField]
	private string scenePreviousToLoad = "menu3D";
	
	private MainMenu mainMenu = new MainMenu ();
	private EnCurentGUI enCurentGUI = EnCurentGUI.CONTROLLS;
	void Start ()
	{
		
		mainMenu.Event_LoadBackSceneButtonPressd +=new MainMenu.Empty (Event_LoadPrevSceneButPressd_MainMenu);
		mainMenu.Event_MainManuClosed += new MainMenu.Empty (Event_ManMenuClosed);

		
	}

	void Update ()
	{
		
		if(mainMenu.SafeEscPressd()){
			enCurentGUI = EnCurentGUI.MAIN_MENU;
		}
	}

	void OnGUI ()
	{
		
		// Menu drawing is skipped while the games-list panel is open.
		if(ListOfMyGoogleGames_Manager_2.GetInstance().IsButtonsPanelOpened()==false){
			MySkin.Instance.Apply();
			ScreenPersentage.AdaptFontSize();
			if(enCurentGUI == EnCurentGUI.MAIN_MENU){
				mainMenu.OnGUI_My();
			}else{
				CameraControll.getI().OnGUI_My();
			}
		}
		
		// The games-list panel draws on every GUI pass, whether or not the menu is shown.
		ListOfMyGoogleGames_Manager_2.GetInstance().OnGUIMy();

	}
	
	
	void Event_LoadPrevSceneButPressd_MainMenu(){		
		SceneLoader.LoadScene(scenePreviousToLoad);
	}
	
	void Event_ManMenuClosed(){
		enCurentGUI = EnCurentGUI.CONTROLLS;
	}
}
