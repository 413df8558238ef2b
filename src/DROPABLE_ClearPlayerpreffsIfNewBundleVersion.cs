/*
 * If the saved version string differs from the current bundle version and clear is set, deletes
 * every PlayerPrefs entry, then stores the current version and removes itself.
 */
using UnityEngine;
public class DROPABLE_ClearPlayerpreffsIfNewBundleVersion : MonoBehaviour
{
	[SerializeField]
	private bool clear = false;
	string lastBundleVersion = string.Empty;
	/// <summary>
	/// ClearName uses the same key, so when both scripts run only the first Start sees a version
	/// change.
	/// </summary>
	string PLAYER_PREFS_STR_lastBundleVersion = "ClearPlayerpreffsIfNewBundleVersion_lastBundleVersion";
	void Start ()
	{
		lastBundleVersion = PlayerPrefs.GetString (PLAYER_PREFS_STR_lastBundleVersion, string.Empty);
		if (lastBundleVersion != NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version) {
			if(clear){
				PlayerPrefs.DeleteAll ();
			}
		}
		



		PlayerPrefs.SetString (PLAYER_PREFS_STR_lastBundleVersion, NS_BundleVersionAndroid.NS_API.CurrentBundleVersion.version);

		Destroy (this);
	
	}
}
