// Stand-in for the Unity player on the phone (not the real player): loads the scene, then takes
// one command a line from standard input (taps, keys, drags, waits, calls) and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances time by a fixed one thirtieth of a second, whereas on a device the frame
    /// time varies from frame to frame.
    /// </summary>
    internal const float FrameTime = 1 / 30f;
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    public static int Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
        // Unity writes PlayerPrefs to disk when the application quits.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>One command line, then the frame that every command runs after it.</summary>
    public static void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        Try(() => Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
        Try(() => PlayerLoop.RunFrame(FrameTime));
    }

    /// <summary>A failed command or frame prints one error line, and the player goes on.</summary>
    private static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Console.WriteLine("error: " + (e.GetType().Name + ": " + e.Message).Replace("\n", " "));
        }
    }

    private static void Run(string[] words)
    {
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "call":
                Call(args[0], args.Skip(1).ToArray());
                break;
            case "tap":
                Tap(string.Join(" ", args));
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(args[0], true));
                break;
            case "drag":
                float[] p = args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                for (int i = 0; i <= 5; i++)
                {
                    Input.SetMouse(true, new Vector3(p[0] + (p[2] - p[0]) * i / 5, p[1] + (p[3] - p[1]) * i / 5, 0));
                    PlayerLoop.RunFrame(FrameTime);
                }
                Input.SetMouse(false, new Vector3(p[2], p[3], 0));
                break;
            case "wait":
                // The last frame is the one every command runs after it.
                int frames = (int)Math.Round(float.Parse(args[0], CultureInfo.InvariantCulture) / FrameTime);
                for (int i = 1; i < frames; i++)
                {
                    PlayerLoop.RunFrame(FrameTime);
                }
                break;
            case "show":
                Console.WriteLine("panel: " + UIManager.Instance.CurrentPanelType);
                for (int i = 0; i < UIManager.Instance.transform.childCount; i++)
                {
                    Show(UIManager.Instance.transform.GetChild(i), 0);
                }
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>What a Button's OnClick entry or a message from the Java side does: calls a method, or sets or reads a field or property.</summary>
    private static void Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        // "Name/Type.Member": the button of one object among several of that type (a list's items).
        int slash = target.IndexOf('/');
        string objectName = slash > 0 && slash < dot ? target.Substring(0, slash) : null;
        if (objectName != null)
        {
            target = target.Substring(slash + 1);
            dot -= slash + 1;
        }
        // An engine class too, to read an object's own component: "fingerAnimation/Transform.localPosition".
        Type type = Scene.FindType(target.Substring(0, dot)) ?? typeof(Transform).Assembly.GetType("UnityEngine." + target.Substring(0, dot))
            ?? throw new ArgumentException("no class " + target.Substring(0, dot));
        string member = target.Substring(dot + 1);
        foreach (MethodInfo m in type.GetMethods(Members).Where(m => m.Name == member && !m.IsGenericMethodDefinition))
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] values;
            if (ps.Length == 1 && ps[0].ParameterType == typeof(string) && args.Length > 1)
            {
                values = new object[] { string.Join(" ", args) };
            }
            else if (args.Length <= ps.Length && args.Length >= ps.Count(x => !x.IsOptional))
            {
                try
                {
                    values = ps.Select((x, i) => i < args.Length ? Convert(args[i], x.ParameterType) : x.DefaultValue).ToArray();
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
                {
                    continue;
                }
            }
            else
            {
                continue;
            }
            object result = m.Invoke(m.IsStatic ? null : Target(type, objectName), values);
            if (m.ReturnType != typeof(void))
            {
                Console.WriteLine("= " + (result ?? "null"));
            }
            return;
        }
        PropertyInfo property = type.GetProperty(member, Members);
        FieldInfo field = type.GetField(member, Members);
        if (property == null && field == null || args.Length > 1)
        {
            throw new ArgumentException("no member " + target + " taking " + args.Length + " argument(s)");
        }
        bool isStatic = property != null ? property.GetMethod.IsStatic : field.IsStatic;
        object obj = isStatic ? null : Target(type, objectName);
        Type valueType = property != null ? property.PropertyType : field.FieldType;
        if (args.Length == 0)
        {
            Console.WriteLine("= " + ((property != null ? property.GetValue(obj) : field.GetValue(obj)) ?? "null"));
        }
        else if (property != null)
        {
            property.SetValue(obj, Convert(args[0], valueType));
        }
        else
        {
            field.SetValue(obj, Convert(args[0], valueType));
        }
    }

    /// <summary>The scene's object of that type (inactive ones too), else its singleton Instance.</summary>
    private static object Target(Type type, string objectName)
    {
        foreach (GameObject go in PlayerLoop.AllObjects.Where(g => objectName == null || g.name == objectName))
        {
            Component found = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
            if (found != null)
            {
                return found;
            }
        }
        PropertyInfo property = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        FieldInfo field = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        object instance = property != null ? property.GetValue(null) : field?.GetValue(null);
        return instance ?? throw new ArgumentException("no object of class " + type.Name);
    }

    private static object Convert(string arg, Type type)
    {
        if (type == typeof(string))
        {
            return arg;
        }
        if (arg == "null" && !type.IsValueType)
        {
            return null;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg, true);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>A finger's tap on the named object: pointer down, up and click to its handlers.</summary>
    private static void Tap(string name)
    {
        // Unity's EventSystem raycasts at the pointer position and sends each event to the nearest
        // handler among the hit object and its parents. Here nothing is raycast: the object is
        // picked by name, and each event goes to every handler on that object alone.
        GameObject go = PlayerLoop.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy)
            ?? throw new ArgumentException("no active object " + name);
        Vector3 position = go.transform.position;
        // The event data gets a null EventSystem here, whereas Unity's input module passes its
        // own.
        PointerEventData data = new PointerEventData(null);
        data.position = new Vector2(position.x, position.y);
        data.pointerPress = go;
        Component[] components = go.GetComponents<Component>();
        foreach (IPointerDownHandler handler in components.OfType<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IPointerUpHandler handler in components.OfType<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        foreach (IPointerClickHandler handler in components.OfType<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
    }

    private static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + t.gameObject.name;
        Text text = t.gameObject.GetComponent<Text>();
        if (text != null)
        {
            line += " \"" + text.text?.Replace("\n", "\\n") + "\"";
        }
        Image image = t.gameObject.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            line += " [" + image.sprite.name + "]";
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
