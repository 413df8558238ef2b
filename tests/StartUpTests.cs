/*
 * Covers the start-up scripts. The version check fetches the published version from a local HTTP
 * server, then either moves on through the sceneLoader level or blocks play and offers an update.
 * The file also covers SceneLoader itself, the scripts that delete saved PlayerPrefs when the
 * bundle version changes, and small scripts bound to Escape, a mouse click or a GUI pass.
 * Host.LoadedLevels records every level load in order, so tests that expect "sceneLoader" before
 * the named scene first call BuildSceneLoaderLevel. The installed version is "1.9" throughout.
 */
using System.Linq;
using NS_BundleVersionAndroid.NS_API;
using PhotonForAndroid;
using TALVAFEN;
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
    /// <summary>
    /// Every version-check test uses this pair: the loader level the check passes through, and the
    /// checker with sceneToLoad set to "menu3D".
    /// </summary>
    static void StartVersionCheck()
    {
        BuildSceneLoaderLevel();
        Create<DROPABLE_CheckVersionAndForceToUpdate>(("sceneToLoad", "menu3D"));
    }

    [Fact]
    public void VersionCheckWithTheLatestVersionLoadsTheNextSceneThroughSceneLoader()
    {
        using (LocalServer server = LocalServer.Answering("1.9\n"))
        {
            StartVersionCheck();

            // RunUntil returns whether its condition came true, so asserting on it turns an answer
            // that never arrives into a failure.
            Assert.True(Host.RunUntil(() => Shown("You have the latest version.") != null));
            GuiControl installed = Shown("1.9");
            // The installed-version label sits 2 percent of the screen from the left edge and 8
            // percent up from the bottom, both converted to pixels by PersentToPX.
            Assert.Equal(ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(2f), installed.Rect.x);
            Assert.Equal(Screen.height - ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(8f), installed.Rect.y);
            // Two more frames give the checker time to load the next level after reporting the
            // latest version.
            Host.Frames(2);

            Assert.Equal(new[] { "sceneLoader", "menu3D" }, Host.LoadedLevels);
            // Exactly one GET request was made, to the published-version endpoint.
            Assert.Single(server.Received);
            Assert.Equal("GET http://labyrinth-updates.example/Unity/LabyrinthCastle/BundleVersionAndroid/CurrentBundleVersion.php", server.Received[0]);
        }
    }

    /// <summary>
    /// Published 1.8 against installed 1.9 counts as up to date. Published 1.10 counts as newer
    /// than 1.9, which shows the minor part is compared as a number, not as text. Published 2.0 is
    /// newer because of its major part.
    /// </summary>
    [Theory]
    [InlineData("1.8", true)]
    [InlineData("1.10", false)]
    [InlineData("2.0", false)]
    public void AnEqualOrNewerInstalledVersionIsUpToDateAndAnOlderOneMustUpdate(string published, bool upToDate)
    {
        using (LocalServer.Answering(published))
        {
            StartVersionCheck();
            // Waits until either verdict label ("You have...") appears before checking for the
            // expected one.
            Assert.True(Host.RunUntil(() => Host.Gui.Any(c => c.Text.StartsWith("You have"))));

            if (upToDate)
            {
                Assert.NotNull(Shown("You have the latest version."));
                return;
            }
            Assert.NotNull(Shown("You have an old version, please update."));
            // An old install gets no PLAY button, only UPDATE. Pressing UPDATE opens the store
            // page and loads no level.
            Assert.Null(Shown("PLAY"));
            Host.Press(Shown("UPDATE"));
            Assert.Equal(new[] { "market://details?id=com.ELNOZA.LabyrinthCastle" }, Host.OpenedUrls);
            Assert.Empty(Host.LoadedLevels);
        }
    }

    /// <summary>
    /// null means no server is running. The other bodies fail to parse as major.minor: letters,
    /// three parts, one part.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("abc")]
    [InlineData("1.2.3")]
    [InlineData("1")]
    public void AFailedDownloadOrABodyThatIsNotMajorDotMinorOffersPlay(string body)
    {
        using (LocalServer server = body == null ? null : LocalServer.Answering(body))
        {
            // With no server, the HTTP client is pointed at a closed port so that the request
            // fails.
            if (server == null) HttpClientProxy.PointAtClosedPort();
            StartVersionCheck();
            Assert.True(Host.RunUntil(() => Shown("Failed to check for updates.") != null));
            // A failed check loads nothing by itself. Only pressing PLAY goes on, to the same two
            // levels as a successful check.
            Assert.Empty(Host.LoadedLevels);

            Host.Press(Shown("PLAY"));
            Host.Frame();

            Assert.Equal(new[] { "sceneLoader", "menu3D" }, Host.LoadedLevels);
        }
    }

    [Fact]
    public void AfterFourSecondsWithoutAnswerPlayAppearsWhileTheWaitIsCounted()
    {
        // The handler answers every request with status 200 and body "1.9".
        using (new LocalServer((m, u, b) => (200, "1.9", 3000)))
        {
            StartVersionCheck();
            Host.Frames(150);
            // After 150 frames the check is still waiting, PLAY is hidden, and the wait counter
            // reads "2".
            Assert.NotNull(Shown("Checking for updates..."));
            Assert.Null(Shown("PLAY"));
            Assert.Contains(Host.Gui, c => c.Kind == "Label" && c.Text == "2");

            Host.Frames(60);
            // Sixty frames later PLAY has appeared, and the counter reads "4" while the wait
            // continues.
            Assert.NotNull(Shown("PLAY"));
            Assert.Contains(Host.Gui, c => c.Kind == "Label" && c.Text == "4");
        }
    }

    [Fact]
    public void TheVersionCheckSpeaksRussianOnARussianSystem()
    {
        // The language is set before the checker starts, so even its first text is Russian.
        Application.systemLanguage = SystemLanguage.Russian;
        using (LocalServer.Answering("2.0"))
        {
            StartVersionCheck();
            // If the waiting text is not drawn yet, FirstFrameGui runs one frame and looks again.
            Assert.NotNull(Shown("Проверка обновлений...") ?? FirstFrameGui());
            Assert.True(Host.RunUntil(() => Shown("У вас старая версия, пожалуйста, обновите.") != null));
            Assert.NotNull(Shown("ОБНОВИТЬ"));
        }
    }

    static GuiControl FirstFrameGui() { Host.Frame(); return Shown("Проверка обновлений..."); }

    [Fact]
    public void SceneLoaderDrawsItsWaitImageCentredThenLoadsTheNamedScene()
    {
        BuildSceneLoaderLevel();
        // LoadScene loads only "sceneLoader" in its first frame. The named scene follows one frame
        // later, after the wait image has been drawn.
        SceneLoader.LoadScene("menu3D");
        Host.Frame();
        Assert.Equal(new[] { "sceneLoader" }, Host.LoadedLevels);

        Host.Frame();

        GuiControl image = Host.Gui.Single(c => c.Kind == "Texture");
        // The 64x32 wait image is centred on the 1280x720 screen: x = 640 - 32 = 608, y = 360 - 16
        // = 344.
        Assert.Equal(new Rect(1280 / 2 - 32, 720 / 2 - 16, 64, 32), image.Rect);
        Assert.Equal(new[] { "sceneLoader", "menu3D" }, Host.LoadedLevels);
    }

    /// <summary>
    /// A missing stored version and an older one both count as a change and delete "playerName". An
    /// equal version keeps it.
    /// </summary>
    [Theory]
    [InlineData(null, true)]
    [InlineData("1.8", true)]
    [InlineData("1.9", false)]
    public void ClearNameDeletesTheSavedNameOnlyWhenTheVersionChanged(string storedVersion, bool deleted)
    {
        const string key = "ClearPlayerpreffsIfNewBundleVersion_lastBundleVersion";
        if (storedVersion != null) PlayerPrefs.SetString(key, storedVersion);
        PlayerPrefs.SetString("playerName", "Alex");
        // This unrelated key survives in every case, so only the name is deleted, not all of
        // PlayerPrefs.
        PlayerPrefs.SetInt("other", 1);
        ClearName script = Create<ClearName>();

        Host.Frame();

        Assert.Equal(deleted ? string.Empty : "Alex", PlayerPrefs.GetString("playerName", string.Empty));
        Assert.Equal(1, PlayerPrefs.GetInt("other"));
        // The current version is stored in every case, so the next start sees no change.
        Assert.Equal("1.9", PlayerPrefs.GetString(key, string.Empty));
        // The script destroys itself after its single check. Unity's overloaded == makes a
        // destroyed component compare equal to null.
        Assert.True(script == null);
    }

    /// <summary>
    /// Everything is deleted only when clear is set and the stored version differs. The stored
    /// version is updated to "1.9" either way.
    /// </summary>
    [Theory]
    [InlineData("1.8", true, true)]
    [InlineData("1.8", false, false)]
    [InlineData("1.9", true, false)]
    public void TheNewVersionCleanUpDeletesEverythingOnlyWhenSetToAndTheVersionChanged(string storedVersion, bool clear, bool deleted)
    {
        const string key = "ClearPlayerpreffsIfNewBundleVersion_lastBundleVersion";
        PlayerPrefs.SetString(key, storedVersion);
        PlayerPrefs.SetString("playerName", "Alex");
        DROPABLE_ClearPlayerpreffsIfNewBundleVersion script = Create<DROPABLE_ClearPlayerpreffsIfNewBundleVersion>(("clear", clear));

        Host.Frame();

        Assert.Equal(deleted ? string.Empty : "Alex", PlayerPrefs.GetString("playerName", string.Empty));
        Assert.Equal("1.9", PlayerPrefs.GetString(key, string.Empty));
        Assert.True(script == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheHiddenSquareDeletesAllSavedValues(bool show)
    {
        PlayerPrefs.SetString("playerName", "Alex");
        Create<HiddenPlayerPrefsClear>(("show", show));
        Host.Click(100, 50);
        Assert.Equal("Alex", PlayerPrefs.GetString("playerName", string.Empty));

        Host.Click(15, 50);

        Assert.Equal(string.Empty, PlayerPrefs.GetString("playerName", string.Empty));
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        Create<ExitGame>();
        // One frame with no input first shows that the script does not quit by itself.
        Host.Frame();
        Assert.False(Host.QuitCalled);
        Host.Tap(KeyCode.Escape);
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void EscapeLeavesThePhotonRoomAndLoadsTheScene()
    {
        // Connecting and joining a room first means the Disconnected state afterwards comes from
        // the Escape handler.
        PhotonNetwork.ConnectUsingSettings("1.9");
        PhotonNetwork.CreateRoom("w_v2_ings@1", true, true, 20);
        Create<LoadSceneOnEsc>(("sceneToLoad", "genreSeletion"));
        BuildSceneLoaderLevel();

        Host.Tap(KeyCode.Escape);

        Assert.Equal("Disconnected", PhotonNetwork.connectionStateDetailed.ToString());
        Assert.Equal(new[] { "sceneLoader", "genreSeletion" }, Host.LoadedLevels);
    }

    [Fact]
    public void AClickOnTheObjectLoadsItsScene()
    {
        OnClickLoadScene script = Create<OnClickLoadScene>(("sceneToLoad", "winds"));
        Host.Frame();
        // OnMouseDown is sent directly instead of simulating a real click.
        script.SendMessage("OnMouseDown", null);
        Host.Frame();
        // One frame after the click only "sceneLoader" has been loaded.
        Assert.Equal(new[] { "sceneLoader" }, Host.LoadedLevels);
    }

    [Fact]
    public void EscapeInAWingsLevelGoesBackToTheMapAndOpensTheNextLabyrinth()
    {
        // The static flag is cleared first, so its true value later comes from the Escape handler.
        ClickOnMapItem.ActivateLabyrintesNextOnRoad = false;
        BuildSceneLoaderLevel();
        Create<TALVAFEN_BackToMainManu>();

        Host.Tap(KeyCode.Escape);

        Assert.True(ClickOnMapItem.ActivateLabyrintesNextOnRoad);
        Assert.Equal(new[] { "sceneLoader", "menu3D" }, Host.LoadedLevels);
    }

    [Theory]
    [InlineData(SystemLanguage.English, "EN English", "Local text example")]
    [InlineData(SystemLanguage.Russian, "RU Russian", "Пример локального текста")]
    public void TheLocalisationExampleShowsTheSelectedLanguage(SystemLanguage language, string name, string text)
    {
        Application.systemLanguage = language;
        Create<LocalizatorExample>();
        Host.Frames(2);
        Assert.NotNull(Shown(name));
        Assert.NotNull(Shown(text));

        Host.Tap(KeyCode.Escape);

        // Escape in the example loads "selectLanguarge" directly, without going through
        // sceneLoader.
        Assert.Equal(new[] { "selectLanguarge" }, Host.LoadedLevels);
    }

    [Fact]
    public void PrintResolutionDrawsTheScreenSize()
    {
        Screen.width = 800; Screen.height = 480;
        Create<PrintResolution>();
        Host.Frames(2);
        // The only control drawn is one label showing the width and height on two lines.
        Assert.Equal("Screen.width:800\nScreen.height:480", Host.Gui.Single().Text);
    }
}
