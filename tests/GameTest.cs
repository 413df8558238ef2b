// Test helpers: every test starts from an empty engine, and a local HTTP server plays the game's web
// hosts (the tests point HttpClient's proxy at it, as http_proxy does for the game).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        // The games list is kept in statics for the life of the app; each test is a new start.
        System.Type list = typeof(NS_ListOfMyGoogleGames_6.ListOfMyGoogleGames_LoadFromWWW);
        System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
        ((System.Collections.IList)list.GetField("applicationsList", statics).GetValue(null)).Clear();
        list.GetField("isApplicationsListLoaded", statics).SetValue(null, false);
        list.GetField("onlyOneAppAdvertationIndex", statics).SetValue(null, -1);
        NS_VelvavelGUI_1.PressEffect.PressEffectList.Clear();
        typeof(NS_AdMobVelvavel.AdMobInterstitional).GetField("instance", statics).SetValue(null, null);
        NS_AdMobVelvavel.AdMobInterstitional.FailedToLoad = false;
    }

    /// <summary>The first bytes of a PNG file of that size (all that the game reads of a picture).</summary>
    protected static string Png(int width, int height)
    {
        return "\u0089PNG\r\n\u001a\n\0\0\0\rIHDR" + new string(new[] { (char)0, (char)0, (char)(width >> 8), (char)(width & 255), (char)0, (char)0, (char)(height >> 8), (char)(height & 255) }) + "\b\u0006\0\0\0";
    }

    public virtual void Dispose() { HttpClient.DefaultProxy = new WebProxy(); }

    /// <summary>A GameObject with the script, its private serialized fields set before Awake, as a scene does.</summary>
    protected static T Create<T>(params (string field, object value)[] fields) where T : MonoBehaviour
    {
        return (T)Host.Place(typeof(T), script => { foreach ((string field, object value) in fields) Set(script, field, value); });
    }

    protected static void Set(object target, string field, object value)
    {
        System.Reflection.FieldInfo f = Host.SerializedField(target.GetType(), field) ?? throw new ArgumentException("no field " + field);
        f.SetValue(target, value);
    }

    /// <summary>Builds the "sceneLoader" level as the game holds it: one SceneLoader with its wait image.</summary>
    protected static void BuildSceneLoaderLevel()
    {
        Host.SceneBuilder = level =>
        {
            if (level == "sceneLoader") Create<SceneLoader>(("waitImage", new Texture2D(64, 32)));
        };
    }

    protected static GuiControl Shown(string text) { return Host.Find(text); }
}

public static class HttpClientProxy
{
    /// <summary>Requests go to a port of this machine where nothing listens, as when the game's server is down.</summary>
    public static void PointAtClosedPort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
    }
}

/// <summary>Stands for a scene's script that calls a screen's GUI method from its own OnGUI.</summary>
public class OnGuiProbe : MonoBehaviour
{
    public Action Gui;
    void OnGUI() { Gui?.Invoke(); }
}

/// <summary>An HTTP server on 127.0.0.1 that answers the game's requests, used as its proxy.</summary>
public sealed class LocalServer : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly Func<string, string, string, (int status, string body, int delayMs)> answer;
    public readonly List<string> Received = new List<string>();

    /// <summary>answer(method, url, body) gives the status, the body and a delay before answering.</summary>
    public LocalServer(Func<string, string, string, (int, string, int)> answer)
    {
        this.answer = answer;
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Task.Run(Accept);
    }

    public static LocalServer Answering(string body) { return new LocalServer((m, u, b) => (200, body, 0)); }

    async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); } catch { return; }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            string head = string.Empty;
            int b;
            while (!head.EndsWith("\r\n\r\n") && (b = stream.ReadByte()) >= 0) head += (char)b;
            string[] lines = head.Split("\r\n");
            string[] request = lines[0].Split(' ');
            int length = 0;
            foreach (string l in lines)
                if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(l.Substring(15).Trim());
            byte[] body = new byte[length];
            for (int read = 0; read < length;) read += stream.Read(body, read, length - read);
            string bodyText = Encoding.UTF8.GetString(body);
            lock (Received) Received.Add(request[0] + " " + request[1] + (length > 0 ? " " + bodyText : string.Empty));
            (int status, string text, int delay) = answer(request[0], request[1], bodyText);
            if (delay > 0) Thread.Sleep(delay);
            byte[] bytes = text.Length > 0 && text[0] == '\u0089' ? Encoding.Latin1.GetBytes(text) : Encoding.UTF8.GetBytes(text);
            byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
            try { stream.Write(header); stream.Write(bytes); } catch (System.IO.IOException) { }
        }
    }

    public void Dispose() { listener.Stop(); }
}
