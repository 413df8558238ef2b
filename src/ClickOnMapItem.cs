/*
 * Controls one clickable map node that leads to a level scene. On its first Update the node covers
 * itself with blackBox and disables its collider, then uncovers itself if it is forced or if
 * PlayerPrefs marks it as active. A click stores the node's name in a static, saves the camera
 * position and loads levelToLoadName. When a node whose name matches the stored one initializes
 * while ActivateLabyrintesNextOnRoad is true, it unlocks every node in activateOnRoadNext that is
 * not yet active. Each unlocked node saves its active flag, moves the camera over itself and
 * blinks blackBox before it becomes clickable.
 */
using NS_ListOfMyGoogleGames_6;
using System.Collections.Generic;
using UnityEngine;


public class ClickOnMapItem : MonoBehaviour
{
    /// <summary>
    /// INIT_SCRIPT leads to NULL. After Activate the path is ACTIVATION_EFFECT_PROCESSING, then
    /// ACTIVATION_EFFECT_FINISHED, then NULL. In NULL the Update switch does nothing.
    /// </summary>
    enum ActivationStateEN { INIT_SCRIPT, ACTIVATION_EFFECT_PROCESSING, ACTIVATION_EFFECT_FINISHED, NULL}

    /// <summary>
    /// Starts at INIT_SCRIPT, the enum's zero value, so initialization runs on the first Update and
    /// not in Start.
    /// </summary>
    ActivationStateEN activationStateEN;

    [SerializeField]
    private string levelToLoadName = "";

    [SerializeField]
    private bool forceActivale;

    /// <summary>
    /// Cover object shown while the node is locked and toggled on and off while it blinks.
    /// </summary>
    [SerializeField]
    private GameObject  blackBox;
    [SerializeField]
    private Collider    colliderMy;
    /// <summary>
    /// Nodes unlocked by this one when it is the node clicked last and the static flag is set.
    /// </summary>
    [SerializeField]
    private List<ClickOnMapItem> activateOnRoadNext = new List<ClickOnMapItem>();

    //activation state
    //blackBox
    //colls
    //timer
    int     counterOfActivationPrecessing       = 0;
    /// <summary>
    /// Time of the last blackBox toggle. Each toggle increments the counter, and blinking ends once
    /// the counter exceeds 30.
    /// </summary>
    float   timerActivationPrecessing_lastTime  = 0;

    //offset from object
    Vector3 linkKameraOffset = Vector3.zero;

    //Important for static function
    static string clickedLabyinthName = string.Empty;
    
    //static
    public static bool ActivateLabyrintesNextOnRoad = false;

    //MonoBehavior-------------------------------------------------------------------------------------------------
    void OnApplicationPause(bool pauseStatus) { }

    void OnApplicationQuit() { }
    
    void Start()
    {
    }
    
    void Update()
    {
        switch (activationStateEN)
        {
            case ActivationStateEN.INIT_SCRIPT:
                // Covers the node first, so a node that is neither forced nor saved as active
                // stays covered and can't be clicked.
                DeActivate();

                if (forceActivale || IsActivFromPlayerPrefs())
                {
                    ActivateWorkFunction();
                }                             

                // Names are compared through a static, so every node with the clicked name would
                // unlock its road. Both statics are cleared before unlocking, so this happens
                // once.
                if (gameObject.name == clickedLabyinthName && ActivateLabyrintesNextOnRoad)
                {
                    clickedLabyinthName = string.Empty;
                    ActivateLabyrintesNextOnRoad = false;
                    ActivateLabyrintesNextOnRoadFunction();
                }

                // Leaves init for good; afterwards only Activate can start blinking on this node.
                activationStateEN = ActivationStateEN.NULL;
                break;
            
            case ActivationStateEN.ACTIVATION_EFFECT_PROCESSING:
                // Toggles blackBox at most once per Update and only after 0.1 s have passed, so 31
                // toggles take at least about 3 s.
                if (Time.time - timerActivationPrecessing_lastTime > 0.1f)
                {
                    blackBox.SetActive(!blackBox.activeInHierarchy);

                    counterOfActivationPrecessing++;
                    timerActivationPrecessing_lastTime = Time.time;
                }
                
                // The counter must exceed 30, so blinking lasts 31 toggles. ActivateWorkFunction
                // then hides blackBox whatever state the last toggle left it in.
                int blinkCounterMax = 30;
                if (counterOfActivationPrecessing > blinkCounterMax)
                { 
                    activationStateEN = ActivationStateEN.ACTIVATION_EFFECT_FINISHED;
                }
                break;
            
            case ActivationStateEN.ACTIVATION_EFFECT_FINISHED:
                // Uncovers the node and enables its collider on the frame after blinking ends.
                ActivateWorkFunction();
                activationStateEN = ActivationStateEN.NULL;
                break;
        }
    }

