/*
 * Runs a phrase-based chat in which players pick from a localized phrase list instead of typing,
 * drawn from OnGUIMy on each OnGUI pass. Start picks EN or RU phrases, and the input strip is a
 * button that shows the chosen phrase or a placeholder. Pressing that button switches OnGUIMy to a
 * scrollable phrase picker; choosing a phrase returns to the history view. A sent phrase is shown,
 * stored and emailed, and StringToSend gets only "name@index", which AddReplickByIndex can turn
 * back into text from the local list. Event_ChatHistoryOpened and Event_ChatHistoryClosed fire
 * when the history view opens and when it closes.
 */
using UnityEngine;
using System.Collections.Generic;
using NS_MyGUI;
using NS_Localizator_5;
using ScreenPersantage_v1f1;
using NS_AdMobVelvavel;

namespace PhotonForAndroid
{
	public class MyChatReplacement : MonoBehaviour{
		//	SINGLETON
		private static MyChatReplacement instance = null;
		
		public bool activ = false;
		
		private AudioClip newMassage;
		private bool reseivedNewChat = false;
		private List<string> chatList = new List<string>();
		private List<string> chatListBigWindow = new List<string>();
		private List<string> chatListSmollWindow = new List<string>();
		private int lineDrawCount = 5000;
		private bool inputActiv = false;
		private string stringToSend = string.Empty;
		private string formStr = string.Empty;
		/// <summary>
		/// Placeholder shown on the input button. A formStr equal to it means nothing has been
		/// chosen, and send then closes the view.
		/// </summary>
		private string fromStrDefaultValue = "-- Select --";
		private bool wasEnterDown = false;
		private bool wasEnterExitInputEnter = false;
		
		private int scrollLength = 15;
		private Vector2 scrollPosition;
		private int scrollLength2 = 15; 
		private Vector2 scrollPosition2;
		
		/// <summary>
		/// Filled once in Start. The indexes that get sent refer to this array, so both sides need
		/// the same phrase order.
		/// </summary>
		private string[] FrazesLocalized;
		/// <summary>
		/// Switches OnGUIMy between the history view and the phrase picker.
		/// </summary>
		private bool selectFrazeIsActive = false;

		//	sizes and position
		private int openChatButtonSize;
		private int openChatButtonPosition;
		private int downArea_1_heightPX_AD;
		private int sendButtonWidthPX_AD;
		
		private bool wasInitedGUI = false;
		private bool calkChatListNow = false;
		private GUIStyle styleChatSmallWindow = new GUIStyle();
		private string smallChatString = string.Empty;
		/// <summary>
		/// Stays -1 until a phrase is picked, and is not reset after sending.
		/// </summary>
		private int frazeIndexSelected = -1;
		private VelvavelGUINoStatic_ButtonsWordWrap velvavelGuiNoStatic_SelectFraze = new VelvavelGUINoStatic_ButtonsWordWrap();
		private int replicsCountToCalculateForCalkChatList = 0;
		
		
		/// <summary>
		/// Both events are called only when non-null. Handlers can be combined with +=.
		/// </summary>
		public delegate void Empty();
		
		public Empty Event_ChatHistoryOpened;
		public Empty Event_ChatHistoryClosed;
		
		
		private void InitVarsInStart(){
			openChatButtonSize = ScreenPersentage.PersentToPX(15);
			openChatButtonPosition = ScreenPersentage.PersentToPX(40);
			downArea_1_heightPX_AD = ScreenPersentage.PersentToPX(15);
			sendButtonWidthPX_AD = ScreenPersentage.PersentToPX(30);
		}
		
		
		public static MyChatReplacement Instance{
			get{
				if (instance == null){
					GameObject go = new GameObject ("Singletone MyChatReplacement");
					instance = go.AddComponent<MyChatReplacement>();
				}
				return instance;
			}
		}
		
		
		
		
		public bool Activ{
			get;
			set;
		}
		
		public bool InputActiv{
			get{return inputActiv;}
		}
		
		
		
		
		
