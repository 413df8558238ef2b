/*
 * Runs the wings level. The server script joins or creates a Photon room and spawns the player's
 * avatar from the prefab registered in PhotonNetwork.Prefabs. The tests then drive the on-screen
 * buttons, touches and gyro, and watch the avatar's position, wings and animator. Network traffic
 * is a string of records, each made of a number, "%", a payload and "&". Outgoing records queue in
 * GlobalLevelVars.stringToSendBN or the chat instances and go out on serialize, and
 * PhotonNetwork.Receive feeds records into a remote avatar. Wing stats are kept in PlayerPrefs
 * under TALVAFEN_WindsManager_* keys and read back when the level is entered again.
 */
using System.Linq;
using PhotonForAndroid;
using TALVAFEN;
using UnityEngine;
using Xunit;

public class WingsTests : GameTest
{
    /// <summary>
    /// The avatar prefab is registered under this path, and remote avatars are instantiated from
    /// it.
    /// </summary>
    const string AvatarPath = "PhotonForAndroid/photonPlayer";

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>One gender's model: its animator and its wings with their manager.</summary>
    static TALVAFEN_GenreApply Model(GameObject root, bool male, TALVAFEN_PlayerControll control, TALVAFEN_PlayerAnimatorControler animation)
    {
        GameObject model = Child(root, male ? "male" : "female");
        GameObject left = Child(model, "wingL"), right = Child(model, "wingR");
        left.AddComponent<Renderer>(); right.AddComponent<Renderer>();
        WingsManager wings = model.AddComponent<WingsManager>();
        // The manager starts disabled. TheChosenGenderKeepsItsModel... shows that the chosen
        // gender's manager is enabled once the avatar starts.
        wings.enabled = false;
        wings.wingLeft = left.AddComponent<WingLeft>();
        wings.wingRight = right.AddComponent<WingRight>();
        // Both models' wings act on the same root rigidbody.
        Set(wings, "rigidbodyMy", root.GetComponent<Rigidbody>());
        TALVAFEN_GenreApply genre = model.AddComponent<TALVAFEN_GenreApply>();
        genre.isMashMale = male;
        genre.playerControll = control;
        genre.playerAnimatorController = animation;
        genre.animatorThis = model.AddComponent<Animator>();
        genre.wingsManagerThis = wings;
        return genre;
    }

    /// <summary>The avatar prefab at "PhotonForAndroid/photonPlayer", as the wings scenes hold it.</summary>
    static void RegisterAvatar()
    {
        // The prefab is tagged "otherPlayers"; the local copy spawned from it is later found by
        // the name "Player" with the tag "Player".
        GameObject root = Host.Prefab(new GameObject("photonPlayer") { tag = "otherPlayers" });
        Rigidbody body = root.AddComponent<Rigidbody>();
        // Gravity starts off. When the wings' energy runs out, gravity is switched on, as the
        // flight test checks.
        body.useGravity = false;
        Child(root, "Camera").AddComponent<Camera>();
        GameObject nameText = Child(root, "name");
        nameText.AddComponent<TextMesh>();
        GameObject foot = Child(root, "foot");
        TALVAFEN_PlayerControll control = root.AddComponent<TALVAFEN_PlayerControll>();
        TALVAFEN_PlayerAnimatorControler animation = root.AddComponent<TALVAFEN_PlayerAnimatorControler>();
        control.name_text = nameText;
        Set(control, "playerFootGround", foot.AddComponent<PlayerFootGround>());
        control.genreApplyMale = Model(root, true, control, animation);
        control.genreApplyfemale = Model(root, false, control, animation);
        root.AddComponent<TALVAFEN_NetworkDataSender>();
        root.AddComponent<PhotonView>();
        // Registering under AvatarPath lets PhotonNetwork.Instantiate build both local and remote
        // avatars from this prefab.
        PhotonNetwork.Prefabs[AvatarPath] = root;
    }

