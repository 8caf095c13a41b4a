using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes, starts in MainMenu, and runs one frame after each command
/// typed on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Environment.CurrentDirectory, "data");
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--data":
                    data = args[++i];
                    break;
                case "--android":
                    Application.platform = RuntimePlatform.Android;
                    break;
                case "--joystick":
                    Scenes.joystick = args[++i];
                    break;
            }
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Scenes.Register();
        Engine.Start("MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// show, click NAME [N], type NAME TEXT, hold KEY, release KEY, touch NAME X Y, drag X Y, lift,
    /// wait SECONDS. One frame runs after each; wait runs frames for that long instead.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "show":
                    Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
                    Engine.Active().Where(o => o.transform.parent == null).ToList().ForEach(o => Show(o.transform, 1));
                    break;
                case "click":
                    Click(rest);
                    break;
                case "type":
                    Type(words[1], string.Join(" ", words.Skip(2)));
                    break;
                case "hold":
                    Engine.Press(rest);
                    break;
                case "release":
                    Engine.Release(rest);
                    break;
                case "touch":
                    Touch(string.Join(" ", words.Skip(1).SkipLast(2)), Point(words));
                    break;
                case "drag":
                    Engine.Drag(Point(words));
                    break;
                case "lift":
                    Engine.Lift();
                    break;
                case "wait":
                    Engine.Run(double.Parse(words[1]));
                    return;
                default:
                    Console.WriteLine("Commands: show, click NAME [N], type NAME TEXT, hold KEY, release KEY, touch NAME X Y, drag X Y, lift, wait SECONDS");
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Cannot do '" + line + "': " + e.Message);
        }
        Engine.Frame();
    }

    /// <summary>
    /// The first active button of that name; where none is, "NAME N" clicks the Nth one named NAME.
    /// </summary>
    static void Click(string name)
    {
        string[] words = name.Split(' ');
        int nth = 1;
        if (!Buttons(name).Any() && words.Length > 1 && int.TryParse(words.Last(), out nth))
        {
            name = string.Join(" ", words.SkipLast(1));
        }
        Button button = Buttons(name).Skip(nth - 1).FirstOrDefault();
        if (button == null)
        {
            Console.WriteLine("No active button named " + name);
            return;
        }
        Engine.Click(button.gameObject);
    }

    /// <summary>
    /// What typing into the field does; an exception from its listeners is logged, as Unity does.
    /// </summary>
    static void Type(string name, string text)
    {
        InputField field = Engine.Active().Where(o => o.name == name).Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null);
        if (field == null)
        {
            Console.WriteLine("No active input field named " + name);
            return;
        }
        try
        {
            field.text = text;
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    static void Touch(string name, Vector2 point)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("No active object named " + name);
            return;
        }
        Engine.Touch(target, point);
    }

    static IEnumerable<Button> Buttons(string name)
    {
        return Engine.Active().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null);
    }

    static Vector2 Point(string[] words)
    {
        return new Vector2(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1]));
    }

    static void Show(Transform transform, int depth)
    {
        string line = new string(' ', depth * 2) + transform.name + " " + transform.position;
        Text text = transform.GetComponent<Text>();
        InputField field = transform.GetComponent<InputField>();
        Image image = transform.GetComponent<Image>();
        Button button = transform.GetComponent<Button>();
        Light light = transform.GetComponent<Light>();
        Animation animation = transform.GetComponent<Animation>();
        WayRoomSettings way = transform.GetComponent<WayRoomSettings>();
        line += text != null ? " text=\"" + text.text + "\" " + text.color : "";
        line += field != null ? " field=\"" + field.text + "\"" : "";
        line += image != null ? " sprite=" + (image.sprite != null ? image.sprite.name : "none") + " " + image.color : "";
        line += button != null ? " interactable=" + button.interactable : "";
        line += light != null ? " light=" + light.color + " intensity=" + light.intensity : "";
        line += animation != null && animation.playing != null ? " playing=" + animation.playing : "";
        line += way != null ? " nearest=" + string.Join(",", way.getVoisin().Select(room => room.name)) : "";
        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                Show(transform.GetChild(i), depth + 1);
            }
        }
    }
}
