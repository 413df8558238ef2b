using UnityEngine;
using ScreenPersantage_v1f1;

/// <summary>
/// The in-game menu that Escape opens: a back button that leaves the level and a close button
/// that returns to the game. The owner subscribes to the two events.
/// </summary>
public class MainMenu
{
	public delegate void Empty();

	public event Empty Event_LoadBackSceneButtonPressd;
	public event Empty Event_MainManuClosed;

	private float lastEscTime = -1f;

	/// <summary>
	/// True once, in the frame Escape goes down, however often it is asked in that frame.
	/// </summary>
	public bool SafeEscPressd()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && lastEscTime != Time.time)
		{
			lastEscTime = Time.time;
			return true;
		}
		return false;
	}

	public void OnGUI_My()
	{
		int buttonWidth = ScreenPersentage.PersentToPX(60);
		int buttonHeight = ScreenPersentage.PersentToPX(15);
		int gap = ScreenPersentage.PersentToPX(5);

		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

		if (GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 - buttonHeight - gap/2, buttonWidth, buttonHeight), "BACK"))
		{
			if (Event_LoadBackSceneButtonPressd != null)
			{
				Event_LoadBackSceneButtonPressd();
			}
		}

		if (GUI.Button(new Rect(Screen.width/2 - buttonWidth/2, Screen.height/2 + gap/2, buttonWidth, buttonHeight), "CLOSE"))
		{
			if (Event_MainManuClosed != null)
			{
				Event_MainManuClosed();
			}
		}
	}
}
