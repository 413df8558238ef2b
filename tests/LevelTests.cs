/*
 * Tests the level generator, room doors, the final-block swap, player walking and looking, the
 * tutorial, the settings slider, the camera projection and small motion helpers, all driven
 * through Host. Level tests build an initLevel from stub room and block prefabs, read the rooms it
 * laid by reflection and check them against grid rules. Walker tests wire up a camera, footstep
 * audio, a player and a GameManu, then feed keys, axes or touches and check the result after a
 * frame. Each test builds its own objects and advances frames with Host before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Grid spacing in world units: Cell divides a position by it and rounds, so x = 15 gives
    /// column 5.
    /// </summary>
    const float Width = 3f;
    /// <summary>
    /// Grid side: the path must start at (Size / 2, 0) = (5, 0), end in row 9, and the final block
    /// sits at z = 10, one row past the grid.
    /// </summary>
    const int Size = 10;

    /// <summary>A room prefab: openDors with its 12 door children.</summary>
    static GameObject RoomPrefab()
    {
        GameObject room = new GameObject("room");
        // Kept inactive while the doors are attached, so openDors is only woken once door1 is
        // filled.
        room.SetActive(false);
        openDors doors = room.AddComponent<openDors>();
        // Twelve door children, which OpenDoors later reads as four groups of three.
        doors.door1 = Enumerable.Range(0, 12).Select(i => { GameObject d = new GameObject("door" + i); d.transform.parent = room.transform; return d; }).ToArray();
        room.SetActive(true);
        return Host.Prefab(room);
    }

    static GameObject BlockPrefab()
    {
        GameObject block = new GameObject("block");
        // The block_cube child is what ReplaceLastBlock removes from the final block (see
        // TheFinalBlockGetsTheFinishPiecesAndLosesItsCube).
        new GameObject("block_cube").transform.parent = block.transform;
        return Host.Prefab(block);
    }

    static initLevel BuildLevel()
    {
        GameObject go = new GameObject("level");
        // Inactive until mainCube and blockCube are set; the frame after activation lets the level
        // lay its first path.
        go.SetActive(false);
        initLevel level = go.AddComponent<initLevel>();
        level.mainCube = new[] { RoomPrefab() };
        level.blockCube = BlockPrefab();
        go.SetActive(true);
        Host.Frame();
        return level;
    }

    /// <summary>
    /// Maps a position to grid cell indices, for example (15, 0, 27) becomes (5, 9).
    /// </summary>
    static (int x, int z) Cell(GameObject g) { return ((int)Mathf.Round(g.transform.position.x / Width), (int)Mathf.Round(g.transform.position.z / Width)); }
    /// <summary>
    /// Looks up by name among objects with the default tag, which every object built here has.
    /// </summary>
    static List<GameObject> Named(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name).ToList(); }

    /// <summary>The rooms in the order they were laid.</summary>
    static List<GameObject> Path(initLevel level)
    {
        // Reads the private mainCubesInstantiated array; TakeWhile stops at the first empty or
        // destroyed slot, so only the leading laid rooms count.
        GameObject[] laid = (GameObject[])typeof(initLevel).GetField("mainCubesInstantiated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(level);
        return laid.TakeWhile(g => g != null).Where(g => g != null).ToList();
    }

    static void AssertLevelRules(initLevel level)
    {
        // The path must start at (5, 0), end in row 9, never repeat a cell and stay inside 0..9;
        // each step must have Manhattan distance 1, so (5,0) to (5,1) passes and (5,0) to (6,1)
        // fails.
        List<(int x, int z)> path = Path(level).Select(Cell).ToList();
        Assert.Equal((Size / 2, 0), path[0]);
        Assert.Equal(Size - 1, path.Last().z);
        Assert.Equal(path.Count, path.Distinct().Count());
        Assert.All(path, c => Assert.True(c.x >= 0 && c.x < Size && c.z >= 0 && c.z < Size));
        for (int i = 1; i < path.Count; i++)
            Assert.Equal(1, System.Math.Abs(path[i].x - path[i - 1].x) + System.Math.Abs(path[i].z - path[i - 1].z));

        HashSet<(int x, int z)> rooms = new HashSet<(int x, int z)>(path);
        // Walls are every four-neighbour of a room that is not a room, including cells off the
        // grid such as (5, -1); the set drops duplicates.
        HashSet<(int, int)> walls = new HashSet<(int, int)>(rooms.SelectMany(c => new[] { (c.x + 1, c.z), (c.x - 1, c.z), (c.x, c.z + 1), (c.x, c.z - 1) }).Where(c => !rooms.Contains(c)));
        List<GameObject> blocks = Named("block(Clone)").Concat(Named(initLevel.finalBlockName)).ToList();
        // Blocks, the final one included, must cover exactly the wall cells; Distinct means two
        // blocks in one cell still pass.
        Assert.Equal(walls.OrderBy(c => c), blocks.Select(Cell).Distinct().OrderBy(c => c));
        // The final block must be unique and sit just past the last room, at (last x, 10).
        GameObject final = Assert.Single(Named(initLevel.finalBlockName));
        Assert.Equal((path.Last().x, Size), Cell(final));
    }

    /// <summary>
    /// A door counts as open when inactive; group 2 covers door1[6..8].
    /// </summary>
    static int OpenDoors(GameObject room, int group) { return room.GetComponent<openDors>().door1.Skip(group * 3).Take(3).Count(d => !d.active); }

    [Fact]
    public void TheLevelLaysAWalledPathOfRoomsWithDoorsClosedOnTheCheckerboard()
    {
        initLevel level = BuildLevel();
        Host.Frame();

        AssertLevelRules(level);
        foreach (GameObject room in Path(level))
        {
            (int x, int z) = Cell(room);
            // Checkerboard: rooms with x + z even are closed and keep one open door per group, the
            // rest keep all three, so (5,1) gives 1 and (5,0) gives 3.
            bool closed = (x + z) % 2 == 0;
            for (int group = 0; group < 4; group++) Assert.Equal(closed ? 1 : 3, OpenDoors(room, group));
        }
    }

    [Fact]
    public void EveryRebuildWithOStaysOnTheGridReachesTheLastRowAndIsWalled()
    {
        initLevel level = BuildLevel();
        // Fifteen rebuilds with O: each must destroy every earlier room and still lay a layout
        // that meets all the rules.
        for (int build = 0; build < 15; build++)
        {
            List<GameObject> old = Path(level);
            Host.Tap(KeyCode.O);
            Assert.All(old, room => Assert.True(room == null));
            AssertLevelRules(level);
        }
    }

    [Fact]
    public void ClosedDoorsLeaveExactlyOneDoorOpenInEachGroupOfThree()
    {
        GameObject room = (GameObject)Object.Instantiate(RoomPrefab(), Vector3.zero, Quaternion.identity);
        room.GetComponent<openDors>().CloseDoors();
        // CloseDoors first shows every door at once; the single open door per group appears only
        // after the next frame.
        Assert.All(room.GetComponent<openDors>().door1, d => Assert.True(d.active));

        Host.Frame();

        for (int group = 0; group < 4; group++) Assert.Equal(1, OpenDoors(room, group));
    }

    [Fact]
    public void TheFinalBlockGetsTheFinishPiecesAndLosesItsCube()
    {
        ReplaceLastBlock replace = Create<ReplaceLastBlock>();
        GameObject finish = new GameObject("finish_labyrinth_1"), mine = new GameObject("tr_labirinf_finish");
        Host.Frame();
        // With no final block yet, the component waits and is not destroyed.
        Assert.False(replace == null);

        GameObject final = new GameObject(initLevel.finalBlockName);
        final.transform.position = new Vector3(15, 0, 30);
        GameObject cube = new GameObject("block_cube");
        cube.transform.parent = final.transform;
        // Both finish pieces exist before the final block appears; one frame later the cube is
        // gone, both are parented to the final block with fixed local transforms, and the
        // component destroys itself without logging.
        Host.Frame();

        Assert.True(cube == null);
        Assert.True(replace == null);
        Assert.Same(final.transform, finish.transform.parent);
        Assert.Equal(new Vector3(0f, -5.777235f, 0f), finish.transform.localPosition);
        // Euler angles are compared by distance with a tolerance, since read-back angles can
        // differ by float rounding.
        Assert.True((new Vector3(270f, 266.788f, 0f) - finish.transform.localEulerAngles).magnitude < 1e-3f);
        Assert.Same(final.transform, mine.transform.parent);
        Assert.Equal(new Vector3(0.02435303f, 0f, -17.22156f), mine.transform.localPosition);
        Assert.Equal(new Vector3(0.6030886f, 1.910048f, 34.70979f), mine.transform.localScale);
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void MissingFinishPiecesAreLoggedAndTheReplacementStillEnds()
    {
        ReplaceLastBlock replace = Create<ReplaceLastBlock>();
        new GameObject(initLevel.finalBlockName);
        Host.Frame();
        // With neither finish piece nor a cube present, three errors are logged and the component
        // still removes itself.
        Assert.Equal(3, Host.Log.Count(l => l.StartsWith("Error")));
        Assert.True(replace == null);
    }

    /// <summary>
    /// Handles to the parts StartWalker builds, for the movement tests.
    /// </summary>
    sealed class Walker
    {
        public CaracterMove Move;
        public GameObject Camera;
        public AudioSource Steps;
    }

    static Walker StartWalker(RuntimePlatform platform)
    {
        Application.platform = platform;
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        GameObject steps = new GameObject("steps");
        AudioSource audio = steps.AddComponent<AudioSource>();
        FoolSteps foolSteps = steps.AddComponent<FoolSteps>();
        GameObject player = new GameObject("player");
        // Inactive while mainCamera and footSteps are assigned, so CaracterMove starts with them
        // set.
        player.SetActive(false);
        player.AddComponent<Rigidbody>();
        CaracterMove move = player.AddComponent<CaracterMove>();
        move.mainCamera = camera;
        move.footSteps = foolSteps;
        player.SetActive(true);
        // A GameManu is present because walking clears GameManu.mapOpened (checked below).
        new GameObject("GameManu").AddComponent<GameManu>();
        Host.Frame();
        return new Walker { Move = move, Camera = camera, Steps = audio };
    }

    static void Wall(float z, bool trigger = false)
    {
        GameObject wall = new GameObject("wall");
        // The theory below expects the distance ahead to equal z, so a wall at 4.6 gives speed
        // 4.6.
        wall.transform.position = new Vector3(0, 0, z + 0.5f);
        wall.AddComponent<Collider>().isTrigger = trigger;
    }

    [Fact]
    public void OnWindowsTheMouseTurnsAndWHeldWalksTowardTheWallWithFootsteps()
    {
        Walker w = StartWalker(RuntimePlatform.WindowsPlayer);
        Wall(5);
        GameManu.mapOpened = true;

        // 64 units of Mouse X give 40 degrees of yaw in one frame.
        Host.SetAxis("Mouse X", 64);
        Host.Frame();
        Assert.Equal(40f, w.Move.transform.eulerAngles.y, 3);

        w.Move.transform.eulerAngles = Vector3.zero;
        Host.KeyDown(KeyCode.W);
        Host.Frame();
        // With the wall's distance of 5 as speed, one frame moves 5 * deltaTime; footsteps play at
        // pitch 1.15 and the open map is closed.
        Assert.Equal(5 * Time.deltaTime, w.Move.transform.position.z, 4);
        Assert.True(w.Steps.isPlaying);
        Assert.Equal(1.15f, w.Steps.pitch);
        Assert.False(GameManu.mapOpened);

        Host.KeyUp(KeyCode.W);
        Host.Frame();
        Assert.False(w.Steps.isPlaying);
    }

    [Theory]
    [InlineData(4.6f, false, 4.6f)]
    [InlineData(0.4f, false, 0f)]
    [InlineData(2f, true, 10f)]
    public void WalkingSpeedIsTheDistanceToTheObstacleAheadStoppedInsideTheRadiusAndNotBlockedByTriggers(float wallAt, bool trigger, float speed)
    {
        Walker w = StartWalker(RuntimePlatform.WindowsPlayer);
        Wall(wallAt, trigger);
        Host.KeyDown(KeyCode.W);
        Host.Frame();
        Assert.Equal(speed * Time.deltaTime, w.Move.transform.position.z, 4);
    }

    [Fact]
    public void TheCameraTiltsAtMost25UpAnd15DownDroppingTheStepPastALimit()
    {
        Walker w = StartWalker(RuntimePlatform.WindowsPlayer);
        // 9 units of Mouse Y tilt 10 degrees; Pitch maps angles above 180 to negative, so 340
        // reads as -20 and upward tilt is negative.
        float step = 720f / 800f * 10f; // Mouse Y that tilts 10 degrees
        float Pitch() { float x = w.Camera.transform.eulerAngles.x; return x > 180 ? x - 360 : x; }

        Host.SetAxis("Mouse Y", step); Host.Frame();
        Host.SetAxis("Mouse Y", step); Host.Frame();
        Assert.Equal(-20f, Pitch(), 2);
        // A third step would reach -30, past the 25-degree limit, so the whole step is dropped and
        // the pitch stays at -20.
        Host.SetAxis("Mouse Y", step); Host.Frame();
        Assert.Equal(-20f, Pitch(), 2);

        // Three steps down go from -20 to 10; one more would reach 20, past the 15-degree limit,
        // so it is dropped.
        Host.SetAxis("Mouse Y", -step * 3); Host.Frame();
        Assert.Equal(10f, Pitch(), 2);
        Host.SetAxis("Mouse Y", -step); Host.Frame();
        Assert.Equal(10f, Pitch(), 2);
    }

    [Fact]
    public void OnAndroidADragOnTheRightLooksAroundAndAStillTouchOnTheLeftWalks()
    {
        Walker w = StartWalker(RuntimePlatform.Android);
        // A drag at x = 1000 is on the right half; yaw is 16 / 160 / 0.1 * 1.2 = 1.2 degrees.
        Host.SetTouches(new Touch { position = new Vector2(1000, 300), deltaPosition = new Vector2(16, 0), deltaTime = 0.1f, phase = TouchPhase.Moved });
        Host.Frame();
        Assert.Equal(16f / 160f / 0.1f * 1.2f, w.Move.transform.eulerAngles.y, 3);
        Assert.True(w.Move.GotFirstTouch);

        w.Move.transform.eulerAngles = Vector3.zero;
        // Stationary touches on the left walk at full speed 10 with nothing ahead; an Ended touch
        // stops the footsteps.
        Touch still = new Touch { position = new Vector2(100, 300), phase = TouchPhase.Stationary };
        Host.SetTouches(still, still);
        Host.Frame();
        Assert.Equal(10 * Time.deltaTime, w.Move.transform.position.z, 4);
        Assert.True(w.Steps.isPlaying);

        Host.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Ended });
        Host.Frame();
        Assert.False(w.Steps.isPlaying);
    }

    [Fact]
    public void OnOtherPlatformsNothingMoves()
    {
        // On a platform that is neither Windows nor Android, keys, mouse and touches all leave the
        // player unmoved.
        Walker w = StartWalker(RuntimePlatform.LinuxPlayer);
        Host.KeyDown(KeyCode.W);
        Host.SetAxis("Mouse X", 64);
        Host.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Stationary });
        Host.Frame();
        Assert.Equal(Vector3.zero, w.Move.transform.position);
        Assert.Equal(Vector3.zero, w.Move.transform.eulerAngles);
    }

    [Fact]
    public void TheTutorialFingersShowBelowTheBannerUntilTheFirstTouch()
    {
        Walker w = StartWalker(RuntimePlatform.WindowsPlayer);
        TutControlls tutorial = Create<TutControlls>();
        tutorial.fingerLeft = new Texture2D(8, 8) { name = "left" };
        tutorial.fingerRight = new Texture2D(8, 8) { name = "right" };
        Host.Frames(2);

        int banner = NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS;
        // Each finger image is (720 - banner) / 2 wide and twice that tall, starts just below the
        // banner, left at x 0 and right flush with the 1280-wide screen's edge.
        int width = (720 - banner) / 2;
        Assert.Equal(new Rect(0, banner, width, width * 2), Host.Find("left", "Texture").Rect);
        Assert.Equal(new Rect(1280 - width, banner, width, width * 2), Host.Find("right", "Texture").Rect);

        // On Windows, mouse movement counts as the first touch, after which the tutorial destroys
        // itself and stops drawing.
        Host.SetAxis("Mouse X", 5);
        Host.Frames(3);
        Assert.True(tutorial == null);
        Assert.Null(Host.Find("left"));
    }

    [Fact]
    public void TheSettingsSliderSetsTheRotationDividerAndFinishReturnsTrueWhenClicked()
    {
        bool finished = false;
        // The OR keeps finished true once any GUI pass returns true.
        Create<OnGuiProbe>().Gui = () => finished |= Settings.OnGUIMy();
        Host.Frame();

        // A click halfway along the slider (x 20..220) sets 1 + 149 * 0.5 = 75.5; dragging past
        // its left end clamps to 1.
        Host.MouseDown(20 + 200 * 0.5f, 25);
        Host.Frame();
        Host.MouseUp(20 + 200 * 0.5f, 25);
        Host.Frame();
        Assert.Equal(1 + 149 * 0.5f, CaracterMove.rotation_speed_divider, 3);

        Host.MouseDown(30, 25); Host.Frame(); Host.MouseMove(-50, 25); Host.Frame(); Host.MouseUp(-50, 25); Host.Frame();
        Assert.Equal(1f, CaracterMove.rotation_speed_divider);
        Assert.False(finished);

        Host.Click(1280 - 50, 720 - 20);
        Assert.True(finished);
    }

    [Fact]
    public void TheProjectionKeepsTheVerticalFieldOfViewInLandscapeAndTheHorizontalInPortrait()
    {
        // cot is cot(30°), the focal scale of a 60-degree field of view; landscape keeps [1,1] at
        // cot and scales [0,0] by 720 / 1280.
        float cot = 1f / Mathf.Sin(Mathf.PI / 6) * Mathf.Cos(Mathf.PI / 6);
        Camera camera = Create<DROPABLE_RecalculateCameraMatrixForAndroidScreenAutorotate>().gameObject.AddComponent<Camera>();
        Host.Frame();
        Assert.Equal(720f / 1280f * cot, camera.projectionMatrix[0, 0], 4);
        Assert.Equal(cot, camera.projectionMatrix[1, 1], 4);
        Assert.Equal(-1f, camera.projectionMatrix[3, 2]);

        // Changing only the orientation leaves the matrix as it was; swapping the screen to 720 x
        // 1280 keeps the horizontal scale and moves the ratio onto [1,1].
        Screen.orientation = ScreenOrientation.Portrait;
        Host.Frame();
        Assert.Equal(720f / 1280f * cot, camera.projectionMatrix[0, 0], 4);

        Screen.width = 720; Screen.height = 1280;
        Host.Frame();
        Assert.Equal(cot, camera.projectionMatrix[0, 0], 4);
        Assert.Equal(720f / 1280f * cot, camera.projectionMatrix[1, 1], 4);
    }

    [Fact]
    public void TransformLerpEasesTowardItsTargets()
    {
        TransformLerp lerp = Create<TransformLerp>();
        lerp.transformLerp = true;
        // With lerpSpeed 0.5 one frame closes half the gap: x goes from 0 to 5 toward 10, and yaw
        // from 0 to 45 toward 90.
        lerp.lerpSpeed = 0.5f;
        Host.Frame();
        lerp.VTNextPos = new Vector3(10, 0, 0);
        lerp.RotateY(90);
        Host.Frame();
        Assert.Equal(5f, lerp.transform.position.x, 4);
        Assert.Equal(45f, lerp.transform.eulerAngles.y, 2);
        lerp.TranslateZ(4);
        Host.Frame();
        Assert.True(lerp.transform.position.z > 0);
    }

    [Fact]
    public void TheCameraBobsAroundItsStartingHeight()
    {
        Transform camera = new GameObject("camera").transform;
        camera.localPosition = new Vector3(0, 1, 0);
        // The first ProcessingY call records the base height 1 without moving; the next sets 1 +
        // sin(10 * dt) * 0.15.
        WaveSteps wave = new WaveSteps(0.15f, 10);
        wave.ProcessingY(camera);
        Assert.Equal(1f, camera.localPosition.y);
        wave.ProcessingY(camera);
        Assert.Equal(1 + Mathf.Sin(10 * Time.deltaTime) * 0.15f, camera.localPosition.y, 5);

        StepsCameraWave steps = new StepsCameraWave();
        steps.Init(camera);
        float start = camera.localPosition.y, top = start;
        // Over 40 steps the camera rises between 0.2 and 0.2 plus one frame's time above its
        // start, then falls back below that peak.
        for (int i = 0; i < 40; i++) { steps.WavingYAxe(0.2f, 1); top = System.Math.Max(top, camera.localPosition.y); }
        Assert.InRange(top - start, 0.2f, 0.2f + Time.deltaTime + 1e-4f);
        Assert.True(camera.localPosition.y < top);
    }

    [Fact]
    public void StoryObjectsSpinAndPulseWithinTheirBoundsEachInItsOwnColour()
    {
        StotyObjectRandomizer a = Create<StotyObjectRandomizer>(), b = Create<StotyObjectRandomizer>();
        Renderer ra = a.gameObject.AddComponent<Renderer>(), rb = b.gameObject.AddComponent<Renderer>();
        Host.Frame();
        // Each object gets its own material instance and a fixed alpha.
        Assert.NotSame(ra.material, rb.material);
        Assert.Equal(0.68235296f, ra.material.color.a);

        float min = 1;
        // Over 300 frames the scale stays within 0.48..1.03 and dips below 0.99 at least once.
        for (int i = 0; i < 300; i++) { Host.Frame(); min = System.Math.Min(min, a.transform.localScale.x); Assert.InRange(a.transform.localScale.x, 0.48f, 1.03f); }
        Assert.True(min < 0.99f);
        Assert.NotEqual(Vector3.zero, a.transform.eulerAngles);
    }

    [Fact]
    public void PlayerFootGroundGivesItsObjectsPositionAndForward()
    {
        PlayerFootGround foot = Create<PlayerFootGround>();
        foot.transform.position = new Vector3(1, 2, 3);
        foot.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();
        Assert.Equal(new Vector3(1, 2, 3), foot.getPosition());
        // At yaw 90 the forward direction is +x.
        Assert.Equal(new Vector3(1, 0, 0), foot.getForward());
    }
}
