/*
 * Draws a full-screen name-entry form: a text field centred on the screen with a localized Play
 * button under it. OnGUIMy has to be called from an OnGUI pass each frame. On the frame the button
 * reports UP_ON_DOWN_RECT, it copies the field text into GlobalLevelVars.Name and returns true; on
 * every other frame it returns false.
 */
using UnityEngine;
using NS_Localizator_5;
using NS_MyGUI;

namespace PhotonForAndroid{
	public class GUIEnterName : MonoBehaviour {
		//	SINGLETON
		private static GUIEnterName instance = null;
		
		
		
		public static GUIEnterName Instance{
			get{
				if (instance == null){
					GameObject go = new GameObject ("Singletone GUIEnterName");
					instance = go.AddComponent<GUIEnterName>();
				}
				return instance;
			}
		}
		
		
		public string playerName = "Enter name";
		
		
		private Texture2D textureBlack;
		
		private bool wasInited = false;
		
		
		
		
		
		/// <summary>
		/// The body runs once per instance. It builds a 1x1 black texture and, when the saved name
		/// is not empty, replaces the default field text with it.
		/// </summary>
		private void InitAutoflag(){
			if (wasInited == false){
				wasInited = true;
				textureBlack = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				textureBlack.SetPixel(0, 0, Color.black);
				textureBlack.Apply();
				string loaded = GlobalLevelVars.LoadPlayerName();
				if (loaded != string.Empty){
					playerName = loaded;
				}
			}
			
		}
		
		public bool OnGUIMy(){
			InitAutoflag();
			bool isClosed = false;
			
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
			int pixelDistanceBetweenSmth = 15;
			int input_textArea_sizeX = 200;
			int input_textArea_sizeY = 25;
			// Centres a 200x25 field using integer division. On an 800x600 screen the top-left
			// corner is (400 - 100, 300 - 12) = (300, 288).
			Rect input_textArea = new Rect(Screen.width/2-input_textArea_sizeX/2, Screen.height/2-input_textArea_sizeY/2, input_textArea_sizeX, input_textArea_sizeY);
			playerName = GUI.TextField (input_textArea, playerName);
			Debug.Log("GUI enter name");


			// Rect is a struct, so this is a copy. The button keeps the field's x and width and
			// sits 15 px below it, 40 px tall.
			Rect button = input_textArea;
			button.y += input_textArea_sizeY + pixelDistanceBetweenSmth;
			button.height = 40;
			if (VelvavelGUIStatic.ButtonShowStates(button, Localizator.I.String(LE_XML_common.PLAY), TextAnchor.MiddleCenter, false) == VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT){
				GlobalLevelVars.Name = playerName;

				isClosed = true;
			}
			
			
			return isClosed;
		}
	}
}
