/*
 * Tests for the chat, the preset chat, the word filter, mail and web reports and the web
 * statistics. Each test creates components, advances simulated frames with Host, and presses GUI
 * controls found by their text and kind. It then checks the labels drawn, the requests that
 * reached a LocalServer and the lines in Host.Log. OpenChat and PostOffice give every chat test
 * the same starting point: a player named "Zed", an open chat and a server that accepts every
 * post.
 */
using System.Collections.Generic;
using System.Linq;
using PhotonForAndroid;
using UnityEngine;
using Xunit;

public class ChatTests : GameTest
{
    /// <summary>
    /// Every request, whatever its method, URL or body, gets status 200 with body "ok", so mail
    /// posts always succeed.
    /// </summary>
    static LocalServer PostOffice() { return new LocalServer((m, u, b) => (200, "ok", 0)); }

    /// <summary>
    /// The name set here is the "Zed: " prefix in the expected lines. The two frames let the probe
    /// draw the chat, so that the "CH" button exists to be pressed.
    /// </summary>
    static void OpenChat(System.Action onGuiMy)
    {
        GlobalLevelVars.Name = "Zed";
        Create<OnGuiProbe>().Gui = onGuiMy;
        Host.Frames(2);
        Host.Press(Host.Find("CH", "Button"));
    }

    /// <summary>
    /// Labels come in drawing order. In the expected lists, a "***" label separates entries.
    /// </summary>
    static List<string> History() { return Host.Gui.Where(c => c.Kind == "Label").Select(c => c.Text).ToList(); }

    [Fact]
    public void ChatSendsTheFilteredTypedLineToTheHistoryTheMailAndThePlayers()
    {
        using (LocalServer server = PostOffice())
        {
            Create<OnGuiProbe>().Gui = () => { };
            Host.Frame();
            // The otherPlayers tag matters: the next test shows that without such an object, SEND
            // queues nothing in StringToSend.
            new GameObject("remote") { tag = "otherPlayers" };
            OpenChat(() => MyChat.Instance.OnGUIMy());
            Assert.Equal(new[] { "***", "This is chat" }, History());

            GuiControl field = Host.Find("", "TextArea");
            // The text area's top is 15 percent of the shorter side above the bottom. With 10
            // percent being 72 px, this is 720 - 108 = 612.
            Assert.Equal(720 - ScreenPersantage_v1f1.ScreenPersentage.PersentToPX(15), field.Rect.y);
            Host.Click(field.Rect.x + 5, field.Rect.y + 5);
            Host.Type("Hi, stupid ghost!");
            Host.Frames(5);
            string typed = Host.Find("", "TextArea").Text;
            // The filter lowercases the line and drops the comma and "!", and it removes "stupid"
            // but keeps "ghost". The line therefore starts "hi ".
            Assert.StartsWith("hi ", typed);
            Assert.DoesNotContain("stupid", typed);
            Assert.Contains("ghost", typed);

            Host.Press(Host.Find("SEND", "Button"));

            // The sent line goes in front of the welcome text, so the history is newest first.
            Assert.Equal(new[] { "***", "Zed: " + typed, "***", "This is chat" }, History());
            Assert.Equal("", Host.Find("", "TextArea").Text);
            Assert.Equal("Zed: " + typed, MyChat.Instance.StringToSend);
            Assert.True(Host.RunUntil(() => server.Received.Count == 1));
            // The form is url-encoded with spaces as '+'. The subject ends in "main", the default
            // loaded level name. The message is the typed line plus " ||Zed / A1.9".
            Assert.Equal("POST http://mail.example/Unity/send_email.php subject=Labyrinth+3D%3A+main&message=" + System.Uri.EscapeDataString(typed + " ||Zed / A1.9").Replace("%20", "+") + "&email=user2%40mail.example", server.Received[0]);

            // SEND with the field now empty does not add a line. Instead, the small one-line box
            // shows the last line, placed under the 50 px banner and spanning the full 1280 px
            // width.
            Host.Press(Host.Find("SEND", "Button"));
            Assert.Equal("Zed: " + typed, Host.Find("Zed", "Box").Text);
            Assert.Equal(new Rect(0, NS_AdMobVelvavel.AdsSizeHelper.Banner_HEIGHT_PIXELS, 1280, MyChat_Settings.SmallChatLineHeightGet()), Host.Find("Zed", "Box").Rect);
        }
    }

