// The host's commands: what Unity would do for a frame, a press of the screen, a button's click or
// an animation event, a 2D collision or trigger, a scroll view's drag, and a look at a component.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Game
    {
        /// <summary>Loads the first scene of the build, as the player does at launch.</summary>
        public static void Start()
        {
            Host.Reset();
            Scenes.Register();
            Host.LoadScene("loading");
        }
    }

    public static class Commands
    {
        public static Action<string> Print = Console.WriteLine;

        public static void Run(string line)
        {
            // RemoveEmptyEntries makes a run of spaces count as one, so "send  a  b" gives three
            // words. A blank line gives no words and reaches the usage text.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w.Length > 0 ? w[0] : "")
            {
                // A failed when guard, as with "frames x" or "tap now", falls through to default,
                // so wrong arguments print the usage.
                case "frames" when w.Length == 2 && int.TryParse(w[1], out int n):
                    Host.Frames(n);
                    break;
                case "tap" when w.Length == 1:
                    Host.Tap();
                    break;
                case "send" when w.Length >= 3:
                    // Words after the method are joined with single spaces into one string
                    // argument: "send a M x  y" passes "x y", and with no such words null is
                    // passed. A missing object is reported by Find, and the call is skipped.
                    Find(w[1])?.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                    break;
                case "collide" when w.Length == 3:
                case "trigger" when w.Length == 3:
                    // Both case labels share this body, and w[0] picks the message. If self is
                    // missing, other stays null and no collider is looked up.
                    GameObject self = Find(w[1]), other = self ? Find(w[2], self) : null;
                    Collider2D collider = other ? other.GetComponent<Collider2D>() : null;
                    if (!other) break;
                    // Find has already reported a missing object, so only a found object without a
                    // Collider2D gets a message here. A collision arrives wrapped in a
                    // Collision2D, and a trigger as the bare Collider2D.
                    if (!collider) Print(w[2] + " has no collider");
                    else self.SendMessage(w[0] == "collide" ? "OnCollisionEnter2D" : "OnTriggerEnter2D",
                        w[0] == "collide" ? new Collision2D(collider) : (object)collider, SendMessageOptions.DontRequireReceiver);
                    break;
                // Invariant culture makes "1.5" parse on any locale; a comma decimal fails and
                // prints the usage.
                case "drag" when w.Length == 3 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx):
                    RectTransform rt = Find(w[1])?.GetComponent<RectTransform>();
                    // Only x moves: from 0, "drag X -1080" sets x to -1080 and keeps y.
                    if (rt) rt.anchoredPosition = new Vector2(rt.anchoredPosition.x + dx, rt.anchoredPosition.y);
                    break;
                case "show" when w.Length == 3:
                    Show(Find(w[1]), w[2]);
                    break;
                default:
                    Print("commands: frames N | tap | send OBJECT METHOD [ARG] | collide OBJECT OTHER | trigger OBJECT OTHER | drag OBJECT DX | show OBJECT COMPONENT");
                    break;
            }
        }

        static GameObject Find(string name, GameObject except = null)
        {
            GameObject g = Host.Newest(name, except);
            if (!g) Print("no active object named " + name);
            return g;
        }

        static void Show(GameObject g, string componentName)
        {
            if (!g) return;
            // Every loaded assembly is searched by simple name, and the first Component subclass
            // found is used.
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == componentName && typeof(Component).IsAssignableFrom(t));
            var c = type == null ? null : (Component)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(g, null);
            // An unknown type name also leaves c null, so it prints the same "has no" line. Any
            // other component prints each public instance field; properties are not shown.
            if (!c) Print(g.name + " has no " + componentName);
            else if (c is Text text) Print(g.name + " Text: " + text.text);
            else if (c is AudioSource audio) Print(g.name + " AudioSource: " + (audio.clip ? audio.clip.name : "none") + ", volume " + audio.volume);
            else
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    Print(g.name + " " + componentName + "." + f.Name + " = " + Describe(f.GetValue(c)));
        }

        static string Describe(object value)
        {
            // GameObject is tested before other Unity objects so that its active state shows. A
            // destroyed object tests false and prints "null".
            if (value is GameObject g) return g ? g.name + (g.activeSelf ? " (active)" : " (inactive)") : "null";
            if (value is UnityEngine.Object o) return o ? o.name : "null";
            // A string is printed whole rather than as its characters; other sequences print
            // element by element and recursively, as "[a, b]".
            if (value is System.Collections.IEnumerable list && !(value is string))
                return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
            return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
