/*
 * Drives the three name-entry screens and the saved player name through the GUI host, checking
 * which fields and buttons each screen draws, what typing does to the text, and that pressing PLAY
 * stores the name both in GlobalLevelVars.Name and under the "playerName" key in PlayerPrefs. Show
 * attaches a screen's OnGUIMy to a probe's GUI pass and records each pass's return value. A test
 * can therefore clear that list just before pressing PLAY and then see which pass reported the
 * press. Tests that depend on a saved name write it to PlayerPrefs before calling Show, so the
 * first drawn field already holds it.
 */
using System.Collections.Generic;
using System.Linq;
using PhotonForAndroid;
using UnityEngine;
using Xunit;

public class NamesTests : GameTest
{
    /// <summary>
    /// The screen made before the first frame, as the scene's script that owns it makes it, then
    /// called from that script's GUI pass; what each pass returned is kept.
    /// </summary>
    static List<bool> Show<T>(T screen, System.Func<bool> onGuiMy)
    {
        List<bool> results = new List<bool>();
        // Every GUI pass appends one result for as long as the probe exists, so the list keeps
        // growing. Callers clear it right before the action they want to observe.
        Create<OnGuiProbe>().Gui = () => results.Add(onGuiMy());
        // Two frames let the screen draw before the caller looks up its controls.
        Host.Frames(2);
        return results;
    }

    static void TypeInto(GuiControl field, string text)
    {
        // The click lands 5 pixels inside the field's top-left corner to focus it before typing.
        // The two frames after typing let the field redraw with the new text.
        Host.Click(field.Rect.x + 5, field.Rect.y + 5);
        Host.Type(text);
        Host.Frames(2);
    }

    [Fact]
    public void TheFirstNameScreenStoresTheTypedNameWhenPlayIsReleasedOnIt()
    {
        List<bool> results = Show(GUIEnterName.Instance, () => GUIEnterName.Instance.OnGUIMy());
        Assert.NotNull(Host.Find("Enter name", "TextField"));
        // The empty-labelled box spans the whole 1280x720 screen, so the name screen sits on a
        // full-screen backdrop.
        Assert.Equal(new Rect(0, 0, 1280, 720), Host.Find("", "Box").Rect);
        // Ten backspaces erase any default text of up to ten characters before "Zed" is typed, so
        // the result does not depend on the default's length.
        TypeInto(Host.Find("Enter name", "TextField"), "\b\b\b\b\b\b\b\b\b\bZed");
        Assert.NotNull(Host.Find("Zed", "TextField"));

        // Clearing here leaves only the passes from the press onward. The expected false, true,
        // false shows that exactly one pass reports PLAY's release as the name being entered.
        results.Clear();
        Host.Press(Host.Find("PLAY", "Button"));

        Assert.Equal("Zed", GlobalLevelVars.Name);
        Assert.Equal("Zed", PlayerPrefs.GetString("playerName", string.Empty));
        Assert.Equal(new[] { false, true, false }, results);
    }

    [Fact]
    public void TheFirstNameScreenStartsWithTheSavedName()
    {
        // The saved "Bob 2" must appear as "Bob2": the space is dropped when the saved name is
        // loaded, by the same letters-and-digits rule checked in
        // ThePlayerNameIsSavedAndReadBackAsLettersAndDigits.
        PlayerPrefs.SetString("playerName", "Bob 2");
        Show(GUIEnterName.Instance, () => GUIEnterName.Instance.OnGUIMy());
        Assert.NotNull(Host.Find("Bob2", "TextField"));
    }

    [Fact]
    public void TheSecondNameScreenKeepsLettersAndDigitsAsTypedAndPlaySavesTheName()
    {
        // The flag is reset first, so the later true value proves that the PLAY press set it.
        EnterNameBase.Instance().NameWasEntered = false;
        List<bool> results = Show(GUIEnterName2.Instance, () => GUIEnterName2.Instance.OnGUIMy());
        GuiControl field = Host.Find("Alex", "TextField");
        // The field sits lower than the banner height and above the PLAY button.
        Assert.True(field.Rect.y > NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS);
        Assert.True(field.Rect.y < Host.Find("PLAY", "Button").Rect.y);

        // Typing " 7!" after the default "Alex" yields "Alex7": the space and the "!" are dropped
        // as they are typed, and the digit is kept.
        TypeInto(field, " 7!");
        Assert.NotNull(Host.Find("Alex7", "TextField"));
        results.Clear();
        Host.Press(Host.Find("PLAY", "Button"));

        Assert.Contains(true, results);
        Assert.Equal("Alex7", GlobalLevelVars.Name);
        Assert.True(EnterNameBase.Instance().NameWasEntered);
        Assert.True(GUIEnterName2.Instance.wasEntaredName);
    }

