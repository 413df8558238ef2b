/*
 * Defaults for PixelPerfect: a fallback DPI, a font size in millimetres taken from GlobalGameVars,
 * and the prefix for its PlayerPrefs key.
 */
using UnityEngine; 
namespace PixelPerfect_v1f1 {
public static class Settings {
	public static float	DpiForPCPlatformAndIfCouldNotGet		 		= 105f;
	public static float	DefaultFontSizeMillimeters	 					= GlobalGameVars.Get_fontSizeDefaultMM();
	public static string PlayerPrefsSaveSuffix 							= "PixelPerfect_v1f1";
}
}
