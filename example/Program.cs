/*
 * Loads the MeldeLor assembly and finds its public, non-abstract types that have a parameterless
 * constructor and a parameterless Create returning a GameObject. It picks one by short or full
 * name from the first argument. With no match it lists the creators' names and returns 1 if a name
 * was given, 0 otherwise. Otherwise the created control goes under a new Canvas, three frames run,
 * and its transform tree is printed depth first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

// The host's part: creates a control with its Creator, runs a few frames and prints the object tree.
public static class Program
{
    public static int Main(string[] args)
    {
        var creators = Assembly.Load("MeldeLor").GetTypes()
            .Where(t => t.IsPublic && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            .Where(t => t.GetMethod("Create", Type.EmptyTypes)?.ReturnType == typeof(GameObject))
            .OrderBy(t => t.Name)
            .ToList();
        var type = args.Length > 0 ? creators.FirstOrDefault(t => t.Name == args[0] || t.FullName == args[0]) : null;
        if (type == null)
        {
            Console.WriteLine("Creators: " + string.Join(", ", creators.Select(t => t.Name)));
            return args.Length > 0 ? 1 : 0;
        }
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var control = (GameObject)type.GetMethod("Create", Type.EmptyTypes).Invoke(Activator.CreateInstance(type), null);
        // With false the control keeps its local position and size instead of its world ones.
        control.transform.SetParent(canvas.transform, false);
        Engine.RunFrames(3);
        Print(control.transform, 0);
        return 0;
    }

    private static void Print(Transform t, int depth)
    {
        // Each level indents two more spaces.
        var line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        if (!t.gameObject.activeSelf) line.Append(" (inactive)");
        line.Append(" [").Append(string.Join(", ", t.GetComponents<Component>().Select(c => c.GetType().Name))).Append(']');
        // Shows the rect size with at most one decimal, such as 300x250.
        if (t is RectTransform rt) line.Append($" {rt.rect.width:0.#}x{rt.rect.height:0.#}");
        var text = t.GetComponent<Text>();
        if (text != null) line.Append($" text=\"{text.text}\"");
        var richText = t.GetComponent<RichText.Core.RichText>();
        // The verts value stays blank while LastMesh is null.
        if (richText != null) line.Append($" text=\"{richText.Text}\" verts={richText.LastMesh?.currentVertCount}");
        var toggle = t.GetComponent<Toggle>();
        if (toggle != null) line.Append($" isOn={toggle.isOn}");
        var image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) line.Append($" sprite={image.sprite.name}");
        Console.WriteLine(line);
        for (var i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
    }
}
