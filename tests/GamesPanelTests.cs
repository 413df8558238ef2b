/*
 * Tests for the list of other games that is fetched from the web and the two panels that show it.
 * GamesServer answers the list URL with a '%'-separated list of '@'-separated records and serves
 * small PNG pictures. LoadList blocks until every picture has replaced the loading image. The
 * tests follow the list into the main button, the slider, the level button and the automatic
 * sliding, reading private panel state by reflection where no getter exists.
 */
using System.Linq;
using NS_ListOfMyGoogleGames_6;
using UnityEngine;
using Xunit;

public class GamesPanelTests : GameTest
{
    const string ListUrl = "http://games-list.example/google_play/list_of_games/framework_4/info.php";
    /// <summary>
    /// The record that points to com.ELNOZA.LabyrinthCastle is left out of the loaded list, as the
    /// first test's expected names show.
    /// </summary>
    const string TwoGames = "Wings@http://img.example/w.png@com.ELNOZA.Wings%\nMaze@http://img.example/m.png@com.ELNOZA.LabyrinthCastle%Castle@http://img.example/c.png@com.ELNOZA.Castle";

    /// <summary>
    /// The list URL gets the given list and status. w.png gets a 40x20 picture and every other
    /// picture is 30x30, so the tests can tell pictures apart by width.
    /// </summary>
    static LocalServer GamesServer(string list, int listStatus = 200)
    {
        return new LocalServer((method, url, body) =>
            url == ListUrl ? (listStatus, list, 300)
            : url.EndsWith("w.png") ? (200, Png(40, 20), 100)
            : (200, Png(30, 30), 0));
    }

    static ListOfMyGoogleGames_LoadFromWWW.ApplicationMy[] Games() { return ListOfMyGoogleGames_LoadFromWWW.Instance().ApplicationsList(); }

    /// <summary>Waits until the list and every picture have arrived.</summary>
    static void LoadList()
    {
        // The list must be loaded and one GET sent per game. No game may still have a
        // 64-pixel-wide texture, the width the test treats as the loading image.
        Assert.True(Host.RunUntil(() => Games().Length > 0 && Host.Requests.Count(r => r.StartsWith("GET")) == Games().Length && Games().All(g => g.screenTexture.width != 64)));
    }

    [Fact]
    public void TheGamesListComesFromTheWebWithoutTheGameItselfAndEachPictureReplacesTheLoadingImage()
    {
        // "broken@record" has too few fields and produces one logged error. "Site+" points to a
        // web page rather than a package, and its '+' makes it the pinned entry, index 0.
        using (LocalServer server = GamesServer("Site+@http://img.example/s.png@http://site.example/%broken@record%" + TwoGames))
        {
            ListOfMyGoogleGames_LoadFromWWW.Instance().LoadInfoFromWWW();
            Assert.True(Host.RunUntil(() => Games().Length == 3));
            Assert.All(Games(), g => Assert.Equal("LoadingImage", g.screenTexture.name));
            LoadList();

            Assert.Equal("POST " + ListUrl + " WWWlocalizationPrefix=EN", server.Received[0]);
            Assert.Equal(new[] { "Site", "Wings", "Castle" }, Games().Select(g => g.name));
            Assert.Equal(new[] { "http://site.example/", "market://details?id=com.ELNOZA.Wings", "market://details?id=com.ELNOZA.Castle" }, Games().Select(g => g.marketURL));
            Assert.Equal(0, ListOfMyGoogleGames_LoadFromWWW.Instance().GetOnlyOneAppAdvertationIndex());
            Assert.Equal(new[] { 30, 40, 30 }, Games().Select(g => g.screenTexture.width));
            Assert.Single(Host.Log, l => l.StartsWith("Error"));
        }
    }

    [Fact]
    public void ARussianSystemAsksForTheRussianListAndAFailedRequestLoadsNothing()
    {
        Application.systemLanguage = SystemLanguage.Russian;
        using (LocalServer server = GamesServer(TwoGames, 500))
        {
            ListOfMyGoogleGames_LoadFromWWW.Instance().LoadInfoFromWWW();
            Assert.True(Host.RunUntil(() => Host.Log.Count > 0));
            // A Russian system posts the RU prefix. A 500 answer leaves the list empty and not
            // marked as loaded.
            Assert.Equal("POST " + ListUrl + " WWWlocalizationPrefix=RU", server.Received.Single());
            Assert.Empty(Games());
            Assert.False(ListOfMyGoogleGames_LoadFromWWW.Instance().IsApplicationsListLoaded());
        }
    }

    /// <summary>
    /// Finds the main button as the texture drawn at the main panel rect's top-left corner.
    /// </summary>
    static GuiControl MainButton()
    {
        Rect r = ListOfMyGoogleGames_Overwrite_2.GetRect_MainPanel();
        return Host.Gui.First(c => c.Rect.x == r.x && c.Rect.y == r.y && c.Kind == "Texture");
    }

