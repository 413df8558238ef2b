/*
 * Runs a small IMGUI state machine for a panel that shows either the current app from a manager
 * singleton or text given to SetNewText. OnGUIMy is called on each GUI pass. In PANEL_MAIN it
 * draws one button, and a press opens PANEL_SEPARATE when IsChatEnabled is true, or the full-width
 * PANEL_ALL_GAMES_SLIDE otherwise. The open states go back to PANEL_MAIN on a game choice, a
 * text-panel press, or a held left button below the main panel's height. Choosing a game both
 * raises Event_BUTTON_PRESSD_GAME_ADVERTISMENT and returns GAME_ADVERTISMENT_PRESSD.
 */
using UnityEngine;


namespace NS_ListOfMyGoogleGames_6
{

public class ListOfMyGoogleGames_GUI
{
	public enum EN_curentState {PANEL_MAIN, PANEL_SEPARATE, PANEL_ALL_GAMES_SLIDE}
	EN_curentState en_curentState;
	
	GUIContent guiContentFor_PanelMain = new GUIContent();
	
	Panel_Game panel_game = new Panel_Game();
	Panel_Text panel_text = new Panel_Text();

	public delegate void DelegateEmpty();
	public event DelegateEmpty Event_BUTTON_PRESSD_GAME_ADVERTISMENT;
	
	/// <summary>
	/// Ignored while IsChatEnabled is false, so the text panel keeps its old content.
	/// </summary>
	public void SetNewText(string _in_text)
	{
		if (ListOfMyGoogleGames_Overwrite.IsChatEnabled())
		{
			panel_text.SetNewText(_in_text);
		}
	}

	
	public enum EN_Events {BUTTON_PRESSD_PANEL_TEXT, GAME_ADVERTISMENT_PRESSD, ACTIVATE_PANEL_ALL_GAMES_SLIDE_BUTTON_PRESSD, NULL}
	public EN_Events OnGUIMy()
	{
		switch (en_curentState)
		{
		case EN_curentState.PANEL_MAIN:
			
			if (DrawMainPanelAndCheckIfPressd() == true)
			{
				if (ListOfMyGoogleGames_Overwrite.IsChatEnabled())
				{
					en_curentState = EN_curentState.PANEL_SEPARATE;
				}
				else
				{
					en_curentState = EN_curentState.PANEL_ALL_GAMES_SLIDE;
				}
			}
			
			break;

		case EN_curentState.PANEL_SEPARATE:
			
			DrawBackgrondTexture();
			
			// An advert press returns at once, so the text panel, the outside check and the
			// new-text timer are all skipped on that pass.
			switch (panel_game.DrawSeparatePanelAndCheckIfPressd())
			{
				case EN_Events.GAME_ADVERTISMENT_PRESSD:
			
					en_curentState = EN_curentState.PANEL_MAIN;

					if (Event_BUTTON_PRESSD_GAME_ADVERTISMENT != null)
					{
						Event_BUTTON_PRESSD_GAME_ADVERTISMENT();
					}

					return EN_Events.GAME_ADVERTISMENT_PRESSD;

				case EN_Events.ACTIVATE_PANEL_ALL_GAMES_SLIDE_BUTTON_PRESSD:

					// No return here: the text panel and the outside check still run on this pass.
					en_curentState = EN_curentState.PANEL_ALL_GAMES_SLIDE;
				break;
			}

			if(panel_text.DrawSeparatePanelAndCheckIfPressd())
			{
				en_curentState = EN_curentState.PANEL_MAIN;

				return EN_Events.BUTTON_PRESSD_PANEL_TEXT;
			}
			
			if (MouseButtonLeft_Down_OutsideMainPanelArea())
			{
				en_curentState = EN_curentState.PANEL_MAIN;
			}
			
			break;
	
			
		case EN_curentState.PANEL_ALL_GAMES_SLIDE:
			
			DrawBackgrondTexture();
			
			
			// Only GAME_SELECTED leaves the slide; NULL keeps it open until a press outside the
			// main panel.
			switch (panel_game.DrawPanelAndCheckIfClosed_AllGamesSlide())
			{
			case ListOfMyGoogleGames_GUI.Panel_Game.EN_returnType.GAME_SELECTED:

				en_curentState = EN_curentState.PANEL_MAIN;
				
				if (Event_BUTTON_PRESSD_GAME_ADVERTISMENT != null)
				{
					Event_BUTTON_PRESSD_GAME_ADVERTISMENT();
				}

				return EN_Events.GAME_ADVERTISMENT_PRESSD;
			}
			
			if (MouseButtonLeft_Down_OutsideMainPanelArea())
			{
				en_curentState = EN_curentState.PANEL_MAIN;
			}
			
			break;
		}
		
		// Expires the new-text flag; it runs on every pass that reaches the end, in any state.
		panel_text.CalculateTimeAndDisableTextAfterTimeFinished();
		
		return EN_Events.NULL;
	}
	