    [Fact]
    public void WithoutOtherPlayersNothingIsQueuedAndLongLinesWrapNewestFirstWithin5000Entries()
    {
        using (PostOffice())
        {
            OpenChat(() => MyChat.Instance.OnGUIMy());
            // (10, 700) lies inside the text area, whose top is at y 612.
            Host.Click(10, 700);
            Host.Type("abc");
            Host.Frame();
            Host.Press(Host.Find("SEND", "Button"));
            Assert.Equal(string.Empty, MyChat.Instance.StringToSend);

            MyChat.Instance.AddReplick(new string('w', 250));
            Host.Frame();
            // Skip the first "***" and keep the pieces of the newest entry up to the next
            // separator. Together they must hold all 250 letters.
            List<string> lines = History().Skip(1).TakeWhile(l => l != "***").ToList();
            Assert.True(lines.Count > 1);
            Assert.Equal(250, lines.Sum(l => l.Length));
            // Each piece, without its first character, measures no wider than 85 percent of 720
            // px.
            Assert.All(lines, l => Assert.True(GUI.skin.label.CalcSize(new GUIContent(l.Substring(1))).x <= 720 * 0.85f));
            MyChat.Instance.AddReplick("first");
            MyChat.Instance.AddReplick("second");
            Host.Frame();
            Assert.Equal(new[] { "***", "second", "***", "first" }, History().Take(4));

            for (int i = 0; i < 5001; i++) MyChat.Instance.AddReplick("line " + i);
            List<string> raw = (List<string>)typeof(MyChat).GetField("chatList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MyChat.Instance);
            Assert.Equal(5000, raw.Count);
            Assert.Equal("line 5000", raw[0]);
            Assert.Equal("line 1", raw[4999]);
        }
    }

    [Fact]
    public void PresetChatSendsThePickedPhraseAndItsIndexAndClosesOnTheUnpickedRow()
    {
        using (LocalServer server = PostOffice())
        {
            new GameObject("remote") { tag = "otherPlayers" };
            List<string> events = new List<string>();
            MyChatReplacement chat = MyChatReplacement.Instance;
            chat.Event_ChatHistoryOpened += () => events.Add("opened");
            chat.Event_ChatHistoryClosed += () => events.Add("closed");
            OpenChat(() => chat.OnGUIMy());
            // Opening the chat raises the opened event once, and nothing is closed yet.
            Assert.Equal(new[] { "opened" }, events);

            // Opens the phrase list and picks "Follow me!". The selector button then shows the
            // picked phrase.
            Host.Press(Host.Find("-- Select --", "Button"));
            Host.Press(Host.Gui.First(c => c.Kind == "Button" && c.Text == "Follow me!"));
            Assert.NotNull(Host.Find("Follow me!", "Button"));
            Host.Press(Host.Find("SEND", "Button"));

            Assert.Equal("Zed: Follow me!", History()[1]);
            // Other players are sent the sender's name and the phrase's index (4), not its text.
            // The next test shows the index being turned back into a phrase.
            Assert.Equal("Zed@4", chat.StringToSend);
            Assert.True(Host.RunUntil(() => server.Received.Count == 1));
            Assert.Contains("message=Follow+me%21+%7C%7CZed", server.Received[0]);

            // After sending, the selector is back to "-- Select --". SEND with no phrase picked
            // closes the history, raises the closed event and brings back the CH button.
            Assert.NotNull(Host.Find("-- Select --", "Button"));
            Host.Press(Host.Find("SEND", "Button"));
            Assert.Equal(new[] { "opened", "closed" }, events);
            Assert.NotNull(Host.Find("CH", "Button"));
        }
    }

    [Fact]
    public void APhraseFromAnotherPlayerIsShownInThisPlayersLanguage()
    {
        Application.systemLanguage = SystemLanguage.Russian;
        Create<OnGuiProbe>().Gui = () => MyChatReplacement.Instance.OnGUIMy();
        Host.Frames(2);
        // Index 4 from "Ann" is looked up in the Russian phrase list because the system language
        // is Russian.
        MyChatReplacement.Instance.AddReplickByIndex("Ann", 4);
        Host.Frame();
        Assert.Equal("Ann: За мной!", Host.Find("Ann", "Box").Text);
        // Both lists must have equal length, or an index sent from one language would miss in the
        // other.
        Assert.Equal(EN_MyChatReplacement_Frazes.GetFrazesArray().Length, RU_MyChatReplacement_Frazes.GetFrazesArray().Length);
    }

    [Fact]
    public void TheWordFilterRemovesListedWordsAndPutsTheOtherWordsAndSpacesBack()
    {
        // Each listed word is removed, but the spaces around it stay: "my stupid cat" becomes "my
        // cat". Letters are lowercased and punctuation is dropped, so "stu pid" and "c0ck!" each
        // leave a single space.
        foreach ((string typed, string shown) in new[] {
            ("my stupid cat sleeps", "my   cat sleeps"), ("Ugly weather today", "  weather today"), (" hello there", " hello there"),
            ("a  b ", "a  b "), ("you are STUPID", "you are  "), ("stu pid", " "), ("c0ck!", " "), ("Привет, мир", "привет мир") })
            Assert.Equal(shown, NS_MatFilter.MatFilter.ReplaceMatWordsTo_romashka(typed));
    }

    [Fact]
    public void MailAndWebReportsPostTheirFieldsAndOnlyLogAFailure()
    {
        // Any URL containing "bad" gets status 500, and every other URL gets 200.
        using (LocalServer server = new LocalServer((m, u, b) => (u.Contains("bad") ? 500 : 200, "", 0)))
        {
            SendEmail.Instance.Send("Subj", "Text", "a@mail.example");
            SendToWeb.Instance.SendChatStringToMail("report", "http://web.example/ok.php");
            SendToWeb.Instance.SendChatStringToMail("report", "http://web.example/bad.php");
            // Waits for the failure's log line and all three posts. On timeout, the log and the
            // received requests become the assertion message.
            Assert.True(Host.RunUntil(() => Host.Log.Count > 0 && server.Received.Count == 3), string.Join("\n", Host.Log) + "\n" + string.Join("\n", server.Received));
            Host.Frames(2);

            Assert.Contains("POST http://mail.example/Unity/send_email.php subject=Subj&message=Text&email=a%40mail.example", server.Received);
            Assert.Contains("POST http://web.example/ok.php text=report", server.Received);
            // The two successful posts log nothing. The 500 gives exactly one error line.
            Assert.Equal(new[] { "Error: Telrolix SendToWeb error=500 X" }, Host.Log);
        }
    }

    [Fact]
    public void StatisticsPostGameInOnceThenTheActionsWithTheSecondsPlayedOnPauseAndQuit()
    {
        // Both fields are static and outlive a test, so they are reset here. Otherwise, a GameIn
        // already sent by an earlier test would keep this one from being posted.
        typeof(WebStatistics).GetField("gameInSent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        typeof(WebStatistics).GetField("userActionsInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, string.Empty);
        using (LocalServer server = PostOffice())
        {
            // Two instances are created, yet GameIn is posted only once.
            Create<WebStatistics>();
            Create<WebStatistics>();
            // 160 frames of 0.02 s is 3.2 s, reported at pause as "WaiteMode: 3" together with the
            // recorded actions. 50 more frames make 4.2 s, reported at quit as "GameQuit: 4".
            Host.Frames(160);
            WebStatistics.AddUserAction("map");
            WebStatistics.AddButtonPressdAction("PLAY");
            Host.Broadcast("OnApplicationPause", true);
            Host.Frames(50);
            Host.Broadcast("OnApplicationQuit");
            Assert.True(Host.RunUntil(() => server.Received.Count == 5));

            string url = "POST http://stats.example/google_play/application_statistics/labyrinth_save_to_mysql.php info_string=";
            Assert.Single(server.Received, url + "GameIn");
            Assert.Contains(url + "WaiteMode%3A+3.....map.....Button+PLAY+pressd", server.Received);
            Assert.Contains(url + "GameQuit%3A+4.....", server.Received);
        }
    }
}
