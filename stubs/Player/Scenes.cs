// Stands in for the game's Unity scene files (Logo, Start, Menu, Game): each scene's root objects and
// components, built in code, plus the generic filler that gives the scripts' serialized fields what the
// editor would have assigned. Each scene's own contents live in Scenes.<Name>.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Scenes
{
    /// <summary>The scene builders by scene name (each in its own Scenes.*.cs file).</summary>
    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>
    {
        { "Logo", BuildLogo },
        { "Start", BuildStart },
        { "Menu", BuildMenu },
        { "Game", BuildGame },
    };

    /// <summary>"Type.field" of serialized fields the filler leaves as the scene left them (null).</summary>
    public static readonly HashSet<string> KeepNull = new HashSet<string>
    {
        "UIGameloadding.PT",   // its Awake falls back to its own object; the Start scene sets it anyway
    };

    static readonly Assembly GameAssembly = typeof(PlayerSave).Assembly;

    /// <summary>Builds the named scene: its objects are made, their fields filled, then Awake/OnEnable run.</summary>
    public static void Build(string name)
    {
        Action builder;
        if (!Builders.TryGetValue(name, out builder))
            throw new ArgumentException("no scene named " + name);
        var before = new HashSet<Object>(Host.LiveObjects(typeof(Component)));
        Debug.Log("Scene " + name);
        Host.BeginSceneBuild();
        try
        {
            builder();
            var made = new List<Component>();
            foreach (Component c in Host.LiveObjects(typeof(Component)))
                if (!before.Contains(c)) made.Add(c);
            Fill(made);
        }
        finally
        {
            Host.EndSceneBuild();
        }
    }

    // ---------------------------------------------------------------- building helpers

    /// <summary>A new GameObject, under parent when given.</summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A new child GameObject named name holding a new T.</summary>
    public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>A label under parent with the given text.</summary>
    public static UILabel Label(GameObject parent, string name, string text = "", bool active = true)
    {
        var l = Child<UILabel>(parent, name, active);
        l.text = text;
        return l;
    }

    /// <summary>A UIPlayTween on a child named name whose target (a child of parent, named name + "Panel") starts hidden.</summary>
    public static UIPlayTween PlayTween(GameObject parent, string name, out GameObject target)
    {
        var pt = Child<UIPlayTween>(parent, name);
        target = Obj(name + "Panel", parent, false);
        pt.tweenTarget = target;
        return pt;
    }

    /// <summary>The first live object of type T (this scene's or a kept one), or null.</summary>
    public static T Find<T>() where T : Object
    {
        foreach (Object o in Host.LiveObjects(typeof(T))) return (T)o;
        return null;
    }

    // ---------------------------------------------------------------- the generic filler

    /// <summary>
    /// Gives each game script among comps (and the ones this makes) what the editor would have assigned
    /// to its serialized fields that the scene builder left empty:
    /// a field of a game script type gets the live object of that type (this scene's, or a kept one such
    /// as the UITongyong root's), or a new blank child holding one; a field of an engine/NGUI component type
    /// or GameObject gets its own new blank child named after the field; strings, arrays, lists and
    /// [Serializable] classes are never null after loading, as Unity makes them.
    /// Asset fields (materials, textures, clips) stay null unless a scene sets them.
    /// </summary>
    public static void Fill(IEnumerable<Component> comps)
    {
        var queue = new Queue<Component>(comps);
        var done = new HashSet<Component>();
        while (queue.Count > 0)
        {
            Component c = queue.Dequeue();
            if (c == null || !done.Add(c) || c.GetType().Assembly != GameAssembly) continue;
            var used = new HashSet<Object>();
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object uo && uo != null) { used.Add(uo); continue; }
                if (v != null && !(v is Object)) continue;
                if (KeepNull.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                object filled = FillValue(c, f, used, queue);
                if (filled != null) f.SetValue(c, filled);
            }
        }
    }

    static object FillValue(Component owner, FieldInfo f, HashSet<Object> used, Queue<Component> queue)
    {
        Type t = f.FieldType;
        if (t == typeof(string)) return "";
        if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
        if (t == typeof(GameObject))
            return Obj(f.Name, owner.gameObject);
        if (typeof(Component).IsAssignableFrom(t))
        {
            Component found = null;
            if (t.Assembly == GameAssembly)
                foreach (Component o in Host.LiveObjects(t))
                    if (!used.Contains(o) && o != owner) { found = o; break; }
            if (found == null)
            {
                Type make = Concrete(t);
                if (make == null) return null;
                GameObject child = Obj(f.Name, owner.gameObject);
                found = make == typeof(Transform) ? child.transform : child.AddComponent(make);
                queue.Enqueue(found);
            }
            used.Add(found);
            return found;
        }
        if (typeof(Object).IsAssignableFrom(t)) return null;
        if (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t))
            return Activator.CreateInstance(t);
        return null;
    }

    static Type Concrete(Type t)
    {
        if (t == typeof(Component) || t == typeof(Transform)) return typeof(Transform);
        if (!t.IsAbstract) return t;
        if (t == typeof(Renderer)) return typeof(MeshRenderer);
        if (t == typeof(Collider)) return typeof(BoxCollider);
        return null;
    }

    /// <summary>The fields Unity serializes on a script: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                yield return f;
            }
    }
}
