/*
 * Reports app sessions to a web script by posting a single info_string field. Awake registers the
 * instance and sends a GameIn event once per process, recording the start time. The static
 * AddUserAction and AddButtonPressdAction append to a shared log. That log is sent with the
 * elapsed seconds on pause or quit and then reset.
 */
using UnityEngine;
using System.Collections;

public class WebStatistics : MonoBehaviour
{
	static WebStatistics instance;
	
	private static string userActionsInfo = string.Empty;



	//---------------------------------------------------------------------------------

	public static WebStatistics Instance{get{return instance;}}

	//---------------------------------------------------------------------------------

	string URLSaveToMysql = "http://stats.example/google_play/application_statistics/labyrinth_save_to_mysql.php";
	/// <summary>
	/// It is static, so the GameIn post happens only once per process even if another instance
	/// wakes later.
	/// </summary>
	static bool gameInSent = false;
	float appStartTime = 0;                  

	//---------------------------------------------------------------------------------

	public void SendGameIn()
	{
		if(gameInSent == false)         
		{
			gameInSent = true;
			GameIn();
		}
	}

	//---------------------------------------------------------------------------------

	public static void AddUserAction(string _userAction)
	{
		// Each entry is prefixed by five dots, which separate the entries in the sent string.
		userActionsInfo += "....." + _userAction;
	}

	//---------------------------------------------------------------------------------

	public static void AddButtonPressdAction(string _userAction)
	{
		userActionsInfo += ".....Button " + _userAction + " pressd";
	}

	//---------------------------------------------------------------------------------

	private void Awake()
	{
		instance = this;
		SendGameIn();
	}
//---------------------------------------------------------------------------------
//---------------------------------------------------------------------------------

	void GameIn()
	{
		appStartTime = Time.time;
		StartCoroutine(IESendDataWWW("GameIn"));
	}
	
	//---------------------------------------------------------------------------------
	
	
	
	void OnApplicationQuit()
	{
		StartCoroutine(IESendDataWWW("GameQuit: " + GetTime() + userActionsInfo));
		// Reset to five dots, not empty, so Length stays above zero and every later pause sends a
		// report even with no new actions.
		userActionsInfo = ".....";
	}
	
	//---------------------------------------------------------------------------------
	
	
	
	void OnApplicationPause(bool paused)
	{
		// Only the very first pause can be skipped: the log starts empty and is never emptied
		// afterward.
		if(userActionsInfo.Length > 0)
		{
			StartCoroutine(IESendDataWWW("WaiteMode: " + GetTime() + userActionsInfo));
			userActionsInfo = ".....";
		}
	}
	
	//---------------------------------------------------------------------------------
		
	
	int GetTime() 
	{
		// Returns whole seconds since GameIn, truncated, so 125.8 gives 125.
		return  (int)(Time.time - appStartTime);
	}
	
//-------------------------------------------------------------------------------

	IEnumerator IESendDataWWW(string _info_string)
	{
		WWWForm form = new WWWForm();
  		
		form.AddField("info_string", _info_string);
	
		// Create a download object
		WWW www = new WWW(URLSaveToMysql, form);
		
		// Wait until the download is done
		yield return www;
		
		if(www.error != null)
		{
			Debug.Log(www.error);
		}
	}

}