		public string StringToSend{
			get{return stringToSend;}
			set{stringToSend = value;}
		}
		
		
		
		
		// Use this for initialization
		void Start () {
			// Any language other than EN falls back to the RU phrases.
			if (Localizator.GetLanguargeSelected() == AndroidFolderStructure.EN_LocalizationsNamesInInglshFILLD_BY_HANDS.EN){
				FrazesLocalized = EN_MyChatReplacement_Frazes.GetFrazesArray();
			}else{
				FrazesLocalized = RU_MyChatReplacement_Frazes.GetFrazesArray();
			}

			// Starting on the placeholder means the first tap on SEND, before any pick, closes the
			// view.
			formStr = fromStrDefaultValue;

			smallChatString = Localizator.I.String(LE_XML_common.THIS_IS_CHAT);



			InitVarsInStart();
		}
		
		
		private void InitChatSmallWindowStyle(){
			styleChatSmallWindow.border = new RectOffset(0, 0, 0, 0);
			styleChatSmallWindow.alignment = TextAnchor.UpperLeft;
			
			int padPicsel = ScreenPersentage.PersentToPX(0);
			
			styleChatSmallWindow.padding = new RectOffset(padPicsel, padPicsel, padPicsel, padPicsel);
			styleChatSmallWindow.margin = new RectOffset(0, 0, 0, 0);
			styleChatSmallWindow.wordWrap = false;
			styleChatSmallWindow.normal.textColor = Color.white;
			styleChatSmallWindow.normal.background = GUI.skin.box.normal.background;
			
			styleChatSmallWindow.fontSize = ScreenPersentage.DefaultFontSizePX;
			
			
			
		}
		
