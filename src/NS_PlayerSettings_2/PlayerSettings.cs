/*
 * Holds constants: this namespace's version string and the app's bundle identifier.
 */
using UnityEngine;

namespace NS_PlayerSettings_2{
public class PlayerSettings_versioning{
	public const string Version = "2";
}


public static class PlayerSettingsVelvavel{
		
		public static readonly string bundleIdentifer = "com.ELNOZA.LabyrinthCastle";
		
	}
}
