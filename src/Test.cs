using UnityEngine;
using NS_AdMobVelvavel;

public class Test : MonoBehaviour {

	/// <summary>
	/// Static, so it counts Start calls on every instance for the whole process.
	/// </summary>
	static int counter = 0;

	// Use this for initialization
	void Start ()
	{
		counter++;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI()
	{
		if( GUI.Button(new Rect(0, Screen.height - 200, 50, 50), "SIL") )
		{
			AdMobInterstitional.Instance.ShowAdIfLoaded();
		}

		// Shows the failed-to-load flag and the loaded state of the interstitial.
		GUI.Box( new Rect( 0, Screen.height - 250, Screen.width, 250), 
		        AdMobInterstitional.FailedToLoad  + "/" + AdMobInterstitional.Instance.IsLoaded );
	}
}
