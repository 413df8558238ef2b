/*
 * Holds static, writable settings for other code to read: a game name, a player cap of 15, a
 * Resources folder and prefab name for the player, and two report endpoints.
 */
using PhotonForAndroid;

using Photon;




public class InitServer_Settings
{

    static public string sendErrorToEmail_phpPath = "http://game-reports.example/Unity/Labyrinth/Errors to emall/send_initServerErrors_to_email.php";
    static public string gameName = "Labyrinth 3D";
    static public int maxPlayersCount = 15;
    static public string playerPathInResources = "PhotonForAndroid/";
    static public string playerPrefabName = "photonPlayer";



    static public string sendErrorToEmail_ReachedMaxCCU_phpPath = "http://game-reports.example/Unity/Diferent/reached_max_CCU_send_email.php";



}
