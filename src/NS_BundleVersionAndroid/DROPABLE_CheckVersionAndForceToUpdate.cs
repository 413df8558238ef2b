/*
 * Gates entry to sceneToLoad on a version check. On the first OnGUI pass it creates the two
 * scrolling buttons and asks LoadBundleVersionFromWWW to fetch the published version once. On each
 * pass after the fetch succeeds, both versions are turned into major*10000+minor and compared. An
 * equal or higher local version loads the scene, and a lower one shows an Update button to the
 * store page. A failed fetch or parse shows a failure message with a Play button; while waiting,
 * the screen shows elapsed seconds and, after the loader's limit, a Play button. Start sets the
 * layout sizes and the first message that OnGUI uses.
 */
using UnityEngine;
using NS_Localizator_5;
using NS_MyGUI;
using ScreenPersantage_v1f1;
using ButtonWithMoveText_v1f2;

namespace NS_BundleVersionAndroid
{
namespace NS_API
{

public class DROPABLE_CheckVersionAndForceToUpdate : MonoBehaviour 
{
	[SerializeField]
	string sceneToLoad = string.Empty;

	int curentVersionSimplified = -1;
	int versionFromInternetSimplified = -1;
	
	ButtonWithMoveText ButtonEnterGame_TEXT_MOVABLE;
	ButtonWithMoveText ButtonUpdate_TEXT_MOVABLE;

	/// <summary>
	/// Buttons are built on the first OnGUI pass because the ButtonWithMoveText constructor
	/// measures text with GUI.skin.
	/// </summary>
	bool wasInitedInOnGUI = false;

	bool fatalError = false;

	Vector2 lableInOffset = Vector2.zero;
	Rect labelRect = new Rect(0,0,0,0);

	string displayString = string.Empty;
	Vector2 scrollPosition = Vector2.zero;

	bool loadStarted = false;

	int downLineButtonsHeight;
	int enterGameButtonWidth;
	int updateButtonWidth;
	int continueButtonWidth;
	int downOffset;

	void Start()
	{
		InitVarsOnStart();

		displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.CHECKING_FOR_UPDATES);
	}


	void InitVarsOnStart()
	{
		downLineButtonsHeight = ScreenPersentage.PersentToPX(15);
		downOffset = ScreenPersentage.PersentToPX(0);

		enterGameButtonWidth = ScreenPersentage.PersentToPX(40);
		updateButtonWidth = ScreenPersentage.PersentToPX(40);
	
		lableInOffset = new Vector2(5, 5);
	}

	void Update()
	{
		
	}

	void InitInOnGUI()
	{
		if (wasInitedInOnGUI == false)
		{	
			ButtonEnterGame_TEXT_MOVABLE = new ButtonWithMoveText (Localizator.I.String(LE_XML_bundleVersionAndroid.PLAY) ,1);
			ButtonUpdate_TEXT_MOVABLE = new ButtonWithMoveText (Localizator.I.String(LE_XML_bundleVersionAndroid.UPDATE) ,1);
			
			wasInitedInOnGUI = true;
		}
	}

	void PrintCurentGameVersion()
	{
		GUI.Label (new Rect(ScreenPersentage.PersentToPX(2f),Screen.height-ScreenPersentage.PersentToPX(8f), Screen.width,ScreenPersentage.PersentToPX(10f)),CurrentBundleVersion.version);
	}

	void FinishAndLoadNededScene()
	{
		SceneLoader.LoadScene (sceneToLoad);
	}

	/// <summary>
	/// Accepts exactly one dot between two integers: "1.9" gives 1*10000+9 = 10009. Any other shape
	/// sets fatalError, which nothing clears, and leaves versionSimplified unchanged. Order is kept
	/// only while minor parts stay below 10000.
	/// </summary>
	bool GetSimplifiedVersionTry(string versionString,ref int versionSimplified)
	{
		string[] lines = versionString.Split (new char[]{'.'});

		if (lines.Length != 2)
		{
			fatalError = true;
			return false;
		}

		int mainVersion = 0;
		
		if (int.TryParse (lines [0], out mainVersion) == false)
		{
			fatalError = true;
			return false;
		}

		int minorVersion = 0;
		
		if (int.TryParse (lines [1], out minorVersion) == false)
		{
			fatalError = true;
			return false;
		}
	
		versionSimplified = mainVersion * 10000 + minorVersion;

		return true;
	}

