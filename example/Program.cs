// The example host: creates a GameObject for each script class named, runs frames in real time with the
// input given, and prints the GUI the player saw and what left the game.
//   dotnet run --project example -- <script class>... [--frames N] [--click F:x,y] [--key F:KeyCode]
//     [--type F:text] [--screen WxH] [--platform Android] [--language Russian]
//     [--set Class.field=value] [--scene level=Class1,Class2]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Script classes are looked up only in the assembly that holds SceneLoader, so a class named
    /// on the command line must be compiled with the game.
    /// </summary>
    static readonly Assembly Game = typeof(SceneLoader).Assembly;
    /// <summary>
    /// Raw --set values of the form Class.field=value. Create applies every matching one to each
    /// object it places, including objects that a scene load builds later.
    /// </summary>
    static readonly List<string> Fields = new List<string>();
    /// <summary>
    /// Maps a level name to the script classes placed when that level loads. It is filled from
    /// --scene level=Class1,Class2.
    /// </summary>
    static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>();

    static int Main(string[] args)
    {
        Host.Reset();
        Host.Paced = true;
        int frames = 100;
        List<string> scripts = new List<string>();
        Dictionary<int, List<Action>> input = new Dictionary<int, List<Action>>();
        // Queues an action for a frame. Several actions in one frame run in the order their
        // options were given.
        void At(int frame, Action a) { if (!input.ContainsKey(frame)) input[frame] = new List<Action>(); input[frame].Add(a); }

        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i];
            // A bare argument is a script class. Every option takes exactly one value, which i
            // then skips past.
            if (!a.StartsWith("--")) { scripts.Add(a); continue; }
            if (i + 1 >= args.Length) return Usage("missing value of " + a);
            string v = args[++i];
            // Splits at the first colon only, so --type 5:a:b types "a:b" in frame 5.
            string[] fv = v.Split(':', 2);
            switch (a)
            {
                case "--frames": frames = int.Parse(v); break;
                // --screen 800x600 sets width 800 and height 600. A malformed number throws from
                // int.Parse instead of printing the usage.
                case "--screen": Screen.width = int.Parse(v.Split('x')[0]); Screen.height = int.Parse(v.Split('x')[1]); break;
                case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(v); break;
                case "--language": Application.systemLanguage = Enum.Parse<SystemLanguage>(v); break;
                case "--set": Fields.Add(v); break;
                case "--scene": Scenes[v.Split('=')[0]] = v.Split('=')[1].Split(','); break;
                case "--click":
                    // --click 10:120,40 presses at (120, 40) in frame 10 and releases in frame 11,
                    // the press then release a button needs before it fires.
                    float x = float.Parse(fv[1].Split(',')[0]), y = float.Parse(fv[1].Split(',')[1]);
                    At(int.Parse(fv[0]), () => Host.MouseDown(x, y));
                    At(int.Parse(fv[0]) + 1, () => Host.MouseUp(x, y));
                    break;
                case "--key":
                    KeyCode k = Enum.Parse<KeyCode>(fv[1]);
                    At(int.Parse(fv[0]), () => Host.KeyDown(k));
                    At(int.Parse(fv[0]) + 1, () => Host.KeyUp(k));
                    break;
                case "--type": At(int.Parse(fv[0]), () => Host.Type(fv[1])); break;
                default: return Usage("unknown option " + a);
            }
        }
        if (scripts.Count == 0) return Usage("name at least one script class");

        // Set only after all options are read, so the scene map is complete. A class in a scene
        // that does not exist is skipped without a message, because Create's null result is not
        // checked here.
        Host.SceneBuilder = level => { if (Scenes.TryGetValue(level, out string[] names)) foreach (string n in names) Create(n); };
        // Objects are created in command-line order. The first unknown class ends the run with
        // exit code 2 before any frame runs.
        foreach (string s in scripts) if (Create(s) == null) return Usage("no script class " + s);

        List<GuiControl> screen = new List<GuiControl>();
        int screenFrame = 0;
        string screenLevel = Application.loadedLevelName;
        for (int f = 0; f < frames; f++)
        {
            if (input.TryGetValue(f, out List<Action> actions)) actions.ForEach(x => x());
            // Read before Host.Frame, so the level reported is the one current when the frame
            // began.
            string level = Application.loadedLevelName;
            Host.Frame();
            // Copied because Host.Gui is cleared at the start of every GUI pass. A frame that drew
            // nothing leaves the last drawn screen in place.
            if (Host.Gui.Count > 0) { screen = Host.Gui.ToList(); screenFrame = f; screenLevel = level; }
        }

        Console.WriteLine(screen.Count == 0 ? "No GUI was drawn." : "GUI drawn in frame " + screenFrame + " (level " + screenLevel + "), the last frame that drew any:");
        screen.ForEach(c => Console.WriteLine("  " + c));
        Print("Levels loaded", Host.LoadedLevels);
        Print("URLs opened", Host.OpenedUrls);
        Print("HTTP requests", Host.Requests);
        Print("Log", Host.Log);
        Console.WriteLine("Quit: " + (Host.QuitCalled ? "yes" : "no"));
        return 0;
    }

    static void Print(string title, List<string> lines)
    {
        Console.WriteLine(title + ":" + (lines.Count == 0 ? " none" : string.Empty));
        lines.ForEach(l => Console.WriteLine("  " + l));
    }

    static int Usage(string problem)
    {
        Console.Error.WriteLine(problem);
        Console.Error.WriteLine("usage: dotnet run --project example -- <script class>... [--frames N] [--click F:x,y] [--key F:KeyCode] [--type F:text] [--screen WxH] [--platform Android] [--language Russian] [--set Class.field=value] [--scene level=Class1,Class2]");
        return 2;
    }

    /// <summary>A GameObject with the script, its fields set from --set Class.field=value.</summary>
    static Component Create(string className)
    {
        // Matches the full or the short name, and only MonoBehaviour subclasses. If two namespaces
        // share a short name, the first type found wins.
        Type type = Game.GetTypes().FirstOrDefault(t => (t.FullName == className || t.Name == className) && typeof(MonoBehaviour).IsAssignableFrom(t));
        if (type == null) return null;
        return Host.Place(type, c =>
        {
            // Matched on the short name only, so --set Ns.Menu.title=x does not reach class
            // Ns.Menu.
            foreach (string set in Fields.Where(s => s.StartsWith(type.Name + ".")))
            {
                // The name ends at the first '=' and the value is everything after it, so
                // Menu.title=a=b sets title to "a=b".
                string name = set.Substring(type.Name.Length + 1).Split('=')[0], value = set.Substring(set.IndexOf('=') + 1);
                FieldInfo field = Host.SerializedField(type, name);
                if (field == null) { Console.Error.WriteLine("no field " + set); continue; }
                // A UnityEngine.Object field gets Resources.Load of the value as a path. Any other
                // field is converted with Convert.ChangeType: "3" becomes 3 for an int field, and
                // text that does not parse throws.
                field.SetValue(c, typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) ? Resources.Load(value) : Convert.ChangeType(value, field.FieldType));
            }
        });
    }
}
