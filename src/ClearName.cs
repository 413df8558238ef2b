/*
 * When the stored bundle version differs from the current one, deletes the saved "playerName",
 * then records the current version and removes this component.
 */
using UnityEngine;

public class ClearName : MonoBehaviour
{

string lastBundleVersion = string.Empty;
	string PLAYER_PREFS_STR_lastBundleVersion = "ClearPlayerpreffsIfNewBundleVersion_lastBundleVersion";
	void Start ()
	{
		lastBundleVersion = PlayerPrefs.GetString (PLAYER_PREFS_STR_lastBundleVersion, string.Empty);
		if (lastBundleVersion != NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version) {
			PlayerPrefs.DeleteKey ("playerName");
		}




		PlayerPrefs.SetString (PLAYER_PREFS_STR_lastBundleVersion, NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version);

		
		Destroy (this);

			
	}
	
}