    /// <summary>The "wings" level: its buttons, its server script at (10, 0, 20), and the avatar once joined.</summary>
    static GameObject EnterWingsLevel(bool male = true)
    {
        GlobalLevelVars.GenreIsMale = male;
        // The level is loaded and a frame is run before the prefab and scripts are added, so they
        // are created in the wings level.
        Application.LoadLevel("wings");
        Host.Frame();
        RegisterAvatar();
        Create<TALVAFEN_ExampleGUI>();
        TALVAFEN_InitServer server = Create<TALVAFEN_InitServer>();
        // The avatar spawns at y 0 and within 3 units of this position on x and z.
        server.transform.position = new Vector3(10, 0, 20);
        // Waits until the server script has joined a room and spawned the avatar named "Player".
        Assert.True(Host.RunUntil(() => GameObject.Find("Player") != null, 10));
        Host.Frames(2);
        return GameObject.Find("Player");
    }

    static GameObject Model(GameObject avatar, string name) { return avatar.transform.Find(name).gameObject; }
    static WingsManager Wings(GameObject avatar) { return avatar.GetComponent<TALVAFEN_PlayerControll>().windManager; }
    static Animator Animation(GameObject avatar) { return avatar.GetComponent<TALVAFEN_PlayerAnimatorControler>().animator; }
    /// <summary>
    /// Lists which of the five animator bools are set, so a test can assert that exactly one is on.
    /// </summary>
    static string[] Flags(Animator a) { return new[] { "move", "claping", "hello", "sleeping", "run" }.Where(a.GetBool).ToArray(); }

    [Fact]
    public void ClickingAModelStoresTheGenderAndLoadsTheWingsLevel()
    {
        BuildSceneLoaderLevel();
        TALVAFEN_SelectedByMouse female = Create<TALVAFEN_SelectedByMouse>();
        // GenreIsMale is set to true first, so its false value afterwards comes from the click.
        GlobalLevelVars.GenreIsMale = true;
        female.SendMessage("OnMouseDown", null);
        Host.Frames(2);
        Assert.False(GlobalLevelVars.GenreIsMale);
        // The click goes through sceneLoader to "winds_replacement".
        Assert.Equal(new[] { "sceneLoader", "winds_replacement" }, Host.LoadedLevels);
    }