		public void OnGUIMy(){
			if (!wasInitedGUI){
				wasInitedGUI = true;
				InitChatSmallWindowStyle();
				CalculateChatLists(Localizator.I.String(LE_XML_common.THIS_IS_CHAT));
			}
			
			// Same deferred wrapping as in AddReplick's callers: pending messages are wrapped
			// oldest first, so the newest ends on top. Min keeps the index inside chatList after
			// trimming.
			if (calkChatListNow){
				for (int i = System.Math.Min(replicsCountToCalculateForCalkChatList, chatList.Count) - 1; i >= 0; i--){
					CalculateChatLists(chatList[i]);
				}
				replicsCountToCalculateForCalkChatList = 0;
				calkChatListNow = false;
			}
			
			
			if (inputActiv == true){
				if (selectFrazeIsActive == false){
					Rect sendButtonRect = new Rect(Screen.width-sendButtonWidthPX_AD, 
					                               Screen.height-downArea_1_heightPX_AD,
					                               sendButtonWidthPX_AD,
					                               downArea_1_heightPX_AD);
					
					
					Rect scrollAreaRect = new Rect(0, AdsSizeHelper.Banner_HEIGHT_PIXELS,
					                               Screen.width, 
					                               Screen.height-downArea_1_heightPX_AD-AdsSizeHelper.Banner_HEIGHT_PIXELS);
					
					Rect scrollAreaTap = scrollAreaRect;
					scrollAreaTap.height -= downArea_1_heightPX_AD;
					scrollAreaTap.width -= ScreenPersentage.PersentToPX(20);
					if (GUI.Button(sendButtonRect, "SEND") ||
					    GUI.Button(scrollAreaTap, string.Empty, new GUIStyle())){
						// With no phrase chosen, the tap closes the history, drops keyboard focus
						// and raises Event_ChatHistoryClosed. With a phrase chosen, it sends the
						// phrase and the view stays open.
						if (formStr == fromStrDefaultValue){
							GUIUtility.keyboardControl = 0;
							inputActiv = false;
							if (Event_ChatHistoryClosed != null){
								Event_ChatHistoryClosed();
							}
						}else{
							string newReplick = GlobalLevelVars.Name + ": "+  formStr;
							smallChatString = newReplick;
							AddReplick(newReplick);
							SendEmail.Instance.Send(MyChat_Settings.GameNameFoEmail,
							                        ConstructMessageForEmail(formStr, MyChat_Settings.PlayerName,
							                                                 GetPlatformString(),
							                                                 NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version),
							                        Settings_SendEmail.EMAIL.DDEVELOPMENTLETTER_GMAIL_COM);
							
							if (GameObject.FindGameObjectsWithTag("otherPlayers").Length > 0){
								// Only the name and the phrase index go out. For example, name
								// "P1" with phrase 3 gives "P1@3".
								stringToSend = GlobalLevelVars.Name + "@" + frazeIndexSelected;
							}
							
							// Resetting to the placeholder makes the next tap close the view.
							formStr = fromStrDefaultValue;
						}
					}
					
					
					// The input strip is a button 2 percent narrower than the space left by SEND,
					// labelled with the current phrase. Pressing it opens the picker on the next
					// pass.
					if (GUI.Button(new Rect(0, 
					                        Screen.height-downArea_1_heightPX_AD, 
					                        Screen.width-sendButtonRect.width - ScreenPersentage.PersentToPX(2),
					                        downArea_1_heightPX_AD),
					               formStr)){
						selectFrazeIsActive = true;
					}
					
					
					//	SCROLL area
					int labelY = 0;
					VelvavelGUIStatic.BeginScrolView(scrollAreaRect);
					int betSizeY = ScreenPersentage.DefaultFontSizePX;
					// Draws one font-size step per entry, newest message at the top, the same way
					// as the typed chat.
					foreach (string repliq in chatListBigWindow){
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(0, labelY, Screen.width, Screen.height), repliq);
						labelY += betSizeY;
						if (labelY > 0){
							scrollLength2 = labelY + 15;
						}
					}
					// Content height is 5 px plus one line per entry, which is what the scroll
					// view can reach.
					VelvavelGUIStatic.scrollArea = new Vector2(0.0f, 5 + chatListBigWindow.Count * betSizeY);
					GUI.EndScrollView();
					
				}else{
					SelectFrazeProcessing();
				}


			}else{
				GUI.Box(new Rect(0, AdsSizeHelper.Banner_HEIGHT_PIXELS, Screen.width, MyChat_Settings.SmallChatLineHeightGet()),
				        smallChatString,
				        styleChatSmallWindow);
				
				Rect openChatButtonRect = new Rect(Screen.width-openChatButtonSize,
				                                   Screen.height-openChatButtonPosition, 
				                                   openChatButtonSize,
				                                   openChatButtonSize);
				// Opens the history view and notifies listeners in the same pass.
				if (GUI.Button(openChatButtonRect, "CH")){
					inputActiv = true;
					if (Event_ChatHistoryOpened != null){
						Event_ChatHistoryOpened();
					}
				}
			}
		}

		/// <summary>
		/// Stacks every phrase as a word-wrapping button inside a scroll view that starts one
		/// chat-line height below the banner. Each button's y comes from the heights of the buttons
		/// above it. Pressing a button stores the phrase and its index and closes the picker. The
		/// scroll content height is set to the final total.
		/// </summary>
		private void SelectFrazeProcessing(){
			int betwinButtonsHeight = MyChat_Settings.SmallChatLineHeightGet();

			int stringWidth = Screen.width-ScreenPersentage.PersentToPX(15);
			int betweenButtonsH = ScreenPersentage.PersentToPX(2);
			

			int accumulatedHeight = 0;

			Rect area = new Rect(0, AdsSizeHelper.Banner_HEIGHT_PIXELS+betwinButtonsHeight,
			                     Screen.width, 
			                     Screen.height-AdsSizeHelper.Banner_HEIGHT_PIXELS-betwinButtonsHeight);
			
			velvavelGuiNoStatic_SelectFraze.BeginScrolView(area);
			for (int i = 0; i < FrazesLocalized.Length; i++){
				Vector2 buttonSizes = Vector2.zero;
				buttonSizes.x = stringWidth;
				buttonSizes.y = GUI.skin.box.CalcHeight(new GUIContent(FrazesLocalized[i]), stringWidth);


				VelvavelGUINoStatic_ButtonsWordWrap.ButtonScrollAdapted_Return noWordWrapButtonScrollAdapted_hor_autoscale_return =
					velvavelGuiNoStatic_SelectFraze.ButtonScrollAdapted_HorAutoscale (0, accumulatedHeight, 
				                                                                    stringWidth,
				                                                                    FrazesLocalized[i], 
				                                                                    TextAnchor.UpperLeft, false);
				
				
				
				
				
				if (noWordWrapButtonScrollAdapted_hor_autoscale_return.Pressd){
					selectFrazeIsActive = false;
					formStr = FrazesLocalized[i];
					frazeIndexSelected = i;
				}
				// Advances by the returned button height plus a 2 percent gap. For example,
				// heights 40 and 60 with a 10 px gap give y values 0 and 50 and a total of 120.
				accumulatedHeight += (int)(noWordWrapButtonScrollAdapted_hor_autoscale_return.ButtonSize_dependentFromTextSize.y + betweenButtonsH);
			}
			velvavelGuiNoStatic_SelectFraze.scrollArea = new Vector2(0.0f, accumulatedHeight);
			GUI.EndScrollView();
			
			accumulatedHeight = 0;
			
		}
		
		
		
		
		
		
		
