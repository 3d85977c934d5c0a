// Stand-in for the game's executable: starts the stand-in game with the plug-in, then takes typed commands for the screen, mouse and keyboard.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        TABSGame.Start(args.Length > 0 ? args[0] : ".", typeof(Move_Editor.EditorStart).Assembly);
        Engine.Run(1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            try
            {
                Command(line);
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
            Engine.Tick();
        }
    }

    static void Command(string line)
    {
        string verb = line.Split(' ')[0];
        string rest = line.Substring(verb.Length).Trim();
        if (verb == "wait")
        {
            Engine.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
            return;
        }
        if (!"click type pick toggle show".Split(' ').Contains(verb))
        {
            Console.WriteLine("unknown command " + verb);
            return;
        }
        GameObject target = Find(rest, out string argument);
        if (target == null)
        {
            Console.WriteLine("no object at " + rest);
            return;
        }
        if (verb == "click")
            Use(target.GetComponentInChildren<Button>(), button => button.onClick.Invoke());
        else if (verb == "type")
            Use(target.GetComponentInChildren<InputField>(), field => field.text = argument);
        else if (verb == "toggle")
            Use(target.GetComponentInChildren<Toggle>(), toggle => toggle.isOn = argument == "on");
        else if (verb == "pick")
            Use(target.GetComponentInChildren<Dropdown>(), dropdown => Pick(dropdown, argument));
        else
            Show(target);
    }

    static void Use<T>(T control, Action<T> use) where T : Component
    {
        if (control == null)
            Console.WriteLine("no " + typeof(T).Name + " there");
        else
            use(control);
    }

    static void Pick(Dropdown dropdown, string option)
    {
        int index = dropdown.options.FindIndex(o => o.text == option);
        if (index < 0)
            Console.WriteLine("no option " + option);
        else
            dropdown.value = index;
    }

    // the longest leading words that name an object; the rest is the argument
    static GameObject Find(string rest, out string argument)
    {
        string[] words = rest.Split(' ');
        for (int i = words.Length; i > 0; i--)
        {
            GameObject found = GameObject.Find(string.Join(" ", words.Take(i)));
            if (found != null)
            {
                argument = string.Join(" ", words.Skip(i));
                return found;
            }
        }
        argument = "";
        return null;
    }

    static void Show(GameObject target)
    {
        foreach (Transform t in target.GetComponentsInChildren<Transform>())
        {
            string texts = t.GetComponent<Text>()?.text ?? t.GetComponent<TextMeshProUGUI>()?.text ?? t.GetComponent<InputField>()?.text ?? "";
            Dropdown dropdown = t.GetComponent<Dropdown>();
            if (dropdown != null)
                texts += "options: " + string.Join(", ", dropdown.options.Select(o => o.text)) + "; choice: " + (dropdown.options.Count > dropdown.value ? dropdown.options[dropdown.value].text : "");
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (texts != "" || group != null)
                Console.WriteLine(t.name + (group != null && group.alpha == 0 ? " [hidden]" : "") + ": " + texts);
        }
    }
}
