// The start: does the native app's and the engine's part. It builds the shell scene, hands the player data
// over the iOS way (OnCallFromSwift) or, with --android, through the launch intent, runs frames on the
// simulated clock and carries out typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Player
{
    public bool Running = true;

    /// <summary>Starts the app with a player data file, as the native app does.</summary>
    public Player(string dataFile, bool android)
    {
        string json = File.ReadAllText(dataFile);
        Engine.Reset();
        GameScenes.RegisterAll();
        Device.Platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxEditor;
        NativeApp.Android = android;
        NativeApp.UserData = json;
        NativeApp.Closed += () => { Engine.Print("player: the native app takes over (closeUnity)"); Running = false; };
        GameServer.Game = (string)JObject.Parse(json)["game_type_name"];
        Scenes.Load(GameScenes.Shell);
        Engine.Frame();
        if (!android) CallbackTarget.Instance.OnCallFromSwift(json);
        Engine.Run(1f);
    }

    public static void Main(string[] args)
    {
        if (args.Length == 0) { Console.Error.WriteLine("usage: Player <player data file> [--android]"); Environment.Exit(2); }
        var player = new Player(args[0], args.Contains("--android"));
        string line;
        while (player.Running && (line = Console.ReadLine()) != null) player.Command(line);
    }

    /// <summary>Carries out one typed command; every command but wait and show runs one frame after it.</summary>
    public void Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string verb = line.Split(' ')[0], rest = line.Substring(verb.Length).Trim();
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (verb)
            {
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); return;
                case "server": GameServer.Send(rest); break;
                case "call": Call(words); break;
                case "type": Type(words[0], rest.Substring(words[0].Length).Trim()); break;
                case "mouse": Mouse(words); break;
                case "key": Device.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[0], true)); Engine.Frame(); Device.Release((KeyCode)Enum.Parse(typeof(KeyCode), words[0], true)); break;
                case "pause": Runtime.Broadcast("OnApplicationPause", true); break;
                case "resume": Runtime.Broadcast("OnApplicationPause", false); break;
                case "offline": Network.Online = false; break;
                case "online": Network.Online = true; break;
                case "drop": Network.Drop(); break;
                case "show": Show(rest); return;
                case "quit": Running = false; return;
                default: Engine.Print("player: unknown command " + verb); return;
            }
        }
        catch (Exception e) { Engine.Report(e); }
        Engine.Frame();
    }

    /// <summary>call Type[#object] Method [args]: a button or field event on the live component.</summary>
    void Call(string[] words)
    {
        string typeName = words[0].Split('#')[0], objectName = words[0].Contains('#') ? words[0].Substring(words[0].IndexOf('#') + 1) : null;
        var target = Runtime.Objects.Where(g => g.activeInHierarchy && (objectName == null || g.name == objectName))
            .SelectMany(g => g.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
        if (target == null) { Engine.Print("player: no active " + words[0]); return; }
        var args = words.Skip(2).ToArray();
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == args.Length);
        if (method == null) { Engine.Print("player: " + typeName + " has no " + words[1] + " with " + args.Length + " arguments"); return; }
        var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        var result = method.Invoke(target, values);
        if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
    }

    static object Convert(string text, System.Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (typeof(Object).IsAssignableFrom(type)) return Runtime.Objects.FirstOrDefault(g => g.name == text) is GameObject go ? (type == typeof(GameObject) ? (object)go : go.GetComponent(type)) : null;
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    void Type(string objectName, string text)
    {
        var go = Runtime.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == objectName);
        var field = go?.GetComponent<InputField>();
        if (field == null) { Engine.Print("player: no input field on " + objectName); return; }
        field.text = text;
        // Typing takes frames: the end of the edit comes a frame after the last change.
        Engine.Frame();
        field.onEndEdit.Invoke(text);
    }

    void Mouse(string[] words)
    {
        Device.MousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
        if (words[0] == "down") Device.Press(KeyCode.Mouse0);
        else if (words[0] == "up") Device.Release(KeyCode.Mouse0);
    }

    /// <summary>What an object shows: the text of a Text, TMP text or InputField on it.</summary>
    public static string TextOf(GameObject go)
    {
        foreach (var c in go.GetComponents<Component>())
        {
            var p = c.GetType().GetProperty("text", typeof(string));
            if (p != null && !(c is Transform)) return (string)p.GetValue(c);
        }
        return null;
    }

    /// <summary>Visible: active, and no object on the way up is scaled to nothing (the games hide panels so).</summary>
    public static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (var t = go.transform; t != null; t = t.parent)
            if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
        return true;
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    static readonly string[] PanelWords = { "panel", "popup", "screen", "loading", "loader" };

    public void Show(string objectName)
    {
        if (objectName.Length > 0)
        {
            var go = Runtime.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == objectName) ?? Runtime.Objects.FirstOrDefault(g => g.name == objectName);
            if (go == null) { Engine.Print("show: no " + objectName); return; }
            Engine.Print($"show: {PathOf(go.transform)} active={go.activeInHierarchy} position={go.transform.position} scale={go.transform.localScale}");
            foreach (var t in go.GetComponentsInChildren<Transform>(true))
                if (TextOf(t.gameObject) is string s && s.Length > 0) Engine.Print($"  {PathOf(t)}: \"{s}\"");
            foreach (Transform child in go.transform) Engine.Print($"  child {child.name}{(child.gameObject.activeSelf ? "" : " (inactive)")}");
            return;
        }
        Engine.Print("show: scene " + Scenes.Current);
        foreach (var go in Runtime.Objects.Where(Visible))
        {
            var text = TextOf(go);
            if (!string.IsNullOrEmpty(text)) Engine.Print($"  {PathOf(go.transform)}: \"{text}\"");
            else if (PanelWords.Any(w => go.name.ToLowerInvariant().Contains(w))) Engine.Print($"  {PathOf(go.transform)} (panel)");
        }
    }
}
