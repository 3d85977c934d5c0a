using System.Linq;
using Move_Editor.Script;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests
{
    static string[] Options(string path)
    {
        return Game.Find<Dropdown>(path).options.Select(o => o.text).ToArray();
    }

    [Fact]
    public void PickersListEnglishNamesAndFollowTheBaseMove()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Assert.Equal(new[] { "Fireball", "Summon Knight", "Dodge", "Stomp" }, Options("Canvas/Per Move"));
            Assert.Equal(new[] { "E_Fireball", "E_Blast" }, Options("Canvas/PerEx"));
            Assert.Equal(new[] { "Peasant", "Knight" }, Options("Canvas/PerUnits"));
            Game.Pick("Canvas/Per Move", "Summon Knight");
            Game.Type("Canvas/search (2)", "kni");
            Assert.Equal("Knight", Game.Choice("Canvas/PerUnits"));
            Game.Pick("Canvas/PerEx", "E_Blast");
            Game.Pick("Canvas/Per Move", "Summon Knight");
            Assert.Equal("Knight", Game.Choice("Canvas/PerUnits"));
            Game.Pick("Canvas/Per Move", "Fireball");
            Assert.Equal("E_Fireball", Game.Choice("Canvas/PerEx"));
            Game.NoException();
        });
    }

    [Fact]
    public void SearchNarrowsTheDropdown()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Game.Pick("Canvas/Per Move", "Summon Knight");
            Game.Type("Canvas/search (2)", "zzz");
            Assert.Contains("PerUnit:<color=red>NO</color>", Game.Panel());
            Game.Type("Canvas/search", "zzz");
            Assert.Contains("PerMove:<color=red>NO</color>", Game.Panel());
            Game.Type("Canvas/search (2)", "");
            Game.Pick("Canvas/Per Move", "Stomp");
            Game.Type("Canvas/search", "fIr");
            Assert.Equal(new[] { "Fireball" }, Options("Canvas/Per Move"));
            Assert.Equal("Fireball", Game.Find<Text>("Canvas/Per Move").text);
            Assert.Equal("Fireball", Game.Choice("Canvas/Per Move"));
            Game.Type("Canvas/search", "");
            Assert.Equal(new[] { "Fireball", "Summon Knight", "Dodge", "Stomp" }, Options("Canvas/Per Move"));
            Game.Type("Canvas/search (2)", "zzz");
            Assert.Empty(Options("Canvas/PerUnits"));
            Assert.Equal("", Game.Find<Text>("Canvas/PerUnits").text);
            Game.Type("Canvas/search (2)", "");
            Assert.Equal(new[] { "Peasant", "Knight" }, Options("Canvas/PerUnits"));
            Game.Pick("Canvas/Per Move", "Summon Knight");
            Game.Type("Canvas/search (2)", "kni");
            Assert.Equal("Knight", Game.Choice("Canvas/PerUnits"));
            Game.Type("Canvas/search (1)", "blast");
            Assert.Equal(new[] { "E_Blast" }, Options("Canvas/PerEx"));
            Game.NoException();
        });
    }

    [Fact]
    public void FieldsShowOnlyForMovesThatUseThem()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            var shown = new System.Collections.Generic.Dictionary<string, string[]>
            {
                ["Summon Knight"] = new[] { "Canvas/PerUnits", "Canvas/search (2)", "Canvas/Text (4)" },
                ["Fireball"] = new[] { "Canvas/PerEx", "Canvas/search (1)", "Canvas/Text (3)" },
                ["Stomp"] = new[] { "Canvas/SC", "Canvas/Text (8)" },
                ["Dodge"] = new[] { "Canvas/PDF", "Canvas/Text (5)" }
            };
            foreach (var move in shown)
            {
                Game.Pick("Canvas/Per Move", move.Key);
                foreach (string field in shown.Values.SelectMany(f => f))
                    Assert.Equal(move.Value.Contains(field) ? 1f : 0f, Game.Find<CanvasGroup>(field).alpha);
            }
            Game.NoException();
        });
    }

    [Fact]
    public void ColourPreviewTakesAllFourValues()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Game.Type("Canvas/RGB/R", "0.2");
            Game.Type("Canvas/RGB/G", "0.4");
            Game.Type("Canvas/RGB/B", "0.6");
            Assert.Equal(Color.white, Game.Find<Image>("Canvas/RGB").color);
            Game.Type("Canvas/RGB/A", "0.8");
            Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.8f), Game.Find<Image>("Canvas/RGB").color);
        });
    }

    [Fact]
    public void InfoPanelChecksTheIdAndShowsTheMove()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Assert.Contains("ID:(?,?)<color=red>Error ID!!!</color>", Game.Panel());
            foreach (var (mod, id, verdict) in new[] { ("7", "x", "Error ID!!!"), ("-2", "101", "Duplicate ID!!!"), ("7", "9", "Useable ID") })
            {
                Game.Type("Canvas/ModId", mod);
                Game.Type("Canvas/ID", id);
                Assert.Contains("ID:(" + mod + "," + id + ")", Game.Panel());
                Assert.Contains(verdict, Game.Panel());
            }
            Game.Type("Canvas/Name", "Blaze");
            Game.Type("Canvas/Damage", "40");
            Assert.StartsWith("Name:Blaze\n", Game.Panel());
            Assert.Contains("PerMove:Fireball<color=green>Useable Move</color>\nPerUnit:<color=red>NO</color>\nPerObject:E_Fireball<color=green>Useable Object</color>\nForce:<color=red>NO</color>\nCD:\nScreensShake:<color=red>NO</color>\nDamage:40\n", Game.Panel());
        });
    }

    [Fact]
    public void InfoPanelShowsLogLinesOneEveryThreeSeconds()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            ShowMove show = Game.Find<ShowMove>("Canvas/InFormationShow");
            show.Log("first");
            show.Log("second");
            Engine.Tick();
            Assert.EndsWith("Log:first", Game.Panel());
            Engine.Run(2.5f);
            Assert.EndsWith("Log:first", Game.Panel());
            Engine.Run(0.6f);
            Assert.EndsWith("Log:second", Game.Panel());
        });
    }
}