	void DrawBackgrondTexture()
	{
		GUI.DrawTexture (ListOfMyGoogleGames_Overwrite.GetRect_MainPanel(), ListOfMyGoogleGamesTextures.Texture_Background);
	}
	
	bool DrawMainPanelAndCheckIfPressd()
	{
		// With IsChatEnabled false and no app list, only a non-clickable texture is drawn, so the
		// main panel cannot open.
		if(ListOfMyGoogleGames_Overwrite.IsChatEnabled() == false && ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded()== false)
		{
			DrawPanel_CantLoadInfoFromHosting();
			
			return false;
		}
		
		GUIStyle curentStyle = ListOfMyGoogleGames_Styles.buttonStyle;
		
		// Fresh text from SetNewText takes precedence over the current app; with neither text nor
		// list, a blank button still opens the panel.
		if (panel_text.IsNewText())
		{		
			curentStyle = ListOfMyGoogleGames_Styles.buttonRightStyle;
			guiContentFor_PanelMain = panel_text.GetGuiContent();
			
			if (GUI.Button(ListOfMyGoogleGames_Overwrite.GetRect_MainPanel(), guiContentFor_PanelMain, curentStyle))
			{
				return true;
			}
		}
		
		else
		{	
			if (ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded())
			{
				guiContentFor_PanelMain = panel_game.GetGuiContent();
				
				if (GUI.Button(ListOfMyGoogleGames_Overwrite.GetRect_MainPanel(), guiContentFor_PanelMain, curentStyle))
				{
					return true;
				}
			}
			else
			{
				if (GUI.Button(ListOfMyGoogleGames_Overwrite.GetRect_MainPanel(), string.Empty, curentStyle))
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	void DrawPanel_CantLoadInfoFromHosting()
	{
		GUI.DrawTexture (ListOfMyGoogleGames_Overwrite.GetRect_MainPanel(), ListOfMyGoogleGamesTextures.TextureCantLoadFromHosting_FromColor);
	}
	
	bool MouseButtonLeft_Down_OutsideMainPanelArea()
	{
		// GetMouseButton is true on every frame the button is held. Input.mousePosition counts y
		// from the bottom, so Screen.height minus y gives the GUI distance from the top. For
		// example, on a screen 800 high with a panel 100 high, y = 650 gives 150 > 100, which
		// counts as outside.
		if (Input.GetMouseButton(0)) // Down
		{
			if ((Screen.height - Input.mousePosition.y) > ListOfMyGoogleGames_Overwrite.GetRect_MainPanel().height)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public EN_curentState GetEN_curentState()
	{
		return en_curentState;
	}
	
	class Panel_Game
	{
		Rect rectAllGamesSlideLine = new Rect(0,0,0,0);
		Rect rectGameAdvertisment = new Rect(0,0,0,0);
		
		GUIContent guiContent = new GUIContent();
		
		bool flagFOR_curentTextOf_ButtonPanelGAMES = true;

		float lasTimeOf_ButtonPanelGAMES_flag_changing;
		
		/// <summary>
		/// Draws a square '&lt;' button as tall as the separate game panel; a press steps to the
		/// previous app and is also reported, which opens the slide.
		/// </summary>
		bool Button_DrawAndCheckIfPressd_ShowAllGamesSlideLine()
		{
			bool boolPressd;
			
			Rect rectpanelSeparateGamePanel = ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_GamePanel();
			float imageSideSquareSize = rectpanelSeparateGamePanel.height;
			
			rectAllGamesSlideLine.height = imageSideSquareSize;
			rectAllGamesSlideLine.width = imageSideSquareSize;

			boolPressd = GUI.Button(rectAllGamesSlideLine, "<",ListOfMyGoogleGames_Styles.buttonTextCenterStyle);
			
			if (boolPressd)
			{
				ListOfMyGoogleGames_Manager.GetInstance().PreviousApplication();
			}
			
			return boolPressd;
		}
		
		
		public EN_Events DrawSeparatePanelAndCheckIfPressd()
		{
			if (ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded())
			{
				// The advert sits to the right of the square button plus OffsetHorisontalSmall and
				// fills the rest of the panel. With a panel 600 by 80 and an offset of 10, it
				// starts at 90 and is 510 wide. The square's width comes from the previous pass,
				// so it is 0 on the first one.
				rectGameAdvertisment.x = rectAllGamesSlideLine.width + ListOfMyGoogleGames_Overwrite.OffsetHorisontalSmall;
				rectGameAdvertisment.y = 0;
				rectGameAdvertisment.width = ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_GamePanel().width - (rectAllGamesSlideLine.width + ListOfMyGoogleGames_Overwrite.OffsetHorisontalSmall);
				rectGameAdvertisment.height = ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_GamePanel().height;
				
				if(Button_DrawAndCheckIfPressd_ShowAllGamesSlideLine())
				{
					return EN_Events.ACTIVATE_PANEL_ALL_GAMES_SLIDE_BUTTON_PRESSD;
				}
				
				if (GUI.Button(rectGameAdvertisment, GetGuiContent(),ListOfMyGoogleGames_Styles.buttonStyle))
				{
					return EN_Events.GAME_ADVERTISMENT_PRESSD;
				}
				
				return EN_Events.NULL;
			}
			else
			{
				GUI.DrawTexture (ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_GamePanel(), ListOfMyGoogleGamesTextures.TextureCantLoadFromHosting_FromColor);
				return EN_Events.NULL;
			}
		}
		
		public bool IsApplicationsListLoaded()
		{
			return ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded();
		}
		
		/// <summary>
		/// Fills and returns the same GUIContent instance on each call, so callers share it; the
		/// leading space separates the text from the image.
		/// </summary>
		public GUIContent GetGuiContent()
		{
			guiContent.text = " " + GetCurentTextFor_ButtonPanelGAMES();
			guiContent.image = GetCurentApplicationTexture();
			
			return guiContent;
		}
		
		string GetCurentTextFor_ButtonPanelGAMES()
		{	
			if (Time.time - lasTimeOf_ButtonPanelGAMES_flag_changing > ListOfMyGoogleGames_Overwrite.GetAppsAutoSlideIntervalSeconds/2f)
			{
				flagFOR_curentTextOf_ButtonPanelGAMES = !flagFOR_curentTextOf_ButtonPanelGAMES;
				
				lasTimeOf_ButtonPanelGAMES_flag_changing = Time.time;
			}

			// The label is the current app name in single quotes.
			return "'"+GetCurentApplicationName()+"'";
		}
		
		string GetCurentApplicationName()
		{
			return ListOfMyGoogleGames_Manager.GetInstance().GetCurentApplicationFromArray().name;
		}
		
		Texture2D GetCurentApplicationTexture()
		{
			return ListOfMyGoogleGames_Manager.GetInstance().GetCurentApplicationFromArray().screenTexture;
		}

		public enum EN_returnType{CLOSED, GAME_SELECTED, NULL}

		/// <summary>
		/// Three buttons across the top, each side equal to the main panel height. With a screen
		/// width of 1000, a height of 100 and an offset of 10, the left button spans 0-100, the
		/// middle starts at 110 and is 780 wide, and the right spans 900-1000.
		/// </summary>
		public EN_returnType DrawPanelAndCheckIfClosed_AllGamesSlide()
		{
			int buttonsSize = (int) ListOfMyGoogleGames_Overwrite.GetRect_MainPanel().height;
			
			Rect rectLeft = new Rect(0,0,buttonsSize, buttonsSize);	
			Rect rectRight = new Rect(Screen.width-buttonsSize,0,buttonsSize, buttonsSize);	
			Rect rectMiddle = new Rect(buttonsSize+ListOfMyGoogleGames_Overwrite.OffsetHorisontalSmall,0,(Screen.width-buttonsSize*2)-ListOfMyGoogleGames_Overwrite.OffsetHorisontalSmall*2,buttonsSize);	
			
			if (GUI.Button(rectLeft, "<",ListOfMyGoogleGames_Styles.buttonTextCenterStyle))
			{
				ListOfMyGoogleGames_Manager.GetInstance().PreviousApplication();
			}
			
			if (GUI.Button(rectMiddle, GetGuiContent(), ListOfMyGoogleGames_Styles.buttonStyle))
			{
				return EN_returnType.GAME_SELECTED;
			}
			
			if (GUI.Button(rectRight, ">" ,ListOfMyGoogleGames_Styles.buttonTextCenterStyle))
			{
				ListOfMyGoogleGames_Manager.GetInstance().NextApplication();
			}
			
			return EN_returnType.NULL;
		}
	}
	
	class Panel_Text
	{	
		/// <summary>
		/// Starting text, shown in the separate text panel until SetNewText replaces it; it is not
		/// flagged new.
		/// </summary>
		GUIContent guiContent = new GUIContent("Hello Првет Oi Holla Nihao");
		bool isNewText;
		float lastActivationTime;
		
		public bool IsNewText()
		{
			return isNewText;
		}
		
		public bool DrawSeparatePanelAndCheckIfPressd()
		{	
			return GUI.Button(ListOfMyGoogleGames_Overwrite.GetRect_SeparatePanel_TextPanel(), GetGuiContent(), ListOfMyGoogleGames_Styles.buttonRightStyle);
		}
		
		/// <summary>
		/// New text counts as new only for TextPanel_HowLongToShowNewText seconds after SetNewText.
		/// </summary>
		public void CalculateTimeAndDisableTextAfterTimeFinished()
		{
			if (Time.time - lastActivationTime > ListOfMyGoogleGames_Overwrite.TextPanel_HowLongToShowNewText)
			{
				isNewText = false;
			}
		}
		
		/// <summary>
		/// Also restarts the window that CalculateTimeAndDisableTextAfterTimeFinished checks.
		/// </summary>
		public void SetNewText(string in_text)
		{
			guiContent.text = in_text;
			isNewText = true;
			lastActivationTime = Time.time;
		}
		
		public GUIContent GetGuiContent()
		{
			return guiContent;
		}
	}
}
}
