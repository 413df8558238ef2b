/*
 * Draws an in-game chat from OnGUIMy, which a caller must invoke on every OnGUI pass. While
 * closed, it shows the latest message in a strip under the ad banner plus a "CH" button that opens
 * it. While open, it shows the wrapped history in a scroll view, a text area and a SEND button.
 * AddReplick stores messages newest-first in chatList and only counts them; the next OnGUIMy wraps
 * them into chatListBigWindow. Sending a message also emails it, and it is exposed through
 * StringToSend when objects tagged otherPlayers exist.
 */
using UnityEngine;
using System.Collections.Generic;
using NS_MyGUI;
using NS_Localizator_5;
using ScreenPersantage_v1f1;
using NS_AdMobVelvavel;

namespace PhotonForAndroid
{
	public class MyChat : MonoBehaviour{
		//	SINGLETON
		private static MyChat instance = null;
		
		public bool activ = false;

		private AudioClip newMassage;
		private bool reseivedNewChat = false;
		private List<string> chatList = new List<string>();
		private List<string> chatListBigWindow = new List<string>();
		private List<string> chatListSmollWindow = new List<string>();
		/// <summary>
		/// Cap on stored messages: AddReplick drops the oldest entry of chatList once the count
		/// goes past it.
		/// </summary>
		private int lineDrawCount = 5000;
		private bool inputActiv = false;
		private string stringToSend = string.Empty;
		private string formStr = string.Empty;
		private bool wasEnterDown = false;
		private bool wasEnterExitInputEnter = false;
		
		private int scrollLength = 15;
		private Vector2 scrollPosition;
		private int scrollLength2 = 15; 
		private Vector2 scrollPosition2;
		
		//	sizes and position
		private int chatSmallTopWindowHeight;
		private int openChatButtonSize;
		private int openChatButtonPosition;
		private int downArea_1_heightPX_AD;
		private int sendButtonWidthPX_AD;
		
		private bool wasInitedGUI = false;
		private bool calkChatListNow = false;
		private GUIStyle styleChatSmallWindow = new GUIStyle();
		private string smallChatString = string.Empty;
		private int replicsCountToCalculateForCalkChatList = 0;

