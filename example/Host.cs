// The host's part, as Unity would play it: a fresh world for one run of the game (the game's statics
// back to their initial values, a save folder, the scenes registered), then frames, taps and the
// pointer on the game's touch area. Program.cs reads commands into these; the tests call them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Starts the game at its Launch scene, as a new run of the program does: the game's statics get
    /// their initial values again (their static constructors run once more).
    /// </summary>
    public static unsafe void Start(string saveFolder, string serverUrl, int seed = 1)
    {
        StandIn.Reset();
        foreach (Type type in typeof(GameData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
        }
        Debug.logger.logEnabled = true;
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.persistentDataPath = saveFolder;
        UnityEngine.Random.InitState(seed);
        Scenes.Register(serverUrl);
        StandIn.LoadScene("Launch");
    }

    public static string NewSaveFolder() { return Directory.CreateTempSubdirectory("save-").FullName; }

    public static void Seconds(float seconds) { StandIn.Seconds(seconds); }

    /// <summary>The live component of a type, or null.</summary>
    public static T Live<T>() where T : Component { return (T)Live(typeof(T)); }

    public static Component Live(Type type)
    {
        return StandIn.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && c != null);
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name)
    {
        return StandIn.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>A button press: the mouse goes down in that frame as a tap does, and the button's method runs.</summary>
    public static void Press<T>(Action<T> method) where T : Component { Press(() => method(Live<T>())); }

    public static void Press(Action method)
    {
        StandIn.MouseDown(Input.mousePosition);
        method();
        StandIn.Frame();
    }

    /// <summary>Typing into an input field: the Text on that active object gets the text.</summary>
    public static void Type(string name, string text) { Find(name).GetComponent<UnityEngine.UI.Text>().text = text; }

    /// <summary>Where an object is on the screen of the main camera.</summary>
    public static Vector3 ScreenOf(string name) { return Camera.main.WorldToScreenPoint(Find(name).transform.position); }

    /// <summary>The pointer goes down on the game's touch area, which hands it to GameHUDControl in a level.</summary>
    public static void PointerDown(Vector3 screen)
    {
        StandIn.MouseDown(screen);
        Live<GameHUDControl>()?.PointerDown();
        StandIn.Frame();
    }

    public static void PointerUp(Vector3 screen)
    {
        StandIn.MouseUp(screen);
        Live<GameHUDControl>()?.PointerUp();
        StandIn.Frame();
    }

    /// <summary>The active objects of the scene, indented under their parents, with each Text's text.</summary>
    public static string Screen()
    {
        var text = new StringBuilder("scene " + StandIn.ActiveScene + "\n");
        foreach (GameObject root in StandIn.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            Show(root.transform, 0, text);
        return text.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(t.name);
        UnityEngine.UI.Text label = t.GetComponent<UnityEngine.UI.Text>();
        if (label != null) text.Append(": \"").Append(label.text).Append('"');
        text.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1, text);
    }
}
