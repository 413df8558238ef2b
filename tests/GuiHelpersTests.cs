/*
 * Tests for the shared GUI helpers: scrolling button text, millimetre and percentage sizing, the
 * Velvavel buttons and press effects, the ML button and save/restore helpers, a cover image, a
 * flashing effect, small value types and the Root event relay. Most tests draw through an
 * OnGuiProbe callback, advance frames with Host and inspect the recorded controls. PixelPerfect's
 * start-up steps are private statics run by reflection in a fixed order, and the test restores
 * them afterwards so later tests see the default state.
 */
using System.Collections.Generic;
using System.Linq;
using ButtonWithMoveText_v1f2;
using NS_MyGUI;
using NS_VelvavelGUI_1;
using UnityEngine;
using Xunit;

public class GuiHelpersTests : GameTest
{
    [Fact]
    public void ATooLongButtonTextScrollsALetterAtATimeWithADotThenStartsAgain()
    {
        ButtonWithMoveText button = null;
        bool pressed = false;
        Create<OnGuiProbe>().Gui = () =>
        {
            // Created once on the first GUI call and then kept, so its scroll position carries
            // over from frame to frame.
            if (button == null) button = new ButtonWithMoveText("ABCDEFGHIJ", 1);
            pressed |= button.Pressd(new Rect(100, 100, 50, 30));
        };
        List<string> shown = new List<string>();
        for (int i = 0; i < 400; i++)
        {
            Host.Frame();
            string text = Host.Gui.Single().Text;
            // Records each text only when it changes from the last one.
            if (shown.Count == 0 || shown.Last() != text) shown.Add(text);
        }
        // A 50-px button shows five letters and a dot, shifting one letter at a time. The last
        // window "FGHIJ" has no dot, and then the text starts again from "ABCDE.".
        Assert.Equal(new[] { "ABCDE.", "BCDEF.", "CDEFG.", "DEFGH.", "EFGHI.", "FGHIJ", "ABCDE.", "BCDEF." }, shown.Take(8));

        Assert.False(pressed);
        Host.Click(120, 110);
        Assert.True(pressed);

        ButtonWithMoveText narrow = null;
        // A 1-px-wide rect leaves no room for any letter, yet 200 frames log nothing.
        Create<OnGuiProbe>().Gui = () => (narrow ??= new ButtonWithMoveText("OK", 1)).Pressd(new Rect(0, 0, 1, 30));
        Host.Frames(200);
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void AShortButtonTextIsDrawnWhole()
    {
        ButtonWithMoveText button = null;
        Create<OnGuiProbe>().Gui = () => (button ??= new ButtonWithMoveText("OK", 1)).Pressd(new Rect(0, 0, 200, 30));
        Host.Frames(100);
        Assert.Equal("OK", Host.Gui.Single().Text);
    }

    [Fact]
    public void MillimetresBecomePixelsFromTheDpiPlusTheSavedScale()
    {
        // What the class does when the game starts: read the dpi, then the saved scale.
        System.Action start = () =>
        {
            // The order matters: the dpi is read first, then the saved scale, and proportions are
            // computed from both.
            foreach (string step in new[] { "InitDPI", "InitFromPlayerprefsScaleOfGUI", "RecalculateProportions" })
                typeof(PixelPerfect_v1f1.PixelPerfect).GetMethod(step, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        };
        try
        {
            Screen.dpi = 0;
            start();
            // With dpi 0, the dpi counts as failed. Pixels are then worked out at 105 px per
            // 25.400051 mm, so 10 mm is 41.34 px, giving 41, and RectMMtoPX turns 1 and 2 mm into
            // 4 and 8.
            Assert.True(PixelPerfect_v1f1.PixelPerfect.FailedToGetDpi);
            Assert.Equal(41, PixelPerfect_v1f1.PixelPerfect.MMtoPX(10));
            Assert.Equal(10f, PixelPerfect_v1f1.PixelPerfect.PXtoMM(105f / 25.400051f * 10f), 3);
            Assert.Equal(new Rect(4, 8, 41, 0), PixelPerfect_v1f1.PixelPerfect.RectMMtoPX(1, 2, 10, 0));

            // A scale of 20 raises 10 mm from 41 to 49 px and is stored in PlayerPrefs at once.
            PixelPerfect_v1f1.PixelPerfect.ScaleOfGUI = 20;
            Assert.Equal(49, PixelPerfect_v1f1.PixelPerfect.MMtoPX(10));
            Assert.Equal(20f, PlayerPrefs.GetFloat("PixelPerfect_v1f1_scaleOfGUI"));

            // The saved scale of 20 survives the restart, and with dpi 200, 10 mm gives 86 px.
            Screen.dpi = 200;
            start();
            Assert.Equal(20f, PixelPerfect_v1f1.PixelPerfect.ScaleOfGUI);
            Assert.Equal(200f, PixelPerfect_v1f1.PixelPerfect.CurentComputerDpi);
            Assert.Equal(86, PixelPerfect_v1f1.PixelPerfect.MMtoPX(10));

            Create<OnGuiProbe>().Gui = () =>
            {
                PixelPerfect_v1f1.PixelPerfect.SetFontSizeMM(10);
                GUI.Label(new Rect(0, 0, 10, 10), "a");
                GUI.Button(new Rect(0, 0, 10, 10), "b");
                PixelPerfect_v1f1.PixelPerfect.AdaptFontSize();
                GUI.TextField(new Rect(0, 0, 10, 10), "c");
            };
            Host.Frames(2);
            // SetFontSizeMM(10) gives the label and the button 86 px. AdaptFontSize puts the text
            // field back to the default millimetre size.
            Assert.Equal(new[] { 86, 86, PixelPerfect_v1f1.PixelPerfect.MMtoPX(GlobalGameVars.Get_fontSizeDefaultMM()) }, Host.Gui.Select(c => c.FontSize));
        }
        finally
        {
            // Restores dpi 0 and reruns the start steps with no saved scale, so later tests
            // measure as the other tests expect.
            PlayerPrefs.DeleteAll();
            Screen.dpi = 0;
            start();
        }
    }

    [Fact]
    public void PercentagesAreOfTheShorterScreenSideAndTheDefaultFontIsSixPercent()
    {
        // Percentages are of the shorter side, 720: 10 percent is 72 and 0.5 percent is 3.6. The
        // default font is 6 percent, 43.2, which is truncated to 43.
        Assert.Equal(72, ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(10));
        Assert.Equal(3.6f, ScreenPersantage_v1f1.ScreenPersentage.PersentToPX_f(0.5f), 4);
        Assert.Equal(43, ScreenPersantage_v1f1.ScreenPersentage.DefaultFontSizePX);
        Create<OnGuiProbe>().Gui = () =>
        {
            ScreenPersantage_v1f1.ScreenPersentage.SetFontSizePX(20);
            GUI.Box(new Rect(0, 0, 10, 10), "a");
            ScreenPersantage_v1f1.ScreenPersentage.AdaptFontSize();
            GUI.TextArea(new Rect(0, 0, 10, 10), "b");
        };
        Host.Frames(2);
        // The box keeps the 20 px set for it. AdaptFontSize returns the text area to the 43 px
        // default.
        Assert.Equal(new[] { 20, 43 }, Host.Gui.Select(c => c.FontSize));
    }

    [Fact]
    public void OffAndroidTheDensityIsOneAndTheBannerIsFiftyPixels()
    {
        Assert.Equal(1f, DisplayMetrics_v1.DisplayMetrics.density);
        Assert.Equal(50, NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS);
    }

    [Fact]
    public void EveryVelvavelButtonFormDrawsItsPictureAndTextAndReportsThePress()
    {
        Texture2D normal = new Texture2D(4, 4) { name = "mine" }, pressedPicture = new Texture2D(4, 4) { name = "mine pressed" };
        Rect r = new Rect(100, 100, 80, 40);
        List<InputSafeInsideOnGUI.EnTouchPhase> phases = new List<InputSafeInsideOnGUI.EnTouchPhase>();
        Create<OnGuiProbe>().Gui = () =>
        {
            VelvavelGUI gui = VelvavelGUI.GetInstance();
            phases.Add(gui.Button(r));
            gui.Button(r, "t1"); gui.Button(r, "t2", Color.red); gui.Button(r, "t3", 30); gui.Button(r, "t4", Color.red, 31);
            gui.Button(r, normal); gui.Button(r, normal, "t5"); gui.Button(r, normal, "t6", Color.red); gui.Button(r, normal, "t7", 32); gui.Button(r, normal, "t8", Color.red, 33);
            gui.Button(r, normal, pressedPicture); gui.Button(r, normal, pressedPicture, "t9"); gui.Button(r, normal, pressedPicture, "t10", Color.red);
            gui.Button(r, normal, pressedPicture, "t11", 34); gui.Button(r, normal, pressedPicture, "t12", Color.red, 35);
        };
        Host.Frames(2);
        // Each of the 15 forms draws one texture. The 5 forms without a picture of their own use
        // "button_normal", and the other 10 use "mine".
        Assert.Equal(15, Host.Gui.Count(c => c.Kind == "Texture"));
        Assert.Equal(5, Host.Gui.Count(c => c.Text == "button_normal"));
        Assert.Equal(10, Host.Gui.Count(c => c.Text == "mine"));
        // Only the overloads given a size draw labels at 30 to 35. The others, such as t1, use the
        // default millimetre size.
        Assert.Equal(new[] { 30, 31, 32, 33, 34, 35 }, Host.Gui.Where(c => c.Kind == "Label" && c.FontSize >= 30).Select(c => c.FontSize));
        int defaultSize = PixelPerfect_v1f1.PixelPerfect.MMtoPX(GlobalGameVars.Get_fontSizeDefaultMM());
        Assert.Equal(defaultSize, Host.Find("t1", "Label").FontSize);

        Host.MouseDown(120, 120);
        Host.Frame();
        // (120, 120) is inside the shared rect, so all 15 buttons are pressed in the same frame
        // and each adds a press effect. The effect is drawn 15 px wider on each side, 110 wide,
        // while two-picture buttons switch to "mine pressed".
        Assert.Equal(InputSafeInsideOnGUI.EnTouchPhase.PressdNow, phases.Last());
        Assert.Equal(15, PressEffect.PressEffectList.Count);
        Assert.Equal(new[] { "button_pressd_effect", "mine pressed" }, Host.Gui.Where(c => c.Rect.width == 80 + 15 * 2 || c.Rect.width == 80).Select(c => c.Text).Where(t => t.Contains("press")).Distinct().OrderBy(t => t));
        Host.Frame();
        Assert.Equal(InputSafeInsideOnGUI.EnTouchPhase.Holding, phases.Last());
        Host.MouseUp(120, 120);
        Host.Frame();
        // The phases go PressdNow, then Holding on the next frame, then ReleasedInside once the
        // mouse is released inside. Five more frames clear the effects.
        Assert.Equal(InputSafeInsideOnGUI.EnTouchPhase.ReleasedInside, phases.Last());
        Host.Frames(5);
        Assert.Empty(PressEffect.PressEffectList);
    }

    [Fact]
    public void ButtonShowStatesReportsDownHoldingAndWhereThePressEnded()
    {
        Rect r = new Rect(100, 100, 80, 40);
        List<VelvavelGUIStatic.EnButtonState> states = new List<VelvavelGUIStatic.EnButtonState>();
        GUISkin applied = null;
        Create<OnGuiProbe>().Gui = () =>
        {
            MySkin.Instance.Apply();
            applied = GUI.skin;
            states.Add(VelvavelGUIStatic.ButtonShowStates(r, "GO", TextAnchor.MiddleCenter, false));
        };
        Host.Frame();
        Assert.Equal("GO", Host.Find("GO", "Button").Text);
        Host.MouseDown(120, 120); Host.Frame(); Host.Frame();
        Host.MouseUp(120, 120); Host.Frame(); Host.Frame();
        Host.MouseDown(120, 120); Host.Frame();
        Host.MouseUp(500, 500); Host.Frame();
        Host.MouseDown(500, 500); Host.Frame();
        // Traced frame by frame: untouched NONE, press DOWN, hold HOLDING, release inside
        // UP_ON_DOWN_RECT, then NONE. Press DOWN, release at (500, 500) UP_OUT_OF_BUTTON, and a
        // press outside the rect NONE.
        Assert.Equal(new[] { VelvavelGUIStatic.EnButtonState.NONE, VelvavelGUIStatic.EnButtonState.DOWN, VelvavelGUIStatic.EnButtonState.HOLDING, VelvavelGUIStatic.EnButtonState.UP_ON_DOWN_RECT, VelvavelGUIStatic.EnButtonState.NONE, VelvavelGUIStatic.EnButtonState.DOWN, VelvavelGUIStatic.EnButtonState.UP_OUT_OF_BUTTON, VelvavelGUIStatic.EnButtonState.NONE }, states);
        Assert.Same(MySkinSkin(), applied);
    }

    /// <summary>
    /// Applies MySkin, then puts the previous skin back. Same() shows that Apply sets the same skin
    /// object every time.
    /// </summary>
    static GUISkin MySkinSkin() { GUISkin before = GUI.skin; MySkin.Instance.Apply(); GUISkin skin = GUI.skin; GUI.skin = before; return skin; }

    [Fact]
    public void TheImageButtonSitsAtItsPositionPlusTheOffsetAndFiresOncePerPress()
    {
        // The position is (10, 10) + (5, 0) = (15, 10). Draw adds the (100, 50) offset, so the
        // rect is (115, 60, 40, 20).
        MLButtonImagePublic button = new MLButtonImagePublic { imgNormal = new Texture2D(40, 20), imgHover = new Texture2D(40, 20), position = new Vector2I(10, 10) + new Vector2I(5, 0) };
        List<bool> presses = new List<bool>(), scrolled = new List<bool>();
        Create<OnGuiProbe>().Gui = () =>
        {
            button.Draw(new Vector2(100, 50));
            presses.Add(button.Pressd());
            scrolled.Add(button.PressdInUnityScroll(new Vector2(0, 30)));
        };
        Host.Frame();
        Assert.Equal(new Rect(115, 60, 40, 20), Host.Gui.Single().Rect);

        Host.MouseMove(130, 70); Host.Frame();
        Assert.True(button.MouseOver);
        Host.MouseDown(130, 70); Host.Frames(3);
        Host.MouseUp(130, 70); Host.Frame();
        Assert.Equal(1, presses.Count(p => p));
        // (130, 40) is 30 px above the drawn rect, so only the check given the (0, 30) scroll
        // offset fires. Each press counts once, although the mouse is held for three frames.
        Host.MouseDown(130, 40); Host.Frames(3);
        Host.MouseUp(130, 40); Host.Frame();
        Assert.Equal(1, presses.Count(p => p));
        Assert.Equal(1, scrolled.Count(p => p));

        // x 115 is the rect's left edge, and it counts as outside for both the hover and
        // MouseInRect.
        Host.MouseMove(115, 70); Host.Frame();
        Assert.False(button.MouseOver);
        Assert.False(MLMyGUI.MouseInRect(new Rect(115, 60, 40, 20)));
    }

    [Fact]
    public void TheSaveAndRestorePairsPutBackWhatWasThereAndTheCentringRectsCentre()
    {
        Create<OnGuiProbe>().Gui = () =>
        {
            GUI.color = Color.red;
            MLMyGUI.SetAndRememberGuiColor(Color.black);
            Assert.Equal(0f, GUI.color.r);
            MLMyGUI.ResetToSavedValuesLGuiColor();
            Assert.Equal(1f, GUI.color.r);
            MLMyGUI.SetAndRememberTransparensy(0.5f);
            // Transparency sets white with the given alpha rather than tinting the current colour.
            // Its reset brings back the red that was there before.
            Assert.Equal(new Color(1, 1, 1, 0.5f), GUI.color);
            MLMyGUI.ResetToSavedValuesTransparency();
            Assert.Equal(Color.red, GUI.color);

            GUI.skin.label.fontSize = 12;
            MLMyGUI.SetAndRememberLableTextSize(30);
            Assert.Equal(30, GUI.skin.label.fontSize);
            MLMyGUI.ResetToSavedValuesLableTextSize();
            Font font = new Font();
            MLMyGUI.SetAndRememberFont(font);
            Assert.Same(font, GUI.skin.font);
            MLMyGUI.ResetToSavedValuesFont();
            Assert.Null(GUI.skin.font);
            MLMyGUI.LableColored(new Rect(0, 0, 10, 10), "x", Color.black, 40);
            // LableColored draws at 40 but puts the label size back to 12.
            Assert.Equal(12, GUI.skin.label.fontSize);

            Vector2 size = MLMyGUI.CalcTextSizeInLabe("abcd");
            Assert.Equal(new Rect(50 - size.x / 2, 25 - size.y / 2, size.x, size.y), MLMyGUI.CalckTextCentralPosRelativToRect("abcd", new Rect(0, 0, 100, 50)));
            Assert.Equal(new Rect(7, 25 - size.y / 2, size.x, size.y), MLMyGUI.CalckTextCentralPosRelativToRectY("abcd", new Rect(0, 0, 100, 50), 7));
            // A texture 11 high is centred in a 50-high rect: 25 - 5.5 = 19.5, which comes out as
            // 20.
            Assert.Equal(new Rect(3, 20, 8, 11), MLMyGUI.CalckTextureCentralPosRelativToRectY(new Texture2D(8, 11), new Rect(0, 0, 100, 50), 3));
        };
        Host.Frame();
        Assert.Equal(40, Host.Find("x", "Label").FontSize);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Theory]
    [InlineData(1000, 500, 1200, 600)]
    [InlineData(400, 1000, 800, 2000)]
    public void ACoverImageKeepsItsAspectAndFillsTheScreen(int width, int height, int drawnWidth, int drawnHeight)
    {
        // The image is scaled by the larger of the width and height ratios. For 1000x500 the
        // factor is max(0.8, 1.2), giving 1200x600. For 400x1000 it is max(2, 0.6), giving
        // 800x2000.
        Screen.width = 800; Screen.height = 600;
        TextureBSS cover = new TextureBSS { image = new Texture2D(width, height) };
        cover.Init();
        Create<OnGuiProbe>().Gui = cover.GUIDraw;
        Host.Frame();
        Assert.Equal(new Rect(0, 0, drawnWidth, drawnHeight), Host.Gui.Single().Rect);
    }

    [Fact]
    public void TheActivatingEffectAlternatesItsTexturesUntilItHasSwappedEnough()
    {
        SceneActivatingEffect effect = Create<SceneActivatingEffect>();
        Texture2D one = new Texture2D(1, 1) { name = "one" }, two = new Texture2D(1, 1) { name = "two" };
        List<string> drawn = new List<string>();
        List<bool> active = new List<bool>();
        effect.StartTextureFlashing(new Rect(0, 0, 10, 10), one, two, 4, 0.1f);
        Create<OnGuiProbe>().Gui = () => { active.Add(effect.Draw(new Rect(0, 0, 10, 10))); drawn.Add(Host.Gui.Last().Text); };
        Host.Frames(40);
        // The effect alternates the two textures, starting with "two".
        Assert.Equal(new[] { "two", "one", "two", "one", "two" }, drawn.Where((d, i) => i == 0 || drawn[i - 1] != d).Take(5));
        Assert.False(effect.IsActiv());
        // Four swaps of 0.1 s end the effect after about 24 frames. Starting it again makes it
        // active at once.
        Assert.InRange(active.IndexOf(false), 4 * 6 - 2, 4 * 6 + 2);

        effect.StartTextureFlashing(new Rect(0, 0, 10, 10), one, two, 4, 0.1f);
        Assert.True(effect.IsActiv());
    }

    [Fact]
    public void SmallValueTypesAndChecksDoTheirSums()
    {
        Vector2I sum = new Vector2I(1, 2) + new Vector2I(3, 4);
        Assert.Equal((4, 6), (sum.x, sum.y));
        // The vector's parts are cut toward zero, 2 and -1, so (10, 10) becomes (12, 9). Adding a
        // Rect moves only x and y, and a null RectI becomes a zero rect.
        Assert.Equal(new Rect(12, 9, 5, 6), (Rect)(new RectI(10, 10, 5, 6) + new Vector2(2.7f, -1.5f)));
        Assert.Equal(new Rect(11, 12, 5, 6), (Rect)(new RectI(10, 10, 5, 6) + new Rect(1, 2, 100, 100)));
        Assert.Equal(new Rect(0, 0, 0, 0), (Rect)(RectI)null);
        // Two decimals are compared: 1.234 and 1.2349 both give 1.23, but 1.2449 gives 1.24.
        Assert.True(mlSystem.FloatsTheSame(1.234f, 1.2349f, 2));
        Assert.False(mlSystem.FloatsTheSame(1.234f, 1.2449f, 2));
        // The touch's movement is scaled by 0.02 over its 0.04 s deltaTime: 10 becomes 5 and 4
        // becomes 2. A zero deltaTime gives 0.
        Assert.Equal(5f, IndependentSlide.X_SpeedDependent(new Touch { deltaPosition = new Vector2(10, 4), deltaTime = 0.04f }), 4);
        Assert.Equal(2f, IndependentSlide.Y_SpeedDependent(new Touch { deltaPosition = new Vector2(10, 4), deltaTime = 0.04f }), 4);
        Assert.Equal(0f, IndependentSlide.X_SpeedDependent(new Touch { deltaPosition = new Vector2(10, 4) }));
        Assert.True(CheckPlatform.IsAndroid);
    }

    [Fact]
    public void RootPassesItsStartUpdateAndGuiToItsSubscribers()
    {
        Root root = Create<Root>();
        List<string> calls = new List<string>();
        Root.Instance.EventRootStart += () => calls.Add("start");
        root.EventRootUpdate += () => calls.Add("update");
        root.EventRootOnGUI += () => calls.Add("gui");
        Host.Frames(2);
        // Start is raised once, then update before gui in every frame.
        Assert.Equal(new[] { "start", "update", "gui", "update", "gui" }, calls);
        Assert.Same(root, Root.Instance);
        Assert.Same(root.gameObject, root.GetObj);
    }

    [Fact]
    public void TheAdsTestScreenShowsTheAdStateAndItsButtonShowsOnlyALoadedAd()
    {
        Create<Test>();
        Host.Frames(2);
        // The box shows "True/False" before any ad is loaded.
        Assert.Equal("True/False", Host.Gui.Single(c => c.Kind == "Box").Text);
        GoogleMobileAds.Api.InterstitialAd first = NS_AdMobVelvavel.AdMobInterstitional.Instance.Interstitial;
        Host.Press(Host.Find("SIL", "Button"));
        // Pressing SIL while nothing is loaded shows nothing.
        Assert.False(first.Shown);

        first.MarkLoadedForTest();
        Host.Frame();
        Assert.Equal("False/True", Host.Gui.Single(c => c.Kind == "Box").Text);
        Host.Press(Host.Find("SIL", "Button"));
        // Once the ad is marked loaded, SIL shows it and the box returns to "True/False".
        Assert.True(first.Shown);
        Assert.Equal("True/False", Host.Gui.Single(c => c.Kind == "Box").Text);
    }

    [Fact]
    public void TheJoystickSitsCentredOneAndAHalfHeightsAboveTheBottom()
    {
        GameObject go = new GameObject("joystick");
        // The texture is set while the object is inactive, and only then is the object activated.
        go.SetActive(false);
        go.AddComponent<ad_joustick_rl>().joustick_tx = new Texture2D(60, 40);
        go.SetActive(true);
        Host.Frames(2);
        // The joystick is centred horizontally at 640 - 30. Its centre is 1.5 heights (60) above
        // the bottom, so its top is 720 - 60 - 20 = 640.
        Assert.Equal(new Rect(640 - 30, 720 - 20 - 40 - 20, 60, 40), Host.Gui.Single().Rect);
    }
}