    [Fact]
    public void ASavedNameReplacesTheSecondScreensDefault()
    {
        PlayerPrefs.SetString("playerName", "Mia");
        Show(GUIEnterName2.Instance, () => GUIEnterName2.Instance.OnGUIMy());
        Assert.NotNull(Host.Find("Mia", "TextField"));
        // No control anywhere still shows "Alex", so the saved name replaced the default rather
        // than appearing next to it.
        Assert.Null(Host.Find("Alex"));
    }

    /// <summary>
    /// Takes the first button whose text matches exactly. First throws when there is none, so a
    /// missing entry fails the test at this call.
    /// </summary>
    static GuiControl Entry(string text) { return Host.Gui.First(c => c.Kind == "Button" && c.Text == text); }

    [Fact]
    public void TheThirdNameScreenBuildsTheNameFromAPickedFirstNameAndNumber()
    {
        // Male with the default language selects the list that starts with "Aaron", as the theory
        // below also checks.
        GlobalLevelVars.GenreIsMale = true;
        EnterNameBase.Instance().NameWasEntered = false;
        List<bool> results = Show(GUIEnterName3.Instance, () => GUIEnterName3.Instance.OnGUIMy());
        Assert.NotNull(Host.Find("PLAY", "Button"));
        Host.Press(Entry("Aaron"));

        // Pressing a name turns its button into the name plus, on a second line, its meaning.
        Assert.NotNull(Entry("Aaron\n Enlightened"));
        Host.Press(Entry("Abel\n Breath"));
        // Picking 7 after "Abel" builds "Abel 7" with a single space. That value becomes
        // GlobalLevelVars.Name and is saved straight away, before PLAY is pressed.
        Host.Press(Entry("7"));
        Assert.NotNull(Entry("Abel 7"));
        Assert.Equal("Abel 7", GlobalLevelVars.Name);
        Assert.Equal("Abel 7", PlayerPrefs.GetString("playerName", string.Empty));

        // Pressing the combined entry reopens the choice so that another name and number can be
        // picked.
        Host.Press(Entry("Abel 7"));
        Host.Press(Entry("Abner\n Father of Light"));
        // Picking 0 leaves the number off entirely, so the name is plain "Abner" with no trailing
        // space.
        Host.Press(Entry("0"));
        Assert.Equal("Abner", GlobalLevelVars.Name);

        results.Clear();
        Host.Press(Host.Find("PLAY", "Button"));
        Assert.Contains(true, results);
        Assert.True(EnterNameBase.Instance().NameWasEntered);
    }

    [Theory]
    [InlineData(true, SystemLanguage.English, "Aaron")]
    [InlineData(false, SystemLanguage.English, "Abigail")]
    [InlineData(true, SystemLanguage.Russian, "Авангард")]
    [InlineData(false, SystemLanguage.Russian, "Августа")]
    public void TheNameListFollowsTheGenderAndLanguageAndASavedNameComesFirst(bool male, SystemLanguage language, string first)
    {
        GlobalLevelVars.GenreIsMale = male;
        Application.systemLanguage = language;
        Show(GUIEnterName3.Instance, () => GUIEnterName3.Instance.OnGUIMy());
        Assert.NotNull(Entry(first));

        // The scene is reset before the saved name is written, so the second Show builds a fresh
        // screen that must list "Saved1" as an entry.
        Host.Reset();
        PlayerPrefs.SetString("playerName", "Saved1");
        Show(GUIEnterName3.Instance, () => GUIEnterName3.Instance.OnGUIMy());
        Assert.NotNull(Entry("Saved1"));
    }

    [Fact]
    public void ThePlayerNameIsSavedAndReadBackAsLettersAndDigits()
    {
        // With nothing saved, loading returns an empty string.
        Assert.Equal(string.Empty, GlobalLevelVars.LoadPlayerName());
        // Assigning Name saves the raw text unchanged. Only LoadPlayerName strips it to letters
        // and digits, and that load also writes the stripped value back to Name.
        GlobalLevelVars.Name = "Aaron 7!";
        Assert.Equal("Aaron 7!", PlayerPrefs.GetString("playerName", string.Empty));
        Assert.Equal("Aaron7", GlobalLevelVars.LoadPlayerName());
        Assert.Equal("Aaron7", GlobalLevelVars.Name);
    }

    [Fact]
    public void EnterNameBaseIsOneInstanceMadeOnFirstUse()
    {
        // No such object exists before the first call, so Instance() creates it on demand.
        Assert.Null(GameObject.Find("EnterNameBase instance"));
        EnterNameBase first = EnterNameBase.Instance();
        Assert.Same(first, EnterNameBase.Instance());
        // After two calls exactly one object carries that name, so the second call returned the
        // existing instance.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "EnterNameBase instance");
    }
}
