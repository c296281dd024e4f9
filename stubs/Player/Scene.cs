// Stand-in for the game's Unity scene file (not the real scene): builds by reflection the objects
// that the scene would hold, with blank placeholders for its serialized references.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>The game's assembly (src/).</summary>
    public static readonly Assembly Game = typeof(UIManager).Assembly;

    private const int MaxDepth = 4;
    private static readonly string[] UnderCanvas = { "UIGuide", "BottomParts", "MainTresaure", "IconItemShowManager" };
    private static readonly string[] AtRoot = { "PlayerController", "PlayerCamera", "CharacterShowManager", "MainBgController", "BuildingUpgrade3DController", "GrayScaleEffect", "GlowEffectControl" };
    private static readonly string[] InstanceNames = { "Instance", "instance", "_instance", "<Instance>k__BackingField" };
    private static readonly MethodInfo AddComponentT = typeof(GameObject).GetMethods().First(m => m.Name == "AddComponent" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

    /// <summary>The scene's own objects (Canvas, panels, scene components) by type, for fields that refer to them.</summary>
    private static Dictionary<Type, Component> sceneObjects;
    private static List<(Component owner, FieldInfo field)> sceneRefs;

    /// <summary>Finds a class of the game by simple (or full) name.</summary>
    public static Type FindType(string name)
    {
        return Game.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name);
    }

    /// <summary>
    /// Starts afresh (no objects, no singletons), builds the scene, runs one frame so that
    /// UIManager.Start shows the first panel, and returns the Canvas.
    /// </summary>
    public static GameObject Load()
    {
        PlayerLoop.Reset();
        ResetSingletons();
        sceneObjects = new Dictionary<Type, Component>();
        sceneRefs = new List<(Component, FieldInfo)>();
        Type[] panels = Game.GetTypes()
            .Where(t => typeof(PanelBase).IsAssignableFrom(t) && t != typeof(PanelBase) && !t.IsAbstract && !t.ContainsGenericParameters
                && !UnderCanvas.Contains(t.Name) && !AtRoot.Contains(t.Name))
            .OrderBy(t => t.Name).ToArray();
        foreach (Type t in panels.Concat(UnderCanvas.Concat(AtRoot).Select(Required)).Append(typeof(UIManager)))
        {
            sceneObjects[t] = null;
        }

        GameObject canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        Add(canvas, typeof(UIManager), 0);
        foreach (Type t in panels)
        {
            GameObject panel = Child(canvas.transform, t.Name);
            panel.SetActive(false);
            Add(panel, t, 0);
        }
        foreach (string name in UnderCanvas)
        {
            Add(Child(canvas.transform, name), Required(name), 0);
        }
        List<GameObject> roots = new List<GameObject>();
        foreach (string name in AtRoot)
        {
            GameObject root = new GameObject(name);
            root.SetActive(false);
            Add(root, Required(name), 0);
            roots.Add(root);
        }
        foreach (var (owner, field) in sceneRefs)
        {
            field.SetValue(owner, sceneObjects[field.FieldType]);
        }

        // Awake runs on activation, once every field is filled. No run is going at load, so the
        // player object only wakes (setting PlayerController.Instance) and sleeps again.
        foreach (GameObject root in roots)
        {
            root.SetActive(true);
            if (root.name == "PlayerController")
            {
                root.SetActive(false);
            }
        }
        canvas.SetActive(true);
        // The guide overlay wakes (setting UIGuide.Instance) and waits hidden until a step shows it.
        UIGuide.Instance.gameObject.SetActive(false);
        PlayerLoop.RunFrame(Program.FrameTime);
        return canvas;
    }

    private static Type Required(string name)
    {
        return FindType(name) ?? throw new InvalidOperationException("no class " + name + " in the game");
    }

    /// <summary>Nulls the static Instance fields of the game's classes and of their singleton bases.</summary>
    private static void ResetSingletons()
    {
        foreach (Type type in Game.GetTypes())
        {
            for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
            {
                if (t.ContainsGenericParameters)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (InstanceNames.Contains(f.Name) && !f.FieldType.IsValueType && !f.IsInitOnly && !f.IsLiteral)
                    {
                        f.SetValue(null, null);
                    }
                }
            }
        }
    }

    private static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Adds a component (its object is inactive, so Awake waits) and fills its fields.</summary>
    private static Component Add(GameObject go, Type type, int depth)
    {
        if (typeof(ItemState).IsAssignableFrom(type))
        {
            Child(go.transform, "UnSelect");
        }
        Component c = (Component)AddComponentT.MakeGenericMethod(type).Invoke(go, null);
        if (sceneObjects.ContainsKey(type) && sceneObjects[type] == null)
        {
            sceneObjects[type] = c;
        }
        Fill(c, depth);
        return c;
    }

    private static bool CanPlace(Type t)
    {
        return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Component) && t != typeof(MonoBehaviour);
    }

    /// <summary>Gives each null serialized reference of c a placeholder child named after the field.</summary>
    private static void Fill(Component c, int depth)
    {
        if (depth >= MaxDepth)
        {
            return;
        }
        for (Type t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
                bool hidden = f.IsDefined(typeof(HideInInspector), true);
                Type ft = f.FieldType;
                if (!serialized || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(c) != null
                    || hidden && (ft == typeof(GameObject) || typeof(Transform).IsAssignableFrom(ft)))
                {
                    continue;
                }
                if (sceneObjects.ContainsKey(ft))
                {
                    sceneRefs.Add((c, f));
                }
                else if (ft.IsArray && CanPlace(ft.GetElementType()))
                {
                    Array array = Array.CreateInstance(ft.GetElementType(), 2);
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Make(c.transform, f.Name + i, ft.GetElementType(), depth + 1), i);
                    }
                    f.SetValue(c, array);
                }
                else if (CanPlace(ft))
                {
                    object placeholder = Make(c.transform, f.Name, ft, depth + 1);
                    f.SetValue(c, placeholder);
                    AddLookedUp(f.Name, placeholder as GameObject ?? ((Component)placeholder).gameObject, depth + 1);
                }
            }
        }
    }

    private static object Make(Transform parent, string name, Type type, int depth)
    {
        GameObject go = Child(parent, name);
        // A prefab waits inactive; so do the guide's step objects until their step shows them,
        // and the gift's effects (finger, particles) until its show turns them on.
        if (name.EndsWith("Prefab") || type == typeof(GameObject) && parent.GetComponent<UIGuide>() != null
            || parent.GetComponent<FreeCheckPointGift>() != null && name != "keyCountText")
        {
            go.SetActive(false);
        }
        if (type == typeof(GameObject))
        {
            return go;
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return go.transform;
        }
        return Add(go, type, depth);
    }

    /// <summary>The children and components that the code looks up by name or counts under a field's object.</summary>
    private static void AddLookedUp(string field, GameObject go, int depth)
    {
        switch (field)
        {
            case "starContainer":
                for (int i = 0; i < 5; i++)
                {
                    Child(go.transform, "Star" + i);
                }
                break;
            case "leftTreasureTran":
                for (int i = 0; i < 4; i++)
                {
                    Add(Child(Child(go.transform, "Slot" + i).transform, "Icon"), typeof(Image), depth + 1);
                }
                break;
            case "newEquipItemContainer":
                for (int i = 0; i < 2; i++)
                {
                    Add(Child(go.transform, "NewEquipItem" + i), Required("NewEquipItem"), depth + 1);
                }
                break;
            case "MonthCardGiftBtn":
                Child(go.transform, "BeforeGetBtn");
                Child(go.transform, "AfterGetBtn");
                break;
            case "goLeftBtn":
            case "goRightBtn":
            case "scoreChangeText":
                Add(go, typeof(UIDotweenEffect), depth);
                break;
            case "UnlockBuildObj":
                Add(Child(go.transform, "UnlockBuildContent"), typeof(UIDotweenEffect), depth + 1);
                go.SetActive(false);
                break;
            case "goRedPacketBtn":
                // Inside the box it floats in (|x| < 200, 120 < y < 480).
                go.transform.localPosition = new Vector3(0, 300f, 0);
                break;
            case "buttonPs":
                Child(go.transform, "Glow");
                break;
            case "costKeyCountText":
                // The cost shows on its own group, which GameEndingScorePanel hides by the text's parent.
                go.transform.SetParent(Child(go.transform.parent, "costKeyGroup").transform, false);
                break;
            case "newRecordTran":
                Add(go, typeof(Image), depth);
                break;
            case "equipPlane":
                Add(Child(go.transform, "EquipmentPanelItem"), typeof(EquipmentPanelItem), depth + 1);
                break;
        }
    }
}
