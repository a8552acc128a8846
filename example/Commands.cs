/*
 * Runs one text line as one scene action: the first word picks the command and its word count, the
 * second names an object fetched through Scene.Get, and the rest are numbers or names. The show
 * command reports an object and its components through Describe and Text. Any failure is caught
 * inside Run and printed as one error line, so later lines still run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the engine does for the player: touches, frames, the animator's transitions, animation
/// events, Android's answers and the physics engine's contacts, one command a line.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // Empty entries are dropped, so a run of spaces separates words like one space. A blank
        // line or a line starting with # does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            // Every command except frames takes its object from the second word, so an unknown
            // name throws here, before the switch is reached.
            GameObject go = words[0] != "frames" && words.Length > 1 ? Scene.Get(words[1]) : null;
            // The match also checks the word count, so a known command with the wrong count of
            // arguments falls through to the default error.
            switch ((words[0], words.Length))
            {
                case ("down", 2):
                    go.GetComponent<IPointerDownHandler>().OnPointerDown(Pointer(go, 0, 0));
                    break;
                case ("up", 2):
                    go.GetComponent<IPointerUpHandler>().OnPointerUp(Pointer(go, 0, 0));
                    break;
                case ("drag", 4):
                    go.GetComponent<IDragHandler>().OnDrag(Pointer(go, Number(words[2]), Number(words[3])));
                    break;
                case ("frames", 2):
                    // A count of zero or less runs no frame, and a count that is not an integer
                    // throws.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case ("play", 3):
                    go.GetComponent<Animator>().Play(words[2]);
                    break;
                case ("send", 3):
                    go.SendMessage(words[2]);
                    break;
                // With more than three words, everything after the method name is joined again
                // with single spaces into one string argument: "send Player M a  b" passes "a b".
                case ("send", _) when words.Length > 3:
                    go.SendMessage(words[2], string.Join(" ", words.Skip(3)));
                    break;
                case ("touch", 3):
                    Engine.Touch(go, Scene.Get(words[2]));
                    break;
                case ("part", 3):
                    Engine.Part(go, Scene.Get(words[2]));
                    break;
                case ("move", 4):
                    go.transform.position = new Vector2(Number(words[2]), Number(words[3]));
                    break;
                case ("active", 3):
                    // Only the word 1 switches the object on; any other word switches it off.
                    go.SetActive(words[2] == "1");
                    break;
                // What the object's own clip or script outside these files does at its end.
                case ("destroy", 2):
                    UnityEngine.Object.Destroy(go);
                    break;
                case ("show", 2):
                    Show(go);
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine($"error: {line}: {e.Message}");
        }
    }

    /// <summary>
    /// The invariant culture makes a dot the decimal point on every system locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    private static PointerEventData Pointer(GameObject go, float x, float y)
    {
        // The offset is added to the object's own x and y. An object at (150, 150) dragged by 50 0
        // gives a pointer at (200, 150).
        return new PointerEventData { position = new Vector2(go.transform.position.x + x, go.transform.position.y + y) };
    }

    private static void Show(GameObject go)
    {
        Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, tag {go.tag}, position {go.transform.position}, rotation {go.transform.rotation}");
        foreach (Component c in go.GetComponents<Component>().Skip(1))
        {
            Console.WriteLine($"  {c.GetType().Name}: {Describe(c)}");
        }
    }

    private static string Describe(Component c)
    {
        if (c is Animator animator)
        {
            return animator.ToString();
        }
        string described = "";
        // The walk starts at the concrete type and stops at the engine base classes. This lists
        // the members of the script and of its custom base classes, but not the members that come
        // from the engine.
        for (Type type = c.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Fields and readable properties without indexers each add "name=value ". A getter
                // that throws ends the whole show command through the catch in Run.
                if (member is FieldInfo field)
                {
                    described += $"{field.Name}={Text(field.GetValue(c))} ";
                }
                else if (member is PropertyInfo property && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    described += $"{property.Name}={Text(property.GetValue(c))} ";
                }
            }
        }
        return described;
    }

    private static string Text(object value)
    {
        switch (value)
        {
            // Vignette is tested before UnityEngine.Object, which it also is, so it shows its
            // intensity instead of only its name.
            case UnityEngine.Rendering.Universal.Vignette vignette:
                return $"Vignette(intensity {Text(vignette.intensity.value)})";
            case UnityEngine.Object o:
                // The bool conversion of an object is false for null and destroyed objects, and
                // these print null.
                return o ? o.name : "null";
            // The string case comes before IEnumerable, which would otherwise print a string as a
            // list of characters.
            case string s:
                return s;
            case IEnumerable items:
                return "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]";
            case IFormattable number:
                return number.ToString(null, CultureInfo.InvariantCulture);
            default:
                return value?.ToString() ?? "null";
        }
    }
}