    [Fact]
    public void TheServerScriptJoinsTheLevelsFirstRoomWithSpaceAndSpawnsTheAvatar()
    {
        // Rooms for this level are named "w_v2_ings@<n>", and the "x_" room belongs elsewhere.
        // "@1" is full at 20, and "@3" with 5 players is the first with space, so joining raises
        // it to 6.
        PhotonNetwork.AddRoom("w_v2_ings@1", 20);
        PhotonNetwork.AddRoom("x_v2_ings@2", 1);
        PhotonNetwork.AddRoom("w_v2_ings@3", 5);
        PhotonNetwork.AddRoom("w_v2_ings@4", 1);
        GameObject avatar = EnterWingsLevel();

        Assert.Equal("1.9", PhotonNetwork.gameVersion);
        Assert.Equal("w_v2_ings@3", PhotonNetwork.room.name);
        Assert.Equal(6, PhotonNetwork.room.playerCount);
        Assert.Equal("Player", avatar.tag);
        Assert.InRange(avatar.transform.position.x, 10, 13);
        Assert.InRange(avatar.transform.position.z, 20, 23);
        Assert.Equal(0f, avatar.transform.position.y);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "PHOTON CONTAINER");
        Assert.NotNull(TALVAFEN_NetworkDataHendler.Instance);
        // The server script destroys itself once the avatar has been spawned.
        Assert.Null(Object.FindObjectsOfType<TALVAFEN_InitServer>().FirstOrDefault());
    }

    [Fact]
    public void WithoutARoomWithSpaceTheServerScriptCreatesTheNextOneForTwenty()
    {
        // "@1" and "@4" are full, and the unnumbered room is not joined despite having space. The
        // new room takes the highest number plus one, 4 + 1 = 5, with room for 20.
        PhotonNetwork.AddRoom("w_v2_ings@1", 20);
        PhotonNetwork.AddRoom("w_v2_ings", 1);
        PhotonNetwork.AddRoom("w_v2_ings@4", 20);
        EnterWingsLevel();
        Assert.Equal("w_v2_ings@5", PhotonNetwork.room.name);
        Assert.Equal(20, PhotonNetwork.room.maxPlayers);
    }

    [Fact]
    public void QueuedRecordsGoOutOncePerSerializeAndReceivedOnesMoveTheRemoteAvatar()
    {
        GameObject avatar = EnterWingsLevel();
        PhotonView view = avatar.GetComponent<PhotonView>();
        Assert.Equal(ViewSynchronization.ReliableDeltaCompressed, view.synchronization);
        Assert.Same(avatar.GetComponent<TALVAFEN_NetworkDataSender>(), view.observed);

        // Clearing the sent list leaves only this serialize's output to inspect.
        PhotonNetwork.Sent.Clear();
        MyChat.Instance.StringToSend = "Zed: hi";
        MyChatReplacement.Instance.StringToSend = "Zed@4";
        avatar.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Host.Frames(2);
        string sent = string.Concat(PhotonNetwork.Sent.Where(s => s.Key == view).Select(s => (string)s.Value[0]));
        // The queued chat line goes out as record 3, the name string as record 4, and the packed
        // pose as record 2.
        Assert.StartsWith("3%Zed: hi&4%Zed@4&", sent);
        Assert.Contains("2%" + TALVAFEN_PackerPPPEEE.Pack(avatar), sent);
        // The chat record appears once across both frames, so a queued string is sent only one
        // time.
        Assert.Equal(1, sent.Split("3%Zed: hi&").Length - 1);

        GameObject remote = PhotonNetwork.Instantiate(AvatarPath, Vector3.zero, Quaternion.identity, 0);
        Create<OnGuiProbe>().Gui = () => MyChatReplacement.Instance.OnGUIMy();
        Host.Frames(2);
        // Record 0 with 3 sets only "hello". Record 2 places the avatar at (1, 2, 3) with yaw 90.
        // Record 4 "Ann@4" shows "Ann: Follow me!". Record 5 starts SimulateWinding, and record 6
        // later stops it.
        PhotonNetwork.Receive(remote.GetComponent<PhotonView>(), "0%3&2%1@2@3@0@90@0&4%Ann@4&5%&");
        Host.Frame();

        Assert.Equal(new[] { "hello" }, Flags(Animation(remote)));
        Assert.Equal(new Vector3(1, 2, 3), remote.transform.position);
        Assert.Equal(90f, remote.transform.eulerAngles.y, 3);
        Assert.NotNull(Host.Find("Ann: Follow me!", "Box"));
        Assert.True(Wings(remote).SimulateWinding);
        PhotonNetwork.Receive(remote.GetComponent<PhotonView>(), "6%&");
        Assert.False(Wings(remote).SimulateWinding);

        GlobalLevelVars.stringToSendBN = string.Empty;
        // A chat line containing "&" and "%", and a name containing "@", survive the round trip
        // through SendDataByType and Receive unchanged.
        TALVAFEN_NetworkDataSender.SendDataByType(TALVAFEN_DataSendTypes.CHAT_STRING, "Bo&Co: 100%");
        PhotonNetwork.Receive(remote.GetComponent<PhotonView>(), GlobalLevelVars.stringToSendBN + "4%Al@n@4&");
        Host.Frame();
        Assert.NotNull(Host.Find("Bo&Co: 100%", "Box"));
        Assert.NotNull(Host.Find("Al@n: Follow me!", "Box"));
    }

    [Fact]
    public void TheLevelsChatSendsATypedLineToTheOtherPlayersAndShowsTheirs()
    {
        HttpClientProxy.PointAtClosedPort();
        GlobalLevelVars.Name = "Zed";
        GameObject avatar = EnterWingsLevel();
        GameObject remote = PhotonNetwork.Instantiate(AvatarPath, Vector3.zero, Quaternion.identity, 0);
        Host.Press(Button("CH"));
        Host.Click(10, 700);
        // The shown and sent line is prefixed with the global name, and the word "stupid" is
        // replaced, leaving the gap seen in the expected text.
        Host.Type("my stupid cat sleeps");
        Host.Frame();
        PhotonNetwork.Sent.Clear();
        Host.Press(Button("SEND"));
        Assert.Contains(Host.Gui, c => c.Kind == "Label" && c.Text == "Zed: my   cat sleeps");
        Host.Frame();
        Assert.Contains("3%Zed: my   cat sleeps&", string.Concat(PhotonNetwork.Sent.Where(s => s.Key == avatar.GetComponent<PhotonView>()).Select(s => (string)s.Value[0])));

        Host.Press(Button("SEND"));
        PhotonNetwork.Receive(remote.GetComponent<PhotonView>(), "3%Ann: yo&");
        Host.Frame();
        // A chat record received from the remote avatar appears as a box.
        Assert.NotNull(Host.Find("Ann: yo", "Box"));
    }

    [Fact]
    public void TheChosenGenderKeepsItsModelAndTheNameAndWingSizeArriveByRpc()
    {
        // With the female gender chosen, only her model stays active, and the controller's wings
        // and animator come from that model.
        GameObject avatar = EnterWingsLevel(male: false);
        Assert.False(Model(avatar, "male").active);
        Assert.True(Model(avatar, "female").active);
        Assert.Same(Model(avatar, "female").GetComponent<WingsManager>(), Wings(avatar));
        Assert.Same(Model(avatar, "female").GetComponent<Animator>(), Animation(avatar));
        Assert.True(Wings(avatar).enabled);

        // SetName and ChangeWingsSize arrive as messages on the avatar, the same way an RPC is
        // delivered.
        avatar.SendMessage("SetName", "Ann");
        Assert.Equal("Ann", avatar.transform.Find("name").GetComponent<TextMesh>().text);
        avatar.SendMessage("ChangeWingsSize", 0.5f);
        Assert.Equal(0.5f, Model(avatar, "female").transform.Find("wingL").localScale.x);

        TALVAFEN_PlayerControll control = avatar.GetComponent<TALVAFEN_PlayerControll>();
        // With windManager null, InitWingsSize cannot apply at once. The size is still applied on
        // a later frame once the manager is back.
        control.windManager = null;
        avatar.SendMessage("InitWingsSize", 0.3f);
        control.windManager = Model(avatar, "female").GetComponent<WingsManager>();
        Host.Frame();
        Assert.Equal(0.3f, Model(avatar, "female").transform.Find("wingR").localScale.x);
    }

    /// <summary>
    /// Last picks the most recently drawn button with this text.
    /// </summary>
    static GuiControl Button(string text) { return Host.Gui.Last(c => c.Kind == "Button" && c.Text == text); }

    static void Hold(GuiControl button, int frames)
    {
        // Presses 2 pixels inside the button's corner and holds it for the given number of frames.
        // MouseUp ends the hold.
        Host.MouseDown(button.Rect.x + 2, button.Rect.y + 2);
        Host.Frames(frames);
    }

    [Fact]
    public void TouchesTurnTiltAndWalkTheAvatarAndTheGyroButtonHandsTheViewToTheDevice()
    {
        GameObject avatar = EnterWingsLevel();
        Transform camera = avatar.transform.Find("Camera");
        // A touch moving (100, 50) on the right of the screen turns the avatar 35 degrees and
        // tilts the camera 17.5 degrees up, which is 0.35 degrees per pixel on both axes.
        Host.SetTouches(new Touch { position = new Vector2(1000, 300), deltaPosition = new Vector2(100, 50), deltaTime = 0.02f, phase = TouchPhase.Moved });
        Host.Frame();
        Assert.Equal(35f, avatar.transform.eulerAngles.y, 2);
        Assert.Equal(360f - 17.5f, camera.eulerAngles.x, 2);

        Host.SetTouches(new Touch { position = new Vector2(1000, 300), deltaPosition = new Vector2(0, 500), deltaTime = 0.02f, phase = TouchPhase.Moved });
        Host.Frame();
        // A further 500 pixels upward leaves the tilt unchanged at 342.5.
        Assert.Equal(360f - 17.5f, camera.eulerAngles.x, 2);

        avatar.transform.eulerAngles = Vector3.zero;
        Vector3 start = avatar.transform.position;
        // A stationary touch on the left of the screen walks forward at 5 units per second: z
        // grows by 5 * deltaTime in one frame.
        Host.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Stationary });
        Host.Frame();
        Assert.Equal(5f * Time.deltaTime, avatar.transform.position.z - start.z, 4);
        Host.SetTouches();

        // Pressing "GYRO OFF" turns the gyro on. Afterwards the avatar's yaw and the camera's
        // pitch follow the gyro's global Euler angles, and the button then reads "GYRO ON".
        Host.Press(Button("GYRO OFF"));
        Assert.True(Gyro.getInstance().IsTurnedOn());
        Host.SetGyro(new Quaternion(0, 0, 0, 1));
        Host.Frame();
        Assert.Equal(Gyro.getInstance().GetEulersGlobal().y, avatar.transform.eulerAngles.y, 2);
        Assert.Equal(Gyro.getInstance().GetEulersGlobal().x, camera.eulerAngles.x, 2);
        Host.Press(Button("GYRO ON"));
    }

    [Fact]
    public void HoldingFFFliesForwardWithTheWingsOnUnlessSteepTerrainIsAhead()
    {
        GameObject avatar = EnterWingsLevel();
        // Facing zero makes forward the +z direction.
        avatar.transform.eulerAngles = Vector3.zero;
        GlobalLevelVars.stringToSendBN = string.Empty;
        Host.Frame();
        float z = avatar.transform.position.z;
        // Eleven held frames advance z by 10 frames' worth of movement at 5 units per second.
        Hold(Button("FF"), 11);
        Assert.True(Wings(avatar).IsActive);
        Assert.Equal(10 * 5 * Time.deltaTime, avatar.transform.position.z - z, 3);
        Host.MouseUp(0, 0);
        Host.Frame();
        Assert.False(Wings(avatar).IsActive);
        // Switching the wings on and off queues records 5 and 6.
        Assert.Contains("5%&", GlobalLevelVars.stringToSendBN + string.Concat(PhotonNetwork.Sent.Select(s => (string)s.Value[0])));
        Assert.Contains("6%&", GlobalLevelVars.stringToSendBN + string.Concat(PhotonNetwork.Sent.Select(s => (string)s.Value[0])));

        GameObject terrain = new GameObject("Terrain");
        // A terrain collider 0.9 units ahead blocks both FF flight and the walking touch, so z
        // stays where it was.
        terrain.transform.position = avatar.transform.position + new Vector3(0, 0, 0.9f);
        terrain.AddComponent<Collider>();
        z = avatar.transform.position.z;
        Hold(Button("FF"), 5);
        Host.MouseUp(0, 0);
        Host.Frame();
        Assert.Equal(z, avatar.transform.position.z, 4);
        Host.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Stationary });
        Host.Frame();
        Host.SetTouches();
        Assert.Equal(z, avatar.transform.position.z, 4);
    }

    [Fact]
    public void TheButtonsWaveHideTheWingsAndSetExactlyOneAnimationFlag()
    {
        GameObject avatar = EnterWingsLevel();
        // Holding button 1 sets only "hello". After release no flag is set, and the record 0%3 is
        // sent before the later 0%1.
        Hold(Button("1"), 2);
        Assert.Equal(new[] { "hello" }, Flags(Animation(avatar)));
        Host.MouseUp(0, 0);
        Host.Frame();
        Assert.Empty(Flags(Animation(avatar)));
        string sent = string.Concat(PhotonNetwork.Sent.Select(s => (string)s.Value[0])) + GlobalLevelVars.stringToSendBN;
        Assert.True(sent.IndexOf("0%3&") < sent.LastIndexOf("0%1&"));

        // The wings are active only while F is held.
        Hold(Button("F"), 2);
        Assert.True(Wings(avatar).IsActive);
        Host.MouseUp(0, 0);
        Host.Frame();
        Assert.False(Wings(avatar).IsActive);

        Renderer wing = Model(avatar, "male").transform.Find("wingL").GetComponent<Renderer>();
        // Each press of button 2 toggles the wing renderers of the male model.
        Host.Press(Button("2"));
        Assert.False(wing.enabled);
        Host.Press(Button("2"));
        Assert.True(wing.enabled);
    }

    [Fact]
    public void TheOpenChatHistoryStopsControlAndEscapeOpensTheMenu()
    {
        BuildSceneLoaderLevel();
        GameObject avatar = EnterWingsLevel();
        Create<OnGuiProbe>().Gui = () => MyChatReplacement.Instance.OnGUIMy();
        Host.Frames(2);
        Host.Press(Button("CH"));
        TALVAFEN_PlayerControll control = avatar.GetComponent<TALVAFEN_PlayerControll>();
        // An open chat history turns control off, so touches do not move the avatar. SEND closes
        // it and gives control back.
        Assert.False(control.CanControl);
        Host.SetTouches(new Touch { position = new Vector2(100, 300), phase = TouchPhase.Stationary });
        Vector3 start = avatar.transform.position;
        Host.Frame();
        Assert.Equal(start, avatar.transform.position);
        Host.SetTouches();
        Host.Press(Button("SEND"));
        Assert.True(control.CanControl);

        // CanControl counts requests: after two false settings it takes two true settings before
        // it reads true again.
        control.CanControl = false; control.CanControl = false; control.CanControl = true;
        Assert.False(control.CanControl);
        control.CanControl = true;
        Assert.True(control.CanControl);

        // Escape opens a menu that hides FF, and CLOSE brings FF back. Escape followed by BACK
        // disconnects and goes through sceneLoader to "genreSeletion".
        Host.Tap(KeyCode.Escape);
        Assert.Null(Host.Gui.FirstOrDefault(c => c.Text == "FF"));
        Host.Press(Button("CLOSE"));
        Assert.NotNull(Button("FF"));
        Host.Tap(KeyCode.Escape);
        Host.Press(Button("BACK"));
        Assert.Equal("Disconnected", PhotonNetwork.connectionStateDetailed.ToString());
        Assert.Equal(new[] { "wings", "sceneLoader", "genreSeletion" }, Host.LoadedLevels);
    }

    [Fact]
    public void WingStatsShowAndAnOrbGrowsTheWingsAndEverythingIsSavedAndLoadedAgain()
    {
        GameObject avatar = EnterWingsLevel();
        // The defaults are wing size 0.05 and energy 100. Pressing the label switches it to the
        // long form.
        Assert.Equal("WS:0.05\nWE:100", Host.Gui.First(c => c.Text.StartsWith("WS")).Text);
        Host.Press(Host.Gui.First(c => c.Text.StartsWith("WS")));
        Assert.Equal("WS(wings size): 0.05\nWE(wings energy):100", Host.Gui.First(c => c.Text.StartsWith("WS")).Text);

        GameObject orb = new GameObject("orb");
        orb.AddComponent<Renderer>();
        orb.AddComponent<Collider>();
        orb.AddComponent<EnergyBall>();
        Host.Frame();
        // One orb raises the scale by 0.001, from 0.05 to 0.051, and saves speed 399.64, max
        // reserve 140 and force up 100.3. The wing grows to the new scale straight away.
        orb.SendMessage("OnTriggerEnter", avatar.GetComponent<Collider>() ?? avatar.AddComponent<Collider>());
        Assert.False(orb.GetComponent<Renderer>().enabled);
        Assert.Equal(0.051f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_startScale"), 4);
        Assert.Equal(400f - 0.36f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_Speed"), 3);
        Assert.Equal(140f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_MaxReservForce"));
        Assert.Equal(100.3f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_ForceUp"), 3);
        Assert.Equal(0.051f, Model(avatar, "male").transform.Find("wingL").localScale.x, 4);
        // The hidden orb is shown again after 3001 frames.
        Host.Frames(3001);
        Assert.True(orb.GetComponent<Renderer>().enabled);

        // After a reset, the saved scale and reserve set the wing size and the WE value when the
        // level is entered again.
        Host.Reset();
        PlayerPrefs.SetFloat("TALVAFEN_WindsManager_startScale", 0.051f);
        PlayerPrefs.SetFloat("TALVAFEN_WindsManager_MaxReservForce", 140f);
        avatar = EnterWingsLevel();
        Assert.Equal(0.051f, Model(avatar, "male").transform.Find("wingL").localScale.x, 4);
        Assert.StartsWith("WS:0.051\nWE:140", Host.Gui.First(c => c.Text.StartsWith("WS")).Text);
    }

    [Fact]
    public void WingsStopGrowingAtFullSizeAndTheOtherStatsStopWithThem()
    {
        // Starting at 0.9995, two increases stop the size at exactly 1. Neither increase saves
        // speed or max reserve, and WE stays 100.
        PlayerPrefs.SetFloat("TALVAFEN_WindsManager_startScale", 0.9995f);
        GameObject avatar = EnterWingsLevel();
        Wings(avatar).IncreaseSizeAndAllOther();
        Wings(avatar).IncreaseSizeAndAllOther();
        Host.Frame();
        Assert.StartsWith("WS:1\n", Host.Gui.First(c => c.Text.StartsWith("WS")).Text);
        Assert.Equal(-1f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_Speed", -1f));
        Assert.Equal(-1f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_MaxReservForce", -1f));
        Assert.StartsWith("WS:1\nWE:100", Host.Gui.First(c => c.Text.StartsWith("WS")).Text);
    }

    [Fact]
    public void FlightDrainsEnergyFasterOverTimeThenStopsAndRefillsAtAFiftiethASecond()
    {
        PlayerPrefs.SetFloat("TALVAFEN_WindsManager_ForceUp", 200f);
        GameObject avatar = EnterWingsLevel();
        WingsManager wings = Wings(avatar);
        Rigidbody body = avatar.GetComponent<Rigidbody>();
        // Falling at 10, one frame with the wings on scales the fall by 0.8 and adds ForceUp *
        // deltaTime * fixedDeltaTime: -8 + 200 * dt * fdt.
        body.velocity = new Vector3(0, -10, 0);
        wings.IsActive = true;
        Host.Frame();
        Assert.False(body.useGravity);
        Assert.True(body.velocity.y > -10 * 0.8f - 0.01f && body.velocity.y < 0);
        Assert.Equal(-10 * 0.8f + 200f * Time.deltaTime * Time.fixedDeltaTime, body.velocity.y, 4);
        float wingY = Model(avatar, "male").transform.Find("wingL").localEulerAngles.y;
        Assert.NotEqual(0f, wingY);

        // The energy runs out, and the wings turn off, between 1.8 and 2.5 seconds of game time,
        // after which gravity is back on.
        Assert.True(Host.RunUntil(() => !wings.IsActive, 200));
        Assert.True(body.useGravity);
        Assert.InRange(Time.time, 1.8f, 2.5f);
        float energy = float.Parse(Host.Gui.First(c => c.Text.StartsWith("WS")).Text.Split("WE:")[1]);
        // Fifty frames refill between 1 and 3 units of energy.
        Host.Frames(50);
        float refilled = float.Parse(Host.Gui.First(c => c.Text.StartsWith("WS")).Text.Split("WE:")[1]);
        Assert.InRange(refilled - energy, 1, 3);

        Host.Frame();
        // SimulateWinding moves the wings without switching gravity off.
        wings.SimulateWinding = true;
        float before = Model(avatar, "male").transform.Find("wingL").localEulerAngles.y;
        Host.Frame();
        Assert.NotEqual(before, Model(avatar, "male").transform.Find("wingL").localEulerAngles.y);
        Assert.True(body.useGravity);
    }

    [Fact]
    public void TheBonusOrbWaitsFifteenSecondsForALoadedAdThenGivesTwoStepsAndShowsIt()
    {
        GameObject avatar = EnterWingsLevel();
        GameObject orb = new GameObject("bonus");
        orb.AddComponent<Renderer>();
        orb.AddComponent<Collider>();
        orb.AddComponent<EnergyBallAdd>();
        // Without a loaded ad, the bonus orb is still hidden after 800 frames.
        Host.Frames(800);
        Assert.False(orb.GetComponent<Renderer>().enabled);

        // Once an ad is loaded, the orb appears on the next frame. Touching it shows the ad, adds
        // two 0.001 steps (0.05 to 0.052), and leaves no ad loaded.
        NS_AdMobVelvavel.AdMobInterstitional.Instance.Interstitial.MarkLoadedForTest();
        Host.Frame();
        Assert.True(orb.GetComponent<Renderer>().enabled);
        GoogleMobileAds.Api.InterstitialAd ad = NS_AdMobVelvavel.AdMobInterstitional.Instance.Interstitial;
        orb.SendMessage("OnTriggerEnter", avatar.AddComponent<Collider>());
        Assert.True(ad.Shown);
        Assert.Equal(0.052f, PlayerPrefs.GetFloat("TALVAFEN_WindsManager_startScale"), 4);
        Assert.False(NS_AdMobVelvavel.AdMobInterstitional.Instance.IsLoaded);
    }

    [Fact]
    public void TheAnimatorIsOnAtStartOffAfterATenthAndOnAgainAfterASecond()
    {
        // The animator starts disabled. It is on after the first frame, off 6 frames later, and on
        // again 45 frames after that.
        TALVAFEN_DelayAnimAtorActivation delay = Create<TALVAFEN_DelayAnimAtorActivation>();
        delay.animaotorToAct = delay.gameObject.AddComponent<Animator>();
        delay.animaotorToAct.enabled = false;
        Host.Frame();
        Assert.True(delay.animaotorToAct.enabled);
        Host.Frames(6);
        Assert.False(delay.animaotorToAct.enabled);
        Host.Frames(45);
        Assert.True(delay.animaotorToAct.enabled);
    }

    [Fact]
    public void PackedPoseReadsBackAndAnotherFieldCountKeepsTheLastValues()
    {
        GameObject go = new GameObject("pose");
        go.transform.position = new Vector3(1.5f, 0, 2);
        go.transform.eulerAngles = new Vector3(0, 90, 0);
        // Pack writes the position x@y@z followed by the Euler angles x@y@z, and both packer
        // classes produce the same string.
        Assert.Equal("1.5@0@2@0@90@0", TALVAFEN_PackerPPPEEE.Pack(go));
        Assert.Equal(TALVAFEN_PackerPPPEEE.Pack(go), PackerPPPEEE.Pack(go));

        TALVAFEN_PackerPPPEEE.RePack("1@2@3@4@5@6");
        PackerPPPEEE.RePack("1@2@3@4@5@6");
        // Strings with too few or too many fields leave the last good values in place.
        TALVAFEN_PackerPPPEEE.RePack("7@8");
        PackerPPPEEE.RePack("7@8@9@1@2@3@4");
        Assert.Equal(new Vector3(1, 2, 3), TALVAFEN_PackerPPPEEE.Position);
        Assert.Equal(new Vector3(4, 5, 6), PackerPPPEEE.Eulers);
        Assert.Equal(4, Host.Log.Count);

        System.Globalization.CultureInfo before = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        // Under a culture that uses a comma as its decimal separator, Pack still writes "." and
        // RePack still reads it.
        System.Globalization.CultureInfo.CurrentCulture = comma;
        try
        {
            Assert.Equal("1.5@0@2@0@90@0", TALVAFEN_PackerPPPEEE.Pack(go));
            Assert.Equal("1.5@0@2@0@90@0", PackerPPPEEE.Pack(go));
            TALVAFEN_PackerPPPEEE.RePack("1.5@2@3@4@5@6.25");
            PackerPPPEEE.RePack("1.5@2@3@4@5@6.25");
            Assert.Equal(new Vector3(1.5f, 2, 3), TALVAFEN_PackerPPPEEE.Position);
            Assert.Equal(new Vector3(4, 5, 6.25f), PackerPPPEEE.Eulers);
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = before; }
    }
}
