/*
 * Static chat settings: small chat line height in pixels, an email subject built from the loaded
 * level name, and the stored player name.
 */
using UnityEngine;
using ScreenPersantage_v1f1;

public class MyChat_Settings{
	public static int SmallChatLineHeightGet(){
		return ScreenPersentage.PersentToPX(7);
	}
	
	
	public static string GameNameFoEmail{
		get{
			return "Labyrinth 3D: " + Application.loadedLevelName;
		}
	}
	
	public static string PlayerName {
		get{
			
			return PhotonForAndroid.GlobalLevelVars.Name;
		}
	}
	
	
}
