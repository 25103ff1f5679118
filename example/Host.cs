/*
 * Drives the game's scripts from text commands. Start installs the scene builder and loads Splash.
 * Each Run then does one of three things: it steps frames (wait), prints an object (show), or
 * hands the command to one Engine.Frame as its input callback, so the command lands after that
 * frame's new Starts and before FixedUpdate and Update. Lookups go through Engine.objects and
 * reflection, and Report turns any failure into an "error:" line so the host keeps reading
 * commands.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs frames and turns the player's commands into taps, keys, pointer, physics and collisions.
/// </summary>
public static class Host
{
    /// <summary>
    /// Each frame advances this many seconds, and Wait turns seconds into frames with it: 1.5
    /// seconds is 45 frames.
    /// </summary>
    public const float Step = 1 / 30f;

    public static void Start()
    {
        // Must come before Load, because Load builds the scene through sceneBuilder; without it
        // Splash would load empty.
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("Splash");
        // The first frame runs the Splash objects' Start methods.
        Engine.Frame(Step);
    }

    /// <summary>
    /// One command. All but wait and show are input to one frame, after its new Starts.
    /// </summary>
    public static void Run(string line)
    {
        // Removing empty entries lets doubled spaces pass; a blank line gives no words and does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            // Wait runs frames of its own rather than input to one frame; a missing or malformed
            // number throws, and Report prints it.
            Report(() => Wait(float.Parse(words[1], CultureInfo.InvariantCulture)));
        }
        else if (words[0] == "show")
        {
            Report(() => Show(Find(words[1])));
        }
        else
        {
            // Report sits inside the callback, so a failing command prints an error while the rest
            // of that frame still runs.
            Engine.Frame(Step, () => Report(() => Deliver(words)));
        }
    }

    static void Wait(float seconds)
    {
        // Rounding to whole frames: 0.1 seconds is 3 frames, but 0.01 seconds is 0.3, which rounds
        // to none; a quit stops the loop early.
        for (int frames = (int)Math.Round(seconds / Step); frames > 0 && !Engine.quit; frames--)
        {
            Engine.Frame(Step);
        }
    }

    static void Report(Action command)
    {
        try
        {
            command();
        }
        catch (Exception e)
        {
            // Reflection in Tap and Set wraps the script's exception, so its inner message is
            // printed when there is one.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    static void Deliver(string[] words)
    {
        switch (words[0])
        {
            case "hold":
                // The key stays held across frames until a release command; an optional "x,y" or
                // "x,y,z" word also moves the pointer.
                Input.held.Add(words[1]);
                if (words.Length > 2)
                {
                    Input.mousePosition = (Vector3)Parse(words[2], typeof(Vector3));
                }
                break;
            case "release":
                Input.held.Remove(words[1]);
                break;
            case "set":
                Set(words[1], words[2]);
                break;
            case "hit":
                // hit PART OTHER SPEED: the relative velocity lies along z only, and the contact
                // is at PART's position with PART's collider.
                GameObject part = Find(words[1]);
                Collision collision = new Collision
                {
                    gameObject = Find(words[2]),
                    relativeVelocity = new Vector3(0, 0, float.Parse(words[3], CultureInfo.InvariantCulture)),
                    contacts = new[] { new ContactPoint { point = part.transform.position, thisCollider = part.GetComponent<Collider>() } }
                };
                // Sent to the owner of the rigidbody rather than the hit part, so a car's scripts
                // hear hits on its child parts.
                Body(part).SendMessage("OnCollisionEnter", collision);
                break;
            case "enter":
                // enter ENTRANT TRIGGER: each side gets OnTriggerEnter with the other side's
                // collider, the entrant through its rigidbody owner.
                GameObject entrant = Find(words[1]), trigger = Find(words[2]);
                trigger.SendMessage("OnTriggerEnter", entrant.GetComponent<Collider>());
                Body(entrant).SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
                break;
            default:
                // Any other first word is read as Type.Method, and the words after it become the
                // arguments.
                Tap(words[0], words.Skip(1).ToArray());
                break;
        }
    }

    /// <summary>
    /// The named object, an active one first.
    /// </summary>
    public static GameObject Find(string name)
    {
        // Ordering by the negated flag puts active objects first, since false sorts before true;
        // ties keep creation order.
        return Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault()
            ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// A collision or trigger reaches the scripts of the part's rigidbody, as in Unity.
    /// </summary>
    static GameObject Body(GameObject part)
    {
        // Climbs from the part through its parents and stops at the first transform whose object
        // has a Rigidbody, the part itself included.
        for (Transform t = part.transform; t; t = t.parent)
        {
            if (t.GetComponent<Rigidbody>())
            {
                return t.gameObject;
            }
        }
        return part;
    }

    /// <summary>
    /// A tap on the button bound to Type.Method, on the scene's active component of that type.
    /// </summary>
    static void Tap(string handler, string[] args)
    {
        string[] names = handler.Split('.');
        // Takes the first enabled script whose exact type name matches, searching active objects
        // in creation order.
        Component target = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.enabled && c.GetType().Name == names[0]) ?? throw new ArgumentException("no active " + names[0]);
        MethodInfo method = target.GetType().GetMethod(names[1]) ?? throw new ArgumentException("no handler " + handler);
        // Arguments pair with parameters by position; missing ones pass null and extra ones are
        // dropped.
        method.Invoke(target, method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : null).ToArray());
    }

    /// <summary>
    /// NAME.Type.member VALUE: what physics or a touch would change.
    /// </summary>
    static void Set(string path, string value)
    {
        string[] names = path.Split('.');
        // IsA accepts base types, so "Collider" also matches a WheelCollider; the first match
        // wins.
        Component component = Find(names[0]).GetComponents<Component>().FirstOrDefault(c => IsA(c.GetType(), names[1]))
            ?? throw new ArgumentException("no " + names[1] + " on " + names[0]);
        MemberInfo member = component.GetType().GetMember(names[2]).FirstOrDefault() ?? throw new ArgumentException("no member " + path);
        if (member is FieldInfo field)
        {
            field.SetValue(component, Parse(value, field.FieldType));
        }
        else if (member is PropertyInfo property)
        {
            property.SetValue(component, Parse(value, property.PropertyType));
        }
    }

    /// <summary>
    /// Walks the base-type chain by name until it runs past object and reaches null.
    /// </summary>
    static bool IsA(Type type, string name) => type != null && (type.Name == name || IsA(type.BaseType, name));

    static object Parse(string text, Type type)
    {
        if (type != typeof(Vector3))
        {
            // Invariant culture means "0.5" parses the same on every machine.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        // "1,2" becomes (1, 2, 0), since a missing z defaults to zero.
        float[] n = text.Split(',').Select(number => float.Parse(number, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(n[0], n[1], n.ElementAtOrDefault(2));
    }

    /// <summary>
    /// The object: active or not, position, and each component's public fields and properties.
    /// </summary>
    static void Show(GameObject o)
    {
        Console.WriteLine(o.name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position);
        foreach (Component c in o.GetComponents<Component>())
        {
            // Drops members declared by Component or by its base types, and drops indexers such as
            // Animation's, which need an argument to read.
            var members = c.GetType().GetMembers().Where(m => !IsA(typeof(Component), m.DeclaringType.Name)
                && (m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members.Select(m =>
                m.Name + " " + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)))));
        }
    }

    /// <summary>
    /// Destroyed Unity objects test false and print "null"; floats print up to three decimals, so
    /// 1.23456 prints as "1.235" and 2 as "2". Strings are matched before IEnumerable so that they
    /// are not printed as lists of characters.
    /// </summary>
    static string Format(object value)
    {
        return value switch
        {
            null => "null",
            UnityEngine.Object o => o ? o.name : "null",
            float f => f.ToString("0.###", CultureInfo.InvariantCulture),
            string s => s,
            IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
            _ => value.ToString()
        };
    }
}