    //work functions-------------------------------------------------------
    
    //call in clicked map item
    private void LinkCamera()
    {
        // Moves the camera to this node plus linkKameraOffset, which stays Vector3.zero here, so
        // the camera lands exactly on the node. SaveCameraPosition.Instance must already be set by
        // its Start.
        SaveCameraPosition.Instance.PositionMy = new Vector3   (   transform.position.x + linkKameraOffset.x,
                                                                    transform.position.y + linkKameraOffset.y,
                                                                    transform.position.z + linkKameraOffset.z
                                                                );      
    }

    private void ActivateLabyrintesNextOnRoadFunction()
    {
        // Nodes already saved as active are skipped, so they don't blink again or pull the camera.
        for (int i = 0; i < activateOnRoadNext.Count; i++)
        {
            if (!activateOnRoadNext[i].IsActivFromPlayerPrefs())
            {
                activateOnRoadNext[i].Activate();
                // Saved as blinking starts, so PlayerPrefs marks the node as active even if the
                // scene is left mid-blink.
                activateOnRoadNext[i].SaveActiveLabyrinthState();

                activateOnRoadNext[i].LinkCamera();
            }
        }
    }

    private void Activate()
    {
        ActivateLabyrintesNextOnRoad = false;

        //start blinking
        activationStateEN = ActivationStateEN.ACTIVATION_EFFECT_PROCESSING;
        // deltaTime is a single frame's duration, so Time.time minus it is normally above 0.1 s
        // and the first toggle comes on the next Update.
        timerActivationPrecessing_lastTime = Time.deltaTime;
    }

    private void ActivateWorkFunction()
    {
        // Missing references are logged and the node is left as it is, so no exception is thrown.
        if (blackBox == null || colliderMy == null)
        {
            Debug.LogError("blackBox == null || collider == null");
            return;
        }

        blackBox.SetActive(false);
        colliderMy.enabled = true;

    }

    private void DeActivate()
    {
        if (blackBox == null || colliderMy == null)
        {
            Debug.LogError("blackBox == null || collider == null");
            return;
        }

        blackBox.SetActive(true);
        colliderMy.enabled = false;
    }

    //mousedown-------------------------------------------------------------------------------------------------
    void OnMouseDown()
    {
        // Clicks are ignored while the games panel is open, so a tap on the panel doesn't reach
        // the map.
        if (ListOfMyGoogleGames_Manager_2.GetInstance().IsButtonsPanelOpened())
        {
            return;
        }
        
        // Input.mousePosition has its origin at the bottom left, so this rejects clicks in the
        // strip holding CameraControll's buttons; e.g. with buttons of 50 px and padding 0, any y
        // of 50 or less is ignored.
        if (Input.mousePosition.y <= CameraControll.GetButtonSize() + CameraControll.GetPadding())
        {
            return;
        }

        // Kept in a static so that, after the level, the node with this name can unlock its road.
        clickedLabyinthName = gameObject.name;
        // Saves the camera position before the scene changes, so it can be restored on return to
        // the map.
        SaveCameraPosition.Instance.SavePosition();
        
        SceneLoader.LoadScene(levelToLoadName);


    }

    //правильный доступ к playerPrefs-------------------------------------------------------------------------------------------------

    private void SaveActiveLabyrinthState()
    {
        // The key is built from the GameObject name, so nodes that share a name share one flag.
        PlayerPrefs.SetInt(ComposePlayerPrefString_activLabyrinthState, 1);
    }

     bool IsActivFromPlayerPrefs()
    {
        // A missing key reads as 0, so a node never saved counts as inactive; only exactly 1
        // counts as active.
        int result = PlayerPrefs.GetInt(ComposePlayerPrefString_activLabyrinthState);
        
        bool resBoolean = false;

        if (result == 1)
        { 
            resBoolean = true;
        }

        return resBoolean;
    }
    
    string ComposePlayerPrefString_activLabyrinthState
    {
        get
        {
            string _playerPrefName_Labyrinth_WasActive = "ClickOnMapItem_";
            return _playerPrefName_Labyrinth_WasActive + gameObject.name;
        }       
    }
}
