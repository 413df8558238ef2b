/*
 * Static settings: the scene name, a plugin folder name, the package id used in the store URL, and
 * the address of the version check.
 */
using UnityEngine;


namespace NS_BundleVersionAndroid
{
namespace NS_API
{
public class Settings 
{
	public static string sceneToLoad = "info";
	public static string PluginFolderName = "BundleVersionAndroid v1f4";
	public static string comAppName = "com.ELNOZA.LabyrinthCastle";

	public static string getUrl()
	{
		return "http://labyrinth-updates.example/Unity/LabyrinthCastle/BundleVersionAndroid/CurrentBundleVersion.php";
	}
}



}
}