	bool FatalErrorGot()
	{
		return fatalError;
	}

	void EnterGameButton()
	{
		if (ButtonEnterGame_TEXT_MOVABLE.Pressd(new Rect(Screen.width/2-enterGameButtonWidth/2,Screen.height-downLineButtonsHeight-downOffset, enterGameButtonWidth, downLineButtonsHeight)))
		{
			FinishAndLoadNededScene();
		}
	}

	void OnGUI()
	{
		InitInOnGUI ();
		
		MySkin.Instance.Apply();
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		ScreenPersentage.AdaptFontSize();
		
		GUI.Box (new Rect (0, 0, Screen.width, Screen.height), string.Empty);
		
		// The message label fills the screen inside the lableInOffset margins and stops above the
		// bottom button row.
		labelRect = new Rect(lableInOffset.x,lableInOffset.y, Screen.width-lableInOffset.x*2,Screen.height-lableInOffset.y*2 -downOffset - downLineButtonsHeight);
		
		// Both versions are parsed again on every OnGUI pass after the download succeeds, before
		// the branches, so a bad shape is reported as a failure in the same pass.
		if (LoadBundleVersionFromWWW.Instance.LoadedSucsessful())
		{
			GetSimplifiedVersionTry(CurrentBundleVersion.version, ref curentVersionSimplified);
			GetSimplifiedVersionTry(LoadBundleVersionFromWWW.Instance.BundleVersion, ref versionFromInternetSimplified);
		}

		if (FatalErrorGot() || LoadBundleVersionFromWWW.Instance.ErrorGot())
		{
			displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.FAILED_CHECK_FOR_UPDATES) ;
			
			EnterGameButton();
		}			
		else if (LoadBundleVersionFromWWW.Instance.LoadedSucsessful())
		{
			if (curentVersionSimplified == versionFromInternetSimplified || curentVersionSimplified > versionFromInternetSimplified)
			{
				displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.YOU_HAVE_LATEST_VERSION);
				
				SceneLoader.LoadScene(sceneToLoad);
				
				EnterGameButton();
			}
			else
			{
				displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.YOU_HAVE_OLD_VERSION_PLEASE_UPDATE);
				
				if (ButtonUpdate_TEXT_MOVABLE.Pressd(new Rect(Screen.width/2-updateButtonWidth/2,Screen.height-downLineButtonsHeight-downOffset, updateButtonWidth, downLineButtonsHeight)))
				{
					Application.OpenURL("market://details?id=" + Settings.comAppName);
				}
			}
		}
		else
		{
			// Lets the player skip the check once the download has been pending longer than the
			// loader's wait limit.
			if(LoadBundleVersionFromWWW.Instance.WaitTooLong)
			{ 
				EnterGameButton();
			}
			
			DrawTimer();
		}

		GUI.Label(labelRect,displayString);	

		// The request starts only once, after the first pass has drawn; the Instance calls above
		// already created the loader and started its wait timer.
		if (loadStarted == false)
		{
			loadStarted = true;
			LoadBundleVersionFromWWW.Instance.LoadFromUrl(Settings.getUrl());
		}
		
		PrintCurentGameVersion ();
	}

	/// <summary>
	/// Shows elapsed whole seconds in a PersentToPX(30) pixel font, then restores the previous
	/// label font size so the message and version labels keep theirs.
	/// </summary>
	void DrawTimer()
	{	
		int fontSizeForLimit = ScreenPersentage.PersentToPX(30);
		
		int cacheFontSize = GUI.skin.label.fontSize;
		
		ScreenPersentage.SetFontSizePX(fontSizeForLimit);
		
		GUI.Label (new Rect(0,Screen.height/2- fontSizeForLimit/2,Screen.width,Screen.height),LoadBundleVersionFromWWW.CurentLoadTime + string.Empty);
		
		ScreenPersentage.SetFontSizePX(cacheFontSize);
	}
}

}
}