    [Fact]
    public void TheGamesPanelOpensFromItsMainButtonAndItsSliderOpensTheChosenGame()
    {
        using (GamesServer(TwoGames))
        {
            Create<Dropable_ShowMyGamesAdd>();
            Host.Frames(2);
            Assert.Equal("button_normal", MainButton().Text);
            // The button is square, centred horizontally and touching the bottom: x = 640 - size /
            // 2, y = 720 - size.
            Assert.Equal(new Rect(1280 / 2 - ListOfMyGoogleGames_Overwrite_2.GetButtonsSize() / 2, 720 - ListOfMyGoogleGames_Overwrite_2.GetButtonsSize(), ListOfMyGoogleGames_Overwrite_2.GetButtonsSize(), ListOfMyGoogleGames_Overwrite_2.GetButtonsSize()), MainButton().Rect);
            LoadList();
            Host.Frame();
            // Once the list has loaded, the button shows the first game's picture, the 40-wide
            // Wings image.
            Assert.Equal(40, MainButton().Image.width);

            Host.Press(MainButton());
            Assert.True(ListOfMyGoogleGames_Manager_2.GetInstance().IsButtonsPanelOpened());
            Assert.NotEmpty(NS_VelvavelGUI_1.PressEffect.PressEffectList);
            Host.Frames(10);
            // The press effect is short-lived: its list is empty again after 10 frames.
            Assert.Empty(NS_VelvavelGUI_1.PressEffect.PressEffectList);
            Assert.NotNull(Host.Find("previous_level", "Texture"));

            // Pressing the Wings picture in the open panel switches to the ads panel for that
            // game.
            Host.Press(Host.Gui.Last(c => c.Image != null && c.Image.width == 40));
            Assert.Equal(ListOfMyGoogleGames_GUI2.EN_curentState.PANEL_ADS_OPENED, ListOfMyGoogleGames_Manager_2.GetInstance().GetEnCurentState());
            Assert.NotNull(Host.Find("Wings", "Label"));
            // With two games, ">" wraps from Castle back to Wings, and "<" returns to Castle,
            // whose 30-wide picture opens its market link.
            Host.Press(Host.Find(">", "Label"));
            Assert.NotNull(Host.Find("Castle", "Label"));
            Host.Press(Host.Find(">", "Label"));
            Assert.NotNull(Host.Find("Wings", "Label"));
            Host.Press(Host.Find("<", "Label"));
            Host.Press(Host.Gui.Last(c => c.Image != null && c.Image.width == 30));
            Assert.Equal(new[] { "market://details?id=com.ELNOZA.Castle" }, Host.OpenedUrls);

            Host.Press(Host.Find("RedCross", "Texture"));
            Assert.False(ListOfMyGoogleGames_Manager_2.GetInstance().IsButtonsPanelOpened());
            // After the red cross closes the panel, Escape quits the application.
            Host.Tap(KeyCode.Escape);
            Assert.True(Host.QuitCalled);
        }
    }

    [Theory]
    [InlineData("menu3D", "selectLanguarge")]
    [InlineData("wings", "menu3D")]
    public void ThePanelsLevelButtonLeavesTheMapForTheLanguageChoiceAndAnyOtherLevelForTheMap(string level, string next)
    {
        // The level button goes through "sceneLoader". It leads from menu3D to the language choice
        // and from any other level to menu3D.
        Application.LoadLevel(level);
        Host.Frame();
        BuildSceneLoaderLevel();
        Create<Dropable_ShowMyGamesAdd>();
        Host.Frames(2);
        Host.Press(MainButton());
        Host.Frame();
        Host.Press(Host.Find("previous_level", "Texture"));
        Host.Frame();
        Assert.Equal(new[] { level, "sceneLoader", next }, Host.LoadedLevels);
    }

    [Fact]
    public void TheMainButtonShowsFreshTextFirstThenTheGameAndSlidesEveryFiveSecondsUnlessOneIsPinned()
    {
        using (GamesServer(TwoGames))
        {
            Create<Dropable_ShowMyGamesAdd>();
            LoadList();
            // Two Q taps show "+2" on the button. It has gone after 210 frames (4.2 s), and the
            // game picture shows again.
            Host.Tap(KeyCode.Q);
            Host.Tap(KeyCode.Q);
            Assert.NotNull(Host.Find("+2", "Label"));
            Host.Frames(210);
            Assert.Null(Host.Find("+2"));
            Assert.NotNull(MainButton().Image);

            int Current() { return System.Array.IndexOf(Games(), ListOfMyGoogleGames_Manager_2.GetInstance().GetCurentApplicationFromArray()); }
            int before = Current();
            // 251 frames (5.02 s) pass one five-second step. The current game moves to the next
            // one and wraps at 2.
            Host.Frames(251);
            Assert.Equal((before + 1) % 2, Current());
        }
        // Clears the host and runs the base cleanup, so the second part starts as a fresh test.
        Host.Reset();
        new GamesPanelTests().Dispose();
        using (GamesServer("Wings@http://img.example/w.png@com.ELNOZA.Wings%Castle+@http://img.example/c.png@com.ELNOZA.Castle"))
        {
            Create<Dropable_ShowMyGamesAdd>();
            LoadList();
            // "Castle+" is pinned, so the current game stays Castle through four five-second
            // steps.
            for (int i = 0; i < 4; i++) { Host.Frames(251); Assert.Equal("Castle", ListOfMyGoogleGames_Manager_2.GetInstance().GetCurentApplicationFromArray().name); }
        }
    }