		/// <summary>
		/// Converts screen percentages to pixels. It is called from Start, so these sizes stay 0
		/// until Start has run.
		/// </summary>
		private void InitVarsInStart(){
			openChatButtonSize = ScreenPersentage.PersentToPX(15);
			openChatButtonPosition = ScreenPersentage.PersentToPX(40);
			downArea_1_heightPX_AD = ScreenPersentage.PersentToPX(15);
			sendButtonWidthPX_AD = ScreenPersentage.PersentToPX(30);
		}

		
		public static MyChat Instance{
			get{
				if (instance == null){
					GameObject go = new GameObject ("Singletone MyChat");
					instance = go.AddComponent<MyChat>();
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





		/// <summary>
		/// Set to the last locally sent message only when other players were found. The setter lets
		/// a caller clear or replace it.
		/// </summary>
		public string StringToSend{
			get{return stringToSend;}
			set{stringToSend = value;}
		}


		
		
		// Use this for initialization
		void Start () {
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
			// Runs on the first GUI pass only, because the style reads GUI.skin, which GUI code
			// may only use inside OnGUI. It also seeds the history with the localized intro line.
			if (!wasInitedGUI){
				wasInitedGUI = true;
				InitChatSmallWindowStyle();
				CalculateChatLists(Localizator.I.String(LE_XML_common.THIS_IS_CHAT));
			}
			
			// AddReplick can be called outside OnGUI, so it only counts the message, and the
			// wrapping of every message added since happens here on the next GUI pass, oldest
			// first.
			if (calkChatListNow){
				// With 3 pending messages, chatList[0..2] holds them newest first, so i runs 2, 1,
				// 0 and the newest is wrapped last, ending on top. Min keeps the index inside the
				// list if trimming left fewer entries than were counted.
				for (int i = System.Math.Min(replicsCountToCalculateForCalkChatList, chatList.Count) - 1; i >= 0; i--){
					CalculateChatLists(chatList[i]);
				}
				replicsCountToCalculateForCalkChatList = 0;
				calkChatListNow = false;
			}

			
			if (inputActiv == true){
				Rect sendButtonRect = new Rect(Screen.width-sendButtonWidthPX_AD, 
				                               Screen.height-downArea_1_heightPX_AD,
				                               sendButtonWidthPX_AD,
				                               downArea_1_heightPX_AD);
				
				
				// History area: from just below the banner down to the top of the input strip.
				Rect scrollAreaRect = new Rect(0, AdsSizeHelper.Banner_HEIGHT_PIXELS,
				                               Screen.width, 
				                               Screen.height-downArea_1_heightPX_AD-AdsSizeHelper.Banner_HEIGHT_PIXELS);

				// An invisible button over the history, one strip shorter and 20 percent narrower
				// on the right. Tapping it acts exactly like SEND.
				Rect scrollAreaTap = scrollAreaRect;
				scrollAreaTap.height -= downArea_1_heightPX_AD;
				scrollAreaTap.width -= ScreenPersentage.PersentToPX(20);
				if (GUI.Button(sendButtonRect, "SEND") ||
				    GUI.Button(scrollAreaTap, string.Empty, new GUIStyle())){
					// Because && binds tighter than ||, this closes the chat when the text is
					// empty or starts with a newline. The text is then cleared by the else below.
					if (formStr.Length > 0 && formStr[0] == '\n' || formStr.Length == 0){
						GUIUtility.keyboardControl = 0;
						inputActiv = false;
					}
					if (formStr.Length > 0 && formStr[0] != '\n'){
						// Non-empty text not starting with a newline is prefixed with the player
						// name, shown in the strip, stored and emailed. The chat stays open
						// afterwards.
						string newReplick = GlobalLevelVars.Name + ": " + formStr;
						smallChatString = newReplick;
						AddReplick(newReplick);
						SendEmail.Instance.Send(MyChat_Settings.GameNameFoEmail,
						                        ConstructMessageForEmail(formStr, MyChat_Settings.PlayerName,
						                                                 GetPlatformString(),
						                                                 NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version),
						                        Settings_SendEmail.EMAIL.DDEVELOPMENTLETTER_GMAIL_COM);
						
						// The message is only exposed through stringToSend when at least one
						// object tagged otherPlayers exists.
						if (GameObject.FindGameObjectsWithTag("otherPlayers").Length > 0){
							stringToSend = newReplick;
						}
						
						formStr = string.Empty;
					}else{
						formStr = string.Empty;
					}
				}

				GUI.SetNextControlName ("ChatInputField");
				formStr = GUI.TextArea(new Rect(0, 
				                                Screen.height-downArea_1_heightPX_AD, 
				                               Screen.width-sendButtonRect.width,
				                                downArea_1_heightPX_AD),
				                       formStr);

				// The filter runs on every pass, so the stored text is replaced as soon as a
				// matching word is typed.
				formStr = NS_MatFilter.MatFilter.ReplaceMatWordsTo_romashka(formStr);

				// Focus is requested on each pass so the text area keeps keyboard input while the
				// chat is open.
				GUI.FocusControl ("ChatInputField");
				
				int labelY = 0;
				//	SCROLL area
				VelvavelGUIStatic.BeginScrolView(scrollAreaRect);
				int betSizeY = ScreenPersentage.DefaultFontSizePX; 
				// Each entry is drawn one font-size step lower. Because chatListBigWindow is
				// newest first, the latest message appears at the top.
				foreach (string repliq in chatListBigWindow){
					GUI.skin.label.alignment = TextAnchor.UpperLeft;
					GUI.Label(new Rect(0, labelY, Screen.width, Screen.height), repliq);
					labelY += betSizeY;
					if (labelY > 0){
						scrollLength2 = labelY + 15;
					}
				}
				// Content height is 5 px plus one font-size line per entry. For example, 20 lines
				// at 24 px gives 485.
				VelvavelGUIStatic.scrollArea = new Vector2(0.0f, 5 + chatListBigWindow.Count * betSizeY);
				GUI.EndScrollView();
			}else{
				GUI.Box(new Rect(0, AdsSizeHelper.Banner_HEIGHT_PIXELS, Screen.width, MyChat_Settings.SmallChatLineHeightGet()),
				        smallChatString,
				        styleChatSmallWindow);

				Rect openChatButtonRect = new Rect(Screen.width-openChatButtonSize,
				                                   Screen.height-openChatButtonPosition, 
				                                   openChatButtonSize,
				                                   openChatButtonSize);
				// Only switches mode; the full chat view is drawn from the next pass.
				if (GUI.Button(openChatButtonRect, "CH")){
					inputActiv = true;
				}
			}
		}





		
		/// <summary>
		/// Joins the parts as, for example, ("hi", "P1", "A", "7") -&gt; "hi ||P1 / A7".
		/// </summary>
		private string ConstructMessageForEmail(string _chatMessage, string _playrName, string _curentPlatform, string _curentBunbleVersion){
			return  _chatMessage + " ||" + _playrName + " / " + _curentPlatform + _curentBunbleVersion;
		}


		private string GetPlatformString(){
			return "A";
		}


		/// <summary>
		/// Safe to call outside OnGUI: the message is only stored and counted here, and measuring
		/// happens later in OnGUIMy.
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
		/// Wraps one message by adding characters one at a time and measuring the text with the
		/// label style. A line is cut as soon as its width passes PersentToPX(100) -
		/// PersentToPX(15), and the character that crosses the limit stays on that line. The lines
		/// are then inserted so that "***" ends up on top, followed by the message's lines in
		/// reading order, above all older entries.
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
		/// Uses the same label style that draws the history, so the wrap widths match what is
		/// drawn. It must run inside OnGUI.
		/// </summary>
		private Vector2 CalcTextSizeInLabe(string textToCalkSize){
			GUIContent content = new GUIContent(textToCalkSize);
			return GUI.skin.label.CalcSize(content);
		}
	}
}
