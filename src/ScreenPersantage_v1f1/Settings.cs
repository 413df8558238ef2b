/*
 * Default font size as a percentage of the shorter screen side, read once by ScreenPersentage.
 */
using UnityEngine; 

namespace ScreenPersantage_v1f1 {
public static class Settings {
	public static float	FontSizeDefault_PERSENTS	 =			6f; 
}
}