    [Fact]
    public void TheFirstPanelShowsTheCantLoadColourUntilTheListArrivesThenItsSliderOpensAGame()
    {
        using (GamesServer(TwoGames))
        {
            Create<OnGuiProbe>().Gui = () => ListOfMyGoogleGames_Manager.GetInstance().OnGUIMy();
            Host.Frames(2);
            Rect strip = ListOfMyGoogleGames_Overwrite.GetRect_MainPanel();
            // Until the list arrives, the first panel draws only the gray cant-load texture.
            Assert.Same(ListOfMyGoogleGamesTextures.TextureCantLoadFromHosting_FromColor, Host.Gui.Single().Image);
            LoadList();
            Host.Frame();
            GuiControl main = Host.Gui.Single();
            Assert.Equal(" 'Wings'", main.Text);
            Assert.Equal(strip, main.Rect);

            Host.Press(main);
            // Pressing the strip opens the slider of all games. ">" moves to Castle, and pressing
            // Castle opens its link and returns to the main panel.
            Assert.Equal(ListOfMyGoogleGames_GUI.EN_curentState.PANEL_ALL_GAMES_SLIDE, GetState());
            Host.Press(Host.Find(">", "Button"));
            Assert.Equal(" 'Castle'", Host.Gui.Single(c => c.Image != null && c.Kind == "Button").Text);
            Host.Press(Host.Gui.Single(c => c.Image != null && c.Kind == "Button"));
            Assert.Equal(new[] { "market://details?id=com.ELNOZA.Castle" }, Host.OpenedUrls);
            Assert.Equal(ListOfMyGoogleGames_GUI.EN_curentState.PANEL_MAIN, GetState());

            // Pressing the strip again while holding the mouse at the screen centre leaves the
            // state at PANEL_MAIN.
            Host.Press(Host.Gui.Single());
            Host.MouseDown(640, 360);
            Host.Frame();
            Assert.Equal(ListOfMyGoogleGames_GUI.EN_curentState.PANEL_MAIN, GetState());
            Host.MouseUp(640, 360);

            int before = System.Array.IndexOf(Games(), ListOfMyGoogleGames_Manager.GetInstance().GetCurentApplicationFromArray());
            // 501 frames (10.02 s) are enough for the first panel to slide to another game.
            Host.Frames(501);
            Assert.NotEqual(before, System.Array.IndexOf(Games(), ListOfMyGoogleGames_Manager.GetInstance().GetCurentApplicationFromArray()));
        }
    }

    static ListOfMyGoogleGames_GUI.EN_curentState GetState()
    {
        // The state lives in the manager's private GUI object, so it is read by reflection.
        ListOfMyGoogleGames_GUI gui = (ListOfMyGoogleGames_GUI)typeof(ListOfMyGoogleGames_Manager).GetField("listOfMyGoogleGames_GUI", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ListOfMyGoogleGames_Manager.GetInstance());
        return gui.GetEN_curentState();
    }

    [Fact]
    public void TheStylesAndTexturesAreBuiltFromTheColoursAndSizesGiven()
    {
        Assert.Equal(ListOfMyGoogleGames_Overwrite_2.ColorButtons.b, ListOfMyGoogleGamesTextures.TextureButtons_FromColor.GetPixel(0, 0).b);
        // The button colour's blue channel is 204/255, and the button texture is filled with that
        // colour.
        Assert.Equal(204f / 255f, ListOfMyGoogleGames_Overwrite_2.ColorButtons.b, 4);
        Assert.Equal(Color.gray.r, ListOfMyGoogleGamesTextures.TextureCantLoadFromHosting_FromColor.GetPixel(0, 0).r);
        Assert.Equal("RedCross", ListOfMyGoogleGamesTextures.Texture_FromResources_RedCross.name);
        Assert.Equal(ListOfMyGoogleGames_Overwrite.GetFontSize(), ListOfMyGoogleGames_Styles.buttonStyle.fontSize);
        Assert.Same(ListOfMyGoogleGamesTextures.TextureButtons_FromColor, ListOfMyGoogleGames_Styles.buttonStyle.normal.background);
    }
}
