// The start: does Unity's part and no more. Loads the scene, then runs one typed command a line, one frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Run(line);
        if (Application.quitRequested)
            Console.WriteLine("the game quit");
    }

    // "test" loads the kit's test screen instead of the game.
    public static void Start(string[] args)
    {
        if (args.Length > 0 && args[0] == "test")
            Scene.LoadTest();
        else
            Scene.Load();
        Time.Step();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        int frames = 1;
        switch (words[0])
        {
            case "click": Click(words); break;
            case "trigger": Contact(words, true); break;
            case "collide": Contact(words, false); break;
            case "key": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "wake": TJAds.OnWakeUp(); break;
            case "wait": frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: click, trigger, collide, key, wake, wait, show"); break;
        }
        for (int i = 0; i < frames && !Application.quitRequested; i++)
            Time.Step();
    }

    // A button wired to a method, as Unity's OnClick.
    static void Click(string[] words)
    {
        GameObject target = GameObject.Find(words[1]);
        MethodInfo method = null;
        Component owner = target == null ? null : target.GetComponents<MonoBehaviour>().FirstOrDefault(c =>
            (method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == words[2])) != null);
        if (owner == null)
        {
            Console.WriteLine("nothing active to click: " + words[1] + " " + words[2]);
            return;
        }
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            foreach (ICanvasRaycastFilter filter in t.GetComponents<ICanvasRaycastFilter>())
            {
                if (!filter.IsRaycastLocationValid(Vector2.zero, null))
                {
                    Console.WriteLine("ignored: " + t.name + " takes no taps yet");
                    return;
                }
            }
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length && i + 3 < words.Length; i++)
            values[i] = Parse(words[i + 3], parameters[i].ParameterType);
        method.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, values, null);
    }

    static object Parse(string word, Type type)
    {
        if (type.IsEnum)
            return Enum.Parse(type, word);
        if (type == typeof(GameObject))
            return GameObject.Find(word);
        if (typeof(Component).IsAssignableFrom(type))
            return GameObject.Find(word)?.GetComponent(type);
        return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    // OTHER enters OBJECT's trigger, or OBJECT collides with OTHER.
    static void Contact(string[] words, bool trigger)
    {
        GameObject obj = GameObject.Find(words[1]), other = GameObject.Find(words[2]);
        if (obj == null || other == null)
            Console.WriteLine("not both active: " + words[1] + " " + words[2]);
        else if (trigger)
            obj.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        else
            obj.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = other.transform.position } } });
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static void Show()
    {
        Console.WriteLine("screens open: " + string.Join(", ", Object.FindObjectsOfType<SceneCtrl>().Select(s => s.name)));
        foreach (Text text in Object.FindObjectsOfType<Text>())
            Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        foreach (Image image in Object.FindObjectsOfType<Image>())
            Console.WriteLine(PathOf(image.transform) + " fill " + image.fillAmount.ToString("0.00"));
        foreach (SJPlayer player in Object.FindObjectsOfType<SJPlayer>())
            Console.WriteLine(player.name + " " + player.nameText.text + " at " + player.transform.position);
        Console.WriteLine("camera at " + Camera.main.transform.position);
    }
}
