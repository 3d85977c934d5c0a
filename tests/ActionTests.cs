using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using Move_Editor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ActionTests
{
    static void FillFireball()
    {
        Game.Type("Canvas/Name", "Blaze");
        Game.Type("Canvas/ModId", "7");
        Game.Type("Canvas/ID", "9");
        Game.Type("Canvas/Damage", "500");
        Game.Type("Canvas/CD", "4");
        Game.Find<Toggle>("Canvas/SetColor?").isOn = true;
        foreach (var (part, value) in new[] { ("R", "0"), ("G", "1"), ("B", "0"), ("A", "1") })
            Game.Type("Canvas/RGB/" + part, value);
        Game.Pick("Canvas/PerEx", "E_Blast");
    }

    [Fact]
    public void SaveWritesTheMoveAndRegistersIt()
    {
        string folder = Game.NewFolder();
        Game.Fresh(folder =>
        {
            CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = culture;
            Game.Editor(folder);
            FillFireball();
            Game.Type("Canvas/RGB/G", "0,5");
            Game.Click("Canvas/Save");
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal(new[] { "\"Name\"=Blaze", "\"ModID\"=7", "\"ID\"=9", "\"PerMove\"=MOVE_FIREBALL", "\"PerSpawn\"=E_Blast", "\"PerUnitId\"=UNIT_PEASANT", "\"PerForce\"=",
                "\"CD\"=4", "\"Damage\"=500", "\"SC\"=", "\"SetColor?\"=True", "\"UseParticle?\"=True", "\"Color\"=0,0.5,0,1" },
                File.ReadAllLines(Path.Combine(Game.Plugins(folder), "Moves", "MyMoves", "Blaze.move")));
            Assert.Equal("Blaze", Game.CombatMoves()[new DatabaseID(7, 9)].GetComponentInChildren<SpecialAbility>().Entity.Name);
            Assert.EndsWith("Log:<color=green>Write Move Successfully!</color>\n", Game.Panel());
            Engine.Run(3.1f);
            Assert.EndsWith("Log:<color=green>Read Move Successfully!</color>\n", Game.Panel());
            Game.Type("Canvas/search", "zzz");
            Game.Type("Canvas/Name", "Nothing");
            Game.Click("Canvas/Save");
            Assert.Equal(new[] { "\"Name\"=Nothing", "\"ModID\"=7" }, File.ReadAllLines(Path.Combine(Game.Plugins(folder), "Moves", "MyMoves", "Nothing.move")).Take(2));
            Game.NoException();
        }, folder);
        Game.Fresh(folder =>
        {
            Game.Start(folder);
            Assert.Equal(500, Game.CombatMoves()[new DatabaseID(7, 9)].GetComponent<SpawnObject>().objectToSpawn.GetComponent<Explosion>().damage);
            Assert.Equal(new Color(0, 0.5f, 0, 1), Game.CombatMoves()[new DatabaseID(7, 9)].GetComponent<Renderer>().materials[0].color);
        }, folder);
    }

    [Fact]
    public void PlayFiresTheEditedMoveFromTheRedUnit()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            FillFireball();
            Game.Click("Canvas/Play");
            Transform red = GameObject.Find("RU").transform.GetChild(0);
            GameObject played = red.GetComponentInChildren<SpecialAbility>().gameObject;
            Assert.Same(red, played.transform.parent);
            Assert.Same(GameObject.Find("BU").GetComponentInChildren<Unit>().data, red.GetComponent<Unit>().data.targetData);
            Assert.Equal(500, played.GetComponent<SpawnObject>().objectToSpawn.GetComponent<Explosion>().damage);
            Assert.Equal(new Color(0, 1, 0, 1), played.GetComponent<Renderer>().materials[0].color);
            Assert.Equal(4, played.GetComponent<ConditionalEvent>().events[0].conditions[1].value);
            Assert.Contains("[TABS] MOVE_FIREBALL(Clone) fired by UNIT_PEASANT (Red) at UNIT_PEASANT (Blue), spawns E_Blast(Clone) damage 500", Game.Output.ToString());

            Game.Type("Canvas/Damage", "");
            Game.Pick("Canvas/PerEx", "E_Fireball");
            Game.Click("Canvas/Play");
            Game.Pick("Canvas/Per Move", "Stomp");
            Game.Click("Canvas/Play");
            foreach (GameObject prefab in new[] { MoveEditor.perObjects["E_Fireball"], MoveEditor.permoves["MOVE_STOMP"].GetComponent<AddObjectEffect>().EffectPrefab.gameObject })
                Assert.NotEqual(new Color(0, 1, 0, 1), prefab.GetComponent<ParticleSystemRenderer>().materials[0].color);

            Game.Find<Toggle>("Canvas/SetColor?").isOn = false;
            Game.Pick("Canvas/Per Move", "Dodge");
            Game.Type("Canvas/PDF", "2");
            Game.Click("Canvas/Play");
            Assert.Equal(2, red.GetComponentsInChildren<DodgeMove>().Single().forceMultiplier);
            Assert.Equal(4, red.GetComponentsInChildren<DodgeMove>().Single().GetComponent<ConditionalEvent>().events[0].conditions[1].value);
            Assert.True(GameObject.Find("ForceBox").transform.position.y > 0);
            Game.NoException();
        });
    }

    [Fact]
    public void DeleteRemovesPlayedMovesAndResetsTheScene()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Game.Type("Canvas/PDF", "1");
            Game.Click("Canvas/Play");
            Unit red = GameObject.Find("RU").GetComponentInChildren<Unit>();
            Unit blue = GameObject.Find("BU").GetComponentInChildren<Unit>();
            red.transform.position = new Vector3(9, 9, 9);
            blue.data.health = 1;
            Game.Find<Button>("Canvas/Delet").onClick.Invoke();
            Assert.Equal(GameObject.Find("ForceBoxPoint").transform.position, GameObject.Find("ForceBox").transform.position);
            Engine.Tick();
            Assert.Null(red.GetComponentInChildren<SpecialAbility>());
            Assert.Equal(GameObject.Find("RU").transform.position, red.transform.position);
            Assert.Equal(float.MaxValue, blue.data.health);
            Game.NoException();
        });
    }

    [Fact]
    public void ReloadReadsTheMovesAgain()
    {
        Game.Fresh(folder =>
        {
            Game.WriteMove(folder, "Peasants", "\"ModID\"=7", "\"ID\"=2", "\"PerMove\"=MOVE_SUMMON", "\"PerUnitId\"=UNIT_PEASANT", "\"Damage\"=", "\"SC\"=");
            Game.WriteMove(folder, "Sparks", "\"ModID\"=7", "\"ID\"=3", "\"PerMove\"=MOVE_STOMP", "\"Damage\"=5", "\"SC\"=2");
            Game.Editor(folder);
            GameObject before = Game.CombatMoves()[new DatabaseID(7, 2)];
            Game.WriteMove(folder, "Dash", "\"ModID\"=7", "\"ID\"=4", "\"PerMove\"=MOVE_DODGE", "\"PerForce\"=3");
            Game.Click("Canvas/ReLoad");
            Game.Click("Canvas/ReLoad");
            Assert.False(before);
            Assert.Equal("Peasants", Game.CombatMoves()[new DatabaseID(7, 2)].GetComponent<SpecialAbility>().Entity.Name);
            Assert.Equal(2, Game.CombatMoves()[new DatabaseID(7, 3)].GetComponent<AddScreensShake>().amount);
            Assert.Equal(3, Game.CombatMoves()[new DatabaseID(7, 4)].GetComponent<DodgeMove>().forceMultiplier);
            Assert.Equal(3, MoveEditor.moves.Count);
            Game.NoException();
        });
    }

    [Fact]
    public void CheckMoveOpensTheMovesFolderInTheHost()
    {
        string dir = AppContext.BaseDirectory;
        string stubs = dir;
        while (!File.Exists(Path.Combine(stubs, "stubs", "explorer.exe")))
            stubs = Path.GetDirectoryName(stubs);
        ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { Path.Combine(dir, "Host.dll"), Game.NewFolder() })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        start.Environment["PATH"] = Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
        Process host = Process.Start(start);
        host.StandardInput.Write("click Move Editor\nclick Canvas/CheckMove\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.Matches("\\[Explorer\\] /.*/BepInEx/plugins/Moves/MyMoves\n", output);
    }
}
