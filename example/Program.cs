// The example: starts the leaderboard server stand-in on a free loopback port, starts the game at
// its Launch scene with a save folder (the first argument, or a fresh one), then reads commands, one
// a line, from a file (the second argument) or standard input, and prints the game's log.
//   wait <seconds>                  advance time
//   press <Type> <method> [args]    press a button: a public method of a live component (int or string arguments)
//   type <object> <text>            type into a field: the Text on that active object gets the text
//   down <x> <y> | down <object>    pointer down on the game's touch area, at a screen point or an object's place
//   up <x> <y> | up <object>        pointer up, likewise
//   key <KeyCode>                   a key goes down
//   print <Type>.<member>[.<member>...]   print a value (static, or of the live component)
//   set <Type>.<member> <value>     set a public static setting, e.g. set GameData.guanggao 1
//   show                            the active objects of the scene with each Text's text
//   load <scene>                    the host loads a scene at once, e.g. load BuffTest
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
    const BindingFlags Buttons = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;

    public static int Main(string[] args)
    {
        using var server = LeaderboardServer.Server.Start(0);
        string save = args.Length > 0 ? args[0] : Host.NewSaveFolder();
        Console.WriteLine("save folder " + save + ", leaderboard " + server.Url);
        Host.Start(save, server.Url);
        TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
        for (string line; (line = input.ReadLine()) != null;)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("command failed: " + (e.InnerException ?? e).Message); }
        }
        return StandIn.Errors.Count == 0 ? 0 : 1;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                Host.Seconds(float.Parse(words[1]));
                break;
            case "press":
                Type type = TypeOf(words[1]);
                MethodInfo method = type.GetMethod(words[2], Buttons) ?? throw new ArgumentException("no method " + words[2]);
                object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(words[3 + i], p.ParameterType)).ToArray();
                Host.Press(() => method.Invoke(method.IsStatic ? null : Host.Live(type), arguments));
                break;
            case "type":
                Host.Type(words[1], string.Join(" ", words.Skip(2)));
                break;
            case "down":
                Host.PointerDown(Point(words));
                break;
            case "up":
                Host.PointerUp(Point(words));
                break;
            case "key":
                StandIn.KeyDown(Enum.Parse<KeyCode>(words[1]));
                StandIn.Frame();
                break;
            case "print":
                string[] path = words[1].Split('.');
                object value = Host.Live(TypeOf(path[0]));
                Type owner = TypeOf(path[0]);
                foreach (string name in path.Skip(1))
                {
                    value = Read(owner, value, name);
                    owner = value?.GetType();
                }
                Console.WriteLine(words[1] + " = " + Show(value));
                break;
            case "set":
                string[] target = words[1].Split('.');
                MemberInfo member = TypeOf(target[0]).GetMember(target[1], BindingFlags.Public | BindingFlags.Static).FirstOrDefault() ?? throw new ArgumentException("no public static " + target[1]);
                Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                object newValue = memberType.IsEnum ? Enum.Parse(memberType, words[2]) : Convert.ChangeType(words[2], memberType);
                if (member is FieldInfo field) field.SetValue(null, newValue);
                else ((PropertyInfo)member).SetValue(null, newValue);
                break;
            case "show":
                Console.Write(Host.Screen());
                break;
            case "load":
                StandIn.LoadScene(words[1]);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static Vector3 Point(string[] words)
    {
        return words.Length > 2 ? new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0) : Host.ScreenOf(words[1]);
    }

    static Type TypeOf(string name)
    {
        return new[] { typeof(GameData).Assembly, typeof(StandIn).Assembly, typeof(PhoneSdk.Billing).Assembly }
            .Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name)).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("no type " + name);
    }

    static object Read(Type type, object target, string name)
    {
        MemberInfo member = type.GetMember(name, Members).FirstOrDefault() ?? throw new ArgumentException("no member " + name);
        return member is FieldInfo f ? f.GetValue(f.IsStatic ? null : target) : ((PropertyInfo)member).GetValue(target);
    }

    static string Show(object value)
    {
        return value is System.Collections.IEnumerable list && !(value is string)
            ? "[" + string.Join(", ", list.Cast<object>()) + "]"
            : value?.ToString() ?? "null";
    }
}
