/*
 * Keeps the GameObject it sits on at a position remembered in PlayerPrefs as three floats. Start
 * restores the saved position first and then publishes the instance. ClickOnMapItem calls
 * SavePosition before loading a level and sets PositionMy to move the object onto a node.
 */
using UnityEngine;

public class SaveCameraPosition : MonoBehaviour
{
    //[obj] -> saveCameraPosition.LoadPositionAndApply();
    //[click on game object] -> saveCameraPosition.SavePosition();

    string PLAYER_PREFS_position = "SaveCameraPosition_position";

    static SaveCameraPosition instance;
    public static SaveCameraPosition Instance
    {
        get
        {
            return instance;
        }
    }

    //MonoBehavior---------------------------------------------------------------------------------------------------
    void Start()
    {
        LoadPositionAndApply();
        // Assigned after loading, so Instance stays null for other scripts until this Start has
        // run.
        instance = this;
    }

    //work functions-------------------------------------------------------------------------------------------------
    Vector3 LoadPosition()
    {
        Vector3 lodedPosition = LoadVector3FromPlayerPrefs(PLAYER_PREFS_position);
        return lodedPosition;
    }

    public void LoadPositionAndApply()
    {
        Vector3 loadedPosition = LoadPosition();

        // Missing keys read as 0, so an all-zero vector is treated as nothing saved and the
        // position from the scene is kept; a position actually saved at the origin is also
        // ignored.
        if (loadedPosition != Vector3.zero)
        {
            transform.position = loadedPosition;
        }
    }

    public Vector3 PositionMy
    {
        set
        {
            transform.position = value;
        }
    }

    public void SavePosition()
    {
        SaveVector3ToPlayerPrefs(PLAYER_PREFS_position, transform.position);
    }

    void SaveVector3ToPlayerPrefs(string baseName, Vector3 _vectorToSave)
    {
        // Stored as three separate float keys, the prefix followed by x, y or z.
        PlayerPrefs.SetFloat(PLAYER_PREFS_position + "x", _vectorToSave.x);
        PlayerPrefs.SetFloat(PLAYER_PREFS_position + "y", _vectorToSave.y);
        PlayerPrefs.SetFloat(PLAYER_PREFS_position + "z", _vectorToSave.z);

    }

    Vector3 LoadVector3FromPlayerPrefs(string baseName)
    {
        return new Vector3(PlayerPrefs.GetFloat(PLAYER_PREFS_position + "x"),
                            PlayerPrefs.GetFloat(PLAYER_PREFS_position + "y"),
                             PlayerPrefs.GetFloat(PLAYER_PREFS_position + "z"));
    }

}
