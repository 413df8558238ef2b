/*
 * Exercises an endless walkway built from planes. Each plane has a child trigger whose
 * TrigerOpenNext spawns another plane from a prefab when the player steps on it, and some planes
 * also hold a story cube whose Story shows a chapter of text while the player is inside. The
 * chapter counter is the static Story.nextSroryIndex, shared by every cube. The helpers build a
 * plane with its trigger at local z 10 and an optional cube, and set private fields through Set.
 * The last tests cover the floor scripts' instance registration and the sky-path platforms, each
 * of which shows the next platform and hides itself.
 */
using System.Collections.Generic;
using System.Linq;
using timekiller_FLOOR_0_1;
using timekiller_SKY_PATH;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    public StoryTests()
    {
        // Both statics outlive a single test, so without this reset one test's chapter counter or
        // destroy flag would carry over into the next.
        Story.nextSroryIndex = -1;
        TrigerOpenNext.destroyStatic = false;
    }

    static GameObject Player()
    {
        // The tests show that cubes and triggers react only to a collider on an object tagged
        // "Player"; the "rock" and "crate" colliders are ignored.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        return player;
    }

    /// <summary>A plane with its trigger child, which spawns copies of the template given.</summary>
    static TrigerOpenNext Plane(string name, Transform parent, GameObject template)
    {
        GameObject plane = new GameObject(name);
        plane.transform.parent = parent;
        GameObject trigger = new GameObject("trigger");
        trigger.transform.parent = plane.transform;
        // The trigger sits 10 units ahead along the plane's local z. With the plane turned 90
        // degrees about y, that is world x 10, where the spawn test expects the next plane.
        trigger.transform.localPosition = new Vector3(0, 0, 10);
        TrigerOpenNext open = trigger.AddComponent<TrigerOpenNext>();
        Set(open, "prefab", template);
        return open;
    }

    /// <summary>The plane prefab: a plane whose trigger spawns copies of it.</summary>
    static GameObject Template()
    {
        // A prefab cannot point at itself before it exists. So the plane is first built with no
        // prefab, then registered, and then its trigger is pointed at the registered copy, giving
        // a plane that spawns copies of itself.
        TrigerOpenNext trigger = Plane("plane", null, null);
        GameObject plane = Host.Prefab(trigger.transform.parent.gameObject);
        Set(trigger, "prefab", plane);
        return plane;
    }

    static Story Cube(TrigerOpenNext trigger)
    {
        GameObject cube = new GameObject("story cube");
        // The cube stays inactive while planeCatitationCube is set, so Story's start-up code runs
        // only once the field holds the trigger.
        cube.SetActive(false);
        cube.transform.parent = trigger.transform.parent;
        Story story = cube.AddComponent<Story>();
        Set(story, "planeCatitationCube", trigger.gameObject);
        cube.SetActive(true);
        return story;
    }

    /// <summary>
    /// storyList is private, so it is read by reflection to learn which chapter texts the cube will
    /// show.
    /// </summary>
    static List<string> Chapters(Story story) { return (List<string>)typeof(Story).GetField("storyList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(story); }

    [Fact]
    public void EnteringAStoryCubeShowsTheNextChapterWhileInsideAndOnlyOncePerCube()
    {
        GameObject floor = new GameObject("floor");
        // Two cubes on separate planes share the one static counter.
        Story first = Cube(Plane("plane_prefab", floor.transform, Template()));
        Story second = Cube(Plane("plane_prefab", floor.transform, Template()));
        Collider player = Player().GetComponent<Collider>();
        Host.Frame();
        List<string> chapters = Chapters(first);

        // Entering the first cube moves the counter from -1 to 0 and shows chapter 0.
        first.SendMessage("OnTriggerEnter", player);
        Host.Frames(2);
        Assert.Equal(0, Story.nextSroryIndex);
        GuiControl text = Host.Find(chapters[0], "Label");
        // The text starts below the combined height of the small chat line and the banner strip.
        int top = MyChat_Settings.SmallChatLineHeightGet() + NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS;
        Assert.True(text.Rect.y >= top);
        Assert.Equal(ScreenPersantage_v1f1.ScreenPersentage.DefaultFontSizePX, text.FontSize);

        // Leaving hides the text. Entering the same cube again shows it without advancing, so each
        // cube advances the counter only once.
        first.SendMessage("OnTriggerExit", player);
        Host.Frame();
        Assert.Null(Host.Find(chapters[0], "Label"));
        first.SendMessage("OnTriggerEnter", player);
        Host.Frame();
        Assert.Equal(0, Story.nextSroryIndex);
        Assert.NotNull(Host.Find(chapters[0], "Label"));

        first.SendMessage("OnTriggerExit", player);
        // A non-player collider entering the second cube leaves the counter at 0.
        second.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<Collider>());
        Assert.Equal(0, Story.nextSroryIndex);
        second.SendMessage("OnTriggerEnter", player);
        Host.Frame();
        // Only the player entering a new cube advances the counter to chapter 1.
        Assert.Equal(1, Story.nextSroryIndex);
        Assert.NotNull(Host.Find(chapters[1], "Label"));
    }

    [Fact]
    public void WalkingThePathShowsTheChaptersInOrderAndACrateOnATriggerDoesNotEndIt()
    {
        GameObject floor = new GameObject("floor");
        TrigerOpenNext trigger = Plane("plane_prefab", floor.transform, null);
        // This plane spawns copies of itself, so every new plane brings its own trigger and story
        // cube.
        Set(trigger, "prefab", trigger.transform.parent.gameObject);
        Story cube = Cube(trigger);
        Collider player = Player().GetComponent<Collider>(), crate = new GameObject("crate").AddComponent<Collider>();
        Host.Frame();
        List<string> chapters = Chapters(cube);
        for (int chapter = 0; chapter < 4; chapter++)
        {
            cube.SendMessage("OnTriggerEnter", player);
            Host.Frame();
            Assert.Equal(chapter, Story.nextSroryIndex);
            Assert.NotNull(Host.Find(chapters[chapter], "Label"));
            cube.SendMessage("OnTriggerExit", player);
            // The crate steps on the trigger before the player, and this must not stop the
            // player's step from spawning the next plane.
            trigger.SendMessage("OnTriggerEnter", crate);
            trigger.SendMessage("OnTriggerEnter", player);
            // The newest plane is the floor's last child. Moving on to its trigger and cube checks
            // that chapters 0 to 3 appear one after another.
            Transform next = floor.transform.GetChild(floor.transform.childCount - 1);
            Assert.NotSame(trigger.transform.parent, next);
            trigger = next.Find("trigger").GetComponent<TrigerOpenNext>();
            cube = next.Find("story cube").GetComponent<Story>();
            Host.Frame();
        }
    }

    [Fact]
    public void TheBarScrollsALongChapterByAPageAndByDragToItsLastLine()
    {
        Story cube = Cube(Plane("plane_prefab", new GameObject("floor").transform, Template()));
        Host.Frame();
        List<string> chapters = Chapters(cube);
        // Finds the longest chapter and sets the counter one below it, so entering the cube shows
        // exactly that chapter.
        int longest = chapters.IndexOf(chapters.OrderByDescending(c => c.Length).First());
        Story.nextSroryIndex = longest - 1;
        cube.SendMessage("OnTriggerEnter", Player().GetComponent<Collider>());
        Host.Frames(2);
        GuiControl bar = Host.Find("", "Scrollbar"), text = Host.Find(chapters[longest], "Label");
        // The wrapped height of the text at the label's width is computed, to confirm the text
        // runs past the bottom of the bar.
        float textHeight = new GUIStyle { fontSize = text.FontSize, wordWrap = true }.CalcHeight(new GUIContent(chapters[longest]), text.Rect.width);
        float top = text.Rect.y;
        Assert.True(top + textHeight > bar.Rect.yMax);

        GuiControl thumb = Host.Find("", "ScrollbarThumb");
        // Dragging the thumb down to the bar's bottom scrolls to the end, where the whole text
        // fits above the bar's bottom edge.
        Host.MouseDown(thumb.Rect.x + 5, thumb.Rect.y + 5);
        Host.Frame();
        Host.MouseMove(thumb.Rect.x + 5, bar.Rect.yMax);
        Host.Frame();
        Host.MouseUp(thumb.Rect.x + 5, bar.Rect.yMax);
        Host.Frame();
        Assert.Equal(bar.Rect.yMax, Host.Find("", "ScrollbarThumb").Rect.yMax, 1);
        float end = Host.Find(chapters[longest], "Label").Rect.y;
        Assert.True(end + textHeight <= bar.Rect.yMax);

        // A click near the bar's top pages back by one bar height, without going past the starting
        // position. For example, top 100, end -300 and height 200 give min(100, -100) = -100.
        Host.Click(bar.Rect.x + 5, bar.Rect.y + 2);
        Assert.Equal(System.Math.Min(top, end + bar.Rect.height), Host.Find(chapters[longest], "Label").Rect.y, 1);
    }

    [Fact]
    public void ACubeThatStartsAfterTheLastChapterResetsTheStoryAndRemovesItsPlane()
    {
        GameObject floor = new GameObject("floor");
        TrigerOpenNext trigger = Plane("Plane", floor.transform, Template());
        // The counter is 0 while the cube is built and is then raised to the last chapter before
        // the cube's first frame. A cube that starts there resets the counter to -1 and destroys
        // itself along with its plane and trigger.
        Story.nextSroryIndex = 0;
        Story cube = Cube(trigger);
        Story.nextSroryIndex = Chapters(cube).Count - 1;
        Host.Frames(2);

        Assert.Equal(-1, Story.nextSroryIndex);
        Assert.True(cube == null);
        Assert.True(trigger == null);
        trigger = Plane("Plane", floor.transform, Template());
        // With the counter two below the end, this cube survives its start and shows the last
        // chapter when entered.
        Story.nextSroryIndex = Chapters(cube).Count - 2;
        cube = Cube(trigger);
        Host.Frames(2);
        Assert.False(cube == null);

        cube.SendMessage("OnTriggerEnter", Player().GetComponent<Collider>());
        Host.Frame();
        Assert.NotNull(Host.Find(Chapters(cube).Last(), "Label"));
        // A further cube starting after the last chapter has been shown resets the counter, and no
        // exception is logged.
        Cube(Plane("Plane", floor.transform, Template()));
        Host.Frames(2);
        Assert.Equal(-1, Story.nextSroryIndex);
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
    }

    [Theory]
    [InlineData(0, -30f)]
    [InlineData(1, 30f)]
    public void ThePlayerOnATriggerSpawnsTheNextPlaneTurnedByChapterAndTheOldOneGoesAfterFourSeconds(int chapter, float turn)
    {
        // Chapter 0 turns the next plane -30 degrees about y and chapter 1 turns it +30. From a
        // plane at 90 degrees that gives 60 or 120.
        Story.nextSroryIndex = chapter;
        GameObject floor = new GameObject("floor");
        TrigerOpenNext trigger = Plane("Plane", floor.transform, Template());
        trigger.transform.parent.eulerAngles = new Vector3(0, 90, 0);
        Host.Frame();
        trigger.SendMessage("OnTriggerEnter", Player().GetComponent<Collider>());

        GameObject next = floor.transform.Cast<Transform>().Single(t => t.name == "Plane" && t != trigger.transform.parent).gameObject;
        Assert.Equal(new Vector3(10, 0, 0), new Vector3(Mathf.Round(next.transform.position.x), 0, Mathf.Round(next.transform.position.z)));
        Assert.Equal(90f + turn, next.transform.eulerAngles.y, 3);
        // The old plane still exists after 195 frames and is gone 10 frames later, while the new
        // plane stays.
        Host.Frames(195);
        Assert.False(trigger == null);
        Host.Frames(10);
        Assert.True(trigger == null);
        Assert.False(next == null);
    }

    [Fact]
    public void TheStartingPlaneStaysAndRearmsAndTheOthersCanBeRemovedAtOnce()
    {
        GameObject floor = new GameObject("floor");
        GameObject template = Template();
        TrigerOpenNext start = Plane("plane_prefab", floor.transform, template);
        TrigerOpenNext other = Plane("Plane", floor.transform, template);
        Collider player = Player().GetComponent<Collider>();
        Host.Frame();
        start.SendMessage("OnTriggerEnter", player);
        start.SendMessage("OnTriggerEnter", player);
        // Two steps on the starting plane leave two "Plane" objects, the pre-made one and one
        // spawned copy, so the second immediate step spawns nothing.
        Assert.Equal(2, floor.transform.Cast<Transform>().Count(t => t.name == "Plane"));
        // After 210 frames the starting plane still exists, and it spawns again on the next step.
        Host.Frames(210);
        Assert.False(start == null);
        start.SendMessage("OnTriggerEnter", player);
        Assert.Equal(3, floor.transform.Cast<Transform>().Count(t => t.name == "Plane"));

        // DestroyImadietly removes that single plane on the next frame.
        other.DestroyImadietly = true;
        Host.Frame();
        Assert.True(other == null);

        // The static flag removes every other plane and leaves only the starting "plane_prefab".
        TrigerOpenNext.destroyStatic = true;
        Host.Frame();
        Assert.Equal(new[] { "plane_prefab" }, floor.transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void TheFloorScriptsRegisterTheirInstanceOnStart()
    {
        // Each script stores itself as its class's static Instance during start-up.
        DestroyPlaneAnFall fall = Create<DestroyPlaneAnFall>();
        InstPOsitionFirsFloor position = Create<InstPOsitionFirsFloor>();
        Host.Frame();
        Assert.Same(fall, DestroyPlaneAnFall.Instance);
        Assert.Same(position, InstPOsitionFirsFloor.Instance);
    }

    static TrigerOpenNext_sky_path SkyPlatform(string name, bool activeOnStart, GameObject next)
    {
        GameObject platform = new GameObject(name);
        GameObject trigger = new GameObject("trigger");
        trigger.transform.parent = platform.transform;
        // The trigger stays inactive while its fields are set, so its start-up already sees
        // activeOnStart and nextGoToActivate.
        trigger.SetActive(false);
        TrigerOpenNext_sky_path open = trigger.AddComponent<TrigerOpenNext_sky_path>();
        Set(open, "activeOnStart", activeOnStart);
        Set(open, "nextGoToActivate", next);
        trigger.SetActive(true);
        platform.AddComponent<DeactivateOnNoCollisionExit>();
        return open;
    }

    [Fact]
    public void TheSkyPathShowsTheNextPlatformOnEntryAndHidesOneThePlayerLeaves()
    {
        TrigerOpenNext_sky_path second = SkyPlatform("second", false, null);
        TrigerOpenNext_sky_path first = SkyPlatform("first", true, second.transform.parent.gameObject);
        Host.Frame();
        // activeOnStart decides whether a platform starts shown: the first one does, the second
        // does not.
        Assert.True(first.transform.parent.gameObject.active);
        Assert.False(second.transform.parent.gameObject.active);

        GameObject player = Player();
        // The player entering the first trigger shows the second platform.
        first.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(second.transform.parent.gameObject.active);

        // A collision exit by anything other than the player leaves the platform shown. The
        // player's exit hides it.
        first.transform.parent.SendMessage("OnCollisionExit", new Collision(new GameObject("rock").AddComponent<Collider>()));
        Assert.True(first.transform.parent.gameObject.active);
        first.transform.parent.SendMessage("OnCollisionExit", new Collision(player.GetComponent<Collider>()));
        Assert.False(first.transform.parent.gameObject.active);
    }
}
