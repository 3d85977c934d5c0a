using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using DM;
using Landfall.TABS;
using Move_Editor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test body runs in a fresh load of the plug-in and the stand-in game, as one start of the game would.
public static class Game
{
    public static StringWriter Output;

    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("tabs").FullName;
    }

    public static void Fresh(Action<string> body, string folder = null)
    {
        string dir = Path.GetDirectoryName(typeof(Game).Assembly.Location);
        AssemblyLoadContext context = new FreshContext(dir);
        MethodBase method = context.LoadFromAssemblyPath(typeof(Game).Assembly.Location).ManifestModule.ResolveMethod(body.Method.MetadataToken);
        TextWriter console = Console.Out;
        try
        {
            method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType, true), new object[] { folder ?? NewFolder() });
        }
        catch (TargetInvocationException exception)
        {
            ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    class FreshContext : AssemblyLoadContext
    {
        string dir;

        public FreshContext(string dir) : base(true)
        {
            this.dir = dir;
        }

        protected override Assembly Load(AssemblyName name)
        {
            if (name.Name == "Stubs" || name.Name == "MoveEditor" || name.Name == "MoveEditor.Tests")
                return LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll"));
            return null;
        }
    }

    public static void Start(string folder)
    {
        Output = new StringWriter();
        Console.SetOut(Output);
        TABSGame.Start(folder, typeof(EditorStart).Assembly);
        Engine.Run(1f);
    }

    public static void Editor(string folder)
    {
        Start(folder);
        Click("Move Editor");
        Engine.Run(0.1f);
    }

    public static string Plugins(string folder)
    {
        return Path.Combine(folder, "BepInEx", "plugins");
    }

    public static void WriteMove(string folder, string name, params string[] lines)
    {
        Directory.CreateDirectory(Path.Combine(Plugins(folder), "Moves", "MyMoves"));
        File.WriteAllLines(Path.Combine(Plugins(folder), "Moves", "MyMoves", name + ".move"), new[] { "\"Name\"=" + name }.Concat(lines));
    }

    public static Dictionary<DatabaseID, GameObject> CombatMoves()
    {
        return (Dictionary<DatabaseID, GameObject>)Tool.GetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves");
    }

    public static T Find<T>(string path)
    {
        return GameObject.Find(path).GetComponentInChildren<T>();
    }

    public static void Click(string path)
    {
        Find<Button>(path).onClick.Invoke();
        Engine.Tick();
    }

    public static void Type(string path, string text)
    {
        Find<InputField>(path).text = text;
        Engine.Tick();
    }

    public static void Pick(string path, string option)
    {
        Dropdown dropdown = Find<Dropdown>(path);
        dropdown.value = dropdown.options.FindIndex(o => o.text == option);
        Engine.Tick();
    }

    public static string Choice(string path)
    {
        Dropdown dropdown = Find<Dropdown>(path);
        return dropdown.options[dropdown.value].text;
    }

    public static string Panel()
    {
        return GameObject.Find("Canvas/InFormationShow").transform.GetChild(1).GetComponent<Text>().text;
    }

    public static void NoException()
    {
        Assert.DoesNotContain("Exception", Output.ToString());
    }
}