		private string ConstructMessageForEmail(string _chatMessage, string _playrName, string _curentPlatform, string _curentBunbleVersion){
			return  _chatMessage + " ||" + _playrName + " / " + _curentPlatform + _curentBunbleVersion;
		}
		
		
		private string GetPlatformString(){
			return "A";
		}
		
		
		/// <summary>
		/// Rebuilds "name: phrase" from the local list. _frazeIndex must be within FrazesLocalized,
		/// and Start must already have filled that array.
		/// </summary>
		public void AddReplickByIndex(string name, int _frazeIndex){
			AddReplick( name + ": " + FrazesLocalized[_frazeIndex]);
		}

		/// <summary>
		/// Stores the message newest first, trims chatList to lineDrawCount and counts it; wrapping
		/// waits for the next OnGUIMy.
		/// </summary>
		public void AddReplick(string replic){
			smallChatString = replic;
			chatList.Insert(0, replic);
			if (chatList.Count > lineDrawCount){
				chatList.RemoveAt(chatList.Count - 1);
			}
			calkChatListNow = true;
			replicsCountToCalculateForCalkChatList++;
			reseivedNewChat = true;
			
		}
		
		/// <summary>
		/// Cuts a line once its measured width passes PersentToPX(100) - PersentToPX(15). For
		/// example, with a 300 px limit a 700 px message becomes about three lines, plus the "***"
		/// line placed above them.
		/// </summary>
		private void CalculateChatLists(string message){
			List<string> strings = new List<string>();
			strings.Insert(0, "***");
			int charactersPixelCount = 0;
			string stringFromChars = string.Empty;
			for (int i = 0; i < message.Length; i++){
				stringFromChars += message[i];
				charactersPixelCount ++;
				
				Vector2 vec = CalcTextSizeInLabe(stringFromChars);
				
				if (vec.x > ScreenPersentage.PersentToPX(100) - ScreenPersentage.PersentToPX(15)){
					strings.Insert(0, stringFromChars);
					stringFromChars = string.Empty;
					charactersPixelCount = 0;
				}
			}
			if (stringFromChars.Length > 0){
				strings.Insert(0, stringFromChars); 
			}
			
			
			foreach (string stringToAdd in strings){
				chatListBigWindow.Insert(0, stringToAdd); 
			}
		}
		
		private void CursorToCenter(){
			Screen.lockCursor = true;
			Screen.lockCursor = false;
		}
		
		
		/// <summary>
		/// Measures with the label style used to draw the history, so it must run inside OnGUI.
		/// </summary>
		private Vector2 CalcTextSizeInLabe(string textToCalkSize){
			GUIContent content = new GUIContent(textToCalkSize);
			return GUI.skin.label.CalcSize(content);
		}
	}
}
