/*
 * Tests the map scene: unlocking items along a road, saving and restoring the camera position,
 * ignoring clicks in the button strip or behind the games panel, panning the camera and the escape
 * menu. Items are built with their private fields set through Set, and a click is sent as
 * OnMouseDown after a frame has seen the pointer. PlayerPrefs and the static
 * ActivateLabyrintesNextOnRoad flag carry state from one map build to the next, as when returning
 * from a level.
 */
using System.Collections.Generic;
using System.Linq;
using NS_ListOfMyGoogleGames_6;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    sealed class Map
    {
        public SaveCameraPosition Camera;
        public ClickOnMapItem A, B, C;
        public GameObject Box(ClickOnMapItem item) { return item.transform.GetChild(0).gameObject; }
    }

    static ClickOnMapItem Item(string name, float x, bool forced = false)
    {
        GameObject go = new GameObject(name);
        // Inactive while its private fields are set, so the item starts with them.
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0, 10);
        GameObject box = new GameObject(name + " black box");
        box.transform.parent = go.transform;
        ClickOnMapItem item = go.AddComponent<ClickOnMapItem>();
        Set(item, "blackBox", box);
        Set(item, "colliderMy", go.AddComponent<Collider>());
        Set(item, "forceActivale", forced);
        Set(item, "levelToLoadName", "lab_" + name);
        go.SetActive(true);
        return item;
    }

    /// <summary>The map scene: the camera and three items, A forced open with B and C next on its road.</summary>
    static Map BuildMap()
    {
        GameObject camera = new GameObject("map camera");
        camera.transform.position = new Vector3(0, -1, 0);
        Map map = new Map { Camera = camera.AddComponent<SaveCameraPosition>() };
        camera.AddComponent<CameraControll>();
        map.A = Item("A", 0, forced: true);
        map.B = Item("B", 20);
        map.C = Item("C", 40);
        Set(map.A, "activateOnRoadNext", new List<ClickOnMapItem> { map.B, map.C });
        Host.Frame();
        return map;
    }

    /// <summary>
    /// Unlocked means the black box is hidden and the collider is enabled.
    /// </summary>
    static bool Unlocked(Map map, ClickOnMapItem item) { return !map.Box(item).active && item.GetComponent<Collider>().enabled; }

    static void ClickItem(ClickOnMapItem item, float guiY = 300)
    {
        // The pointer moves and a frame passes first, so the click filter sees where it is; the
        // default y of 300 is outside the bottom button strip.
        Host.MouseMove(640, guiY);
        Host.Frame();
        item.SendMessage("OnMouseDown", null);
    }

    [Fact]
    public void ComingBackFromALevelUnlocksTheNextItemsOnTheRoadWithABlinkAndMovesTheCamera()
    {
        BuildSceneLoaderLevel();
        Map map = BuildMap();
        Assert.True(Unlocked(map, map.A));
        Assert.False(Unlocked(map, map.B));
        map.Camera.transform.position = new Vector3(5, -1, 7);
        ClickItem(map.A);
        Host.Frames(2);
        // A level loads through sceneLoader first; clicking also saves the camera's x of 5.
        Assert.Equal(new[] { "sceneLoader", "lab_A" }, Host.LoadedLevels);
        Assert.Equal(5f, PlayerPrefs.GetFloat("SaveCameraPosition_positionx"));

        // Sets the flag as a return from a level would, then rebuilds the map without the scene
        // builder.
        TALVAFEN_BackToMainManuFlag();
        Host.SceneBuilder = null;
        map = BuildMap();

        Assert.Equal(1, PlayerPrefs.GetInt("ClickOnMapItem_B"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClickOnMapItem_C"));
        // B and C are saved as unlocked and the camera jumps to the newly unlocked C at (40, 0,
        // 10).
        Assert.Equal(new Vector3(40, 0, 10), map.Camera.transform.position);
        int toggles = 0;
        float lastToggle = 0, start = Time.time;
        bool shown = map.Box(map.B).active;
        // Counts B's box flips over 250 frames: 31 to 32 blinks ending 3.0 to 3.8 seconds in,
        // after which B stays unlocked and the flag is cleared.
        for (int f = 0; f < 250; f++)
        {
            Host.Frame();
            if (map.Box(map.B).active != shown) { toggles++; shown = !shown; lastToggle = Time.time; }
        }
        Assert.InRange(toggles, 31, 32);
        Assert.InRange(lastToggle - start, 3.0f, 3.8f);
        Assert.True(Unlocked(map, map.B));
        Assert.True(Unlocked(map, map.C));
        Assert.False(ClickOnMapItem.ActivateLabyrintesNextOnRoad);
    }

    static void TALVAFEN_BackToMainManuFlag() { ClickOnMapItem.ActivateLabyrintesNextOnRoad = true; }

    [Fact]
    public void ItemsAreLockedUnlessForcedOrSavedAndSavedOnesDoNotBlinkAgain()
    {
        PlayerPrefs.SetInt("ClickOnMapItem_B", 1);
        Map map = BuildMap();
        Assert.True(Unlocked(map, map.A));
        Assert.True(Unlocked(map, map.B));
        Assert.False(Unlocked(map, map.C));
        ClickItem(map.A);
        Host.Frames(2);

        TALVAFEN_BackToMainManuFlag();
        map = BuildMap();
        // Only C is newly unlocked, so the camera goes there and the already saved B never blinks.
        Assert.Equal(new Vector3(40, 0, 10), map.Camera.transform.position);
        for (int f = 0; f < 20; f++) { Host.Frame(); Assert.True(Unlocked(map, map.B)); }

        // On a third return nothing new unlocks, so the camera keeps its starting position.
        TALVAFEN_BackToMainManuFlag();
        map = BuildMap();
        Host.Frames(5);
        Assert.True(Unlocked(map, map.C));
        Assert.Equal(new Vector3(0, -1, 0), map.Camera.transform.position);
    }

    [Fact]
    public void ClicksInTheCameraButtonStripOrWhileTheGamesPanelIsOpenAreIgnored()
    {
        Map map = BuildMap();
        // The strip is one button plus padding, 8 mm in pixels; a click inside it loads nothing.
        int strip = CameraControll.GetButtonSize() + CameraControll.GetPadding();
        Assert.Equal(PixelPerfect_v1f1.PixelPerfect.MMtoPX(8f), strip);
        ClickItem(map.A, 720 - strip);
        Host.Frame();
        Assert.Empty(Host.LoadedLevels);

        Create<OnGuiProbe>().Gui = () => ListOfMyGoogleGames_Manager_2.GetInstance().OnGUIMy();
        Host.Frame();
        // Pressing the last texture opens the games panel, and clicks on the map are then ignored.
        Host.Press(Host.Gui.Last(c => c.Kind == "Texture"));
        Assert.True(ListOfMyGoogleGames_Manager_2.GetInstance().IsButtonsPanelOpened());
        ClickItem(map.A);
        Host.Frame();
        Assert.Empty(Host.LoadedLevels);
    }

    [Fact]
    public void TheCameraPansInItsOwnSpaceWhileAButtonIsHeldAtAFixedHeight()
    {
        CameraControll camera = Create<CameraControll>(("moveSpeed", 50f), ("posY", -1f));
        camera.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();

        // At yaw 90 up moves along +x: 10 frames at speed 50 give 10 units at the fixed height -1.
        camera.PressdUP_PointerDown();
        Host.Frames(10);
        Assert.Equal(new Vector3(50 * 0.2f, -1, 0), camera.transform.position);
        camera.PressdUP_PointerUp();
        camera.PressdLEFT_PointerDown();
        Host.Frames(10);
        // Leaving the button stops the move as releasing does; down and right held together then
        // move 5 along -x and 5 along -z.
        camera.PressdLEFT_PointerExit();
        Host.Frames(10);
        Assert.Equal(new Vector3(10, -1, 10), camera.transform.position);
        camera.PressdDOWN_PointerDown();
        camera.PressdRIGHT_PointerDown();
        Host.Frames(5);
        Assert.Equal(new Vector3(5, -1, 5), camera.transform.position);
    }

    [Theory]
    [InlineData(3f, 4f, 3f)]
    [InlineData(0f, 0f, 9f)]
    public void TheMapCameraStartsAtTheSavedPositionUnlessNoneWasSaved(float x, float z, float expectedX)
    {
        // A saved (3, 4) is applied; a saved (0, 0) counts as none, leaving the scene's x of 9.
        PlayerPrefs.SetFloat("SaveCameraPosition_positionx", x);
        PlayerPrefs.SetFloat("SaveCameraPosition_positionz", z);
        SaveCameraPosition camera = Create<SaveCameraPosition>();
        camera.transform.position = new Vector3(9, 0, 0);
        Host.Frame();
        Assert.Equal(expectedX, camera.transform.position.x);

        camera.transform.position = new Vector3(1, 2, 3);
        SaveCameraPosition.Instance.SavePosition();
        Assert.Equal(3f, PlayerPrefs.GetFloat("SaveCameraPosition_positionz"));
    }

    [Fact]
    public void EscapeOpensTheMapMenuWhoseCloseReturnsToTheControlsAndBackGoesToThePreviousScene()
    {
        BuildSceneLoaderLevel();
        Create<DROPABLE_MenuForLevel_menu3D>(("scenePreviousToLoad", "selectLanguarge"));
        Create<CameraControll>();
        Host.Frames(2);
        Assert.Null(Host.Find("BACK", "Button"));

        // Escape shows the menu; CLOSE returns to the camera controls without loading, and BACK
        // loads the previous scene through sceneLoader.
        Host.Tap(KeyCode.Escape);
        Assert.NotNull(Host.Find("BACK", "Button"));
        Host.Press(Host.Find("CLOSE", "Button"));
        Assert.Null(Host.Find("CLOSE", "Button"));
        Assert.Contains(Host.Gui, c => c.Kind == "Texture");
        Assert.Empty(Host.LoadedLevels);

        Host.Tap(KeyCode.Escape);
        Host.Press(Host.Find("BACK", "Button"));
        Host.Frame();
        Assert.Equal(new[] { "sceneLoader", "selectLanguarge" }, Host.LoadedLevels);
    }
}
