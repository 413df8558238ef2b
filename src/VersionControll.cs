/*
 * Holds the app's bundle version as one static string.
 */
using UnityEngine;

public static class VersionControll
{
	public static string BundleVersion = "1.23";
}
