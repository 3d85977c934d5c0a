using System.Linq;
using Landfall.TABS;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    static void OneEditorButtonBeforeQuit()
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        Assert.Equal(new[] { "Sandbox", "Move Editor", "Quit" }, Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).name));
        Transform button = canvas.GetChild(1);
        Assert.Equal("Move Editor", button.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        Assert.Null(button.GetChild(0).GetComponent<LocalizeText>());
        Assert.Null(button.GetChild(0).GetComponent<MainMenuQuitGame>());
        Assert.NotNull(canvas.GetChild(2).GetChild(0).GetComponent<MainMenuQuitGame>());
    }

    [Fact]
    public void MainMenuGetsMoveEditorButtonThatOpensTheEditor()
    {
        Game.Fresh(folder =>
        {
            Game.Start(folder);
            OneEditorButtonBeforeQuit();
            Game.Click("Move Editor");
            Assert.NotNull(GameObject.Find("Canvas/Save"));
            Assert.Contains("[TABS] time state: 1, 0.358, True\n[TABS] game state: none", Game.Output.ToString());
        });
    }

    [Fact]
    public void EditorSceneWiresControlsAndTwoUnits()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Assert.All(GameObject.Find("RU").GetComponentInChildren<Unit>().data.allRigs.AllRigs, r => Assert.False(r.isKinematic));
            Engine.Run(1f);
            MoveEditorCore core = Resources.FindObjectsOfTypeAll<MoveEditorCore>().Single();
            foreach (var field in typeof(MoveEditorCore).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                Assert.True((GameObject)field.GetValue(core), field.Name);
            Assert.NotNull(core.ForceBox.GetComponent<Rigidbody>());
            foreach (var (point, team) in new[] { (core.RU, Team.Red), (core.BU, Team.Blue) })
            {
                Unit unit = point.transform.GetChild(0).GetComponent<Unit>();
                Assert.Equal(team, unit.team);
                Assert.Equal(float.MaxValue, unit.data.health);
                Assert.Equal(float.MaxValue, unit.data.maxHealth);
                Assert.All(unit.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
                Assert.All(unit.data.allRigs.AllRigs, r => Assert.True(r.isKinematic));
                Assert.Same(unit, Move_Editor.Tool.GetField(unit.holdingHandler, "unit"));
                Assert.Same(unit.GetComponentInChildren<HandRight>().GetComponent<Rigidbody>(), Move_Editor.Tool.GetField(unit.holdingHandler, "rightHand"));
                Assert.Same(unit.GetComponentInChildren<HandLeft>().transform, Move_Editor.Tool.GetField(unit.holdingHandler, "leftHandTransform"));
                Assert.Same(unit.GetComponentInChildren<Torso>().GetComponent<Rigidbody>(), Move_Editor.Tool.GetField(unit.holdingHandler, "torso"));
            }
            Game.NoException();
        });
    }

    [Fact]
    public void ExitReturnsToMenuWithOneEditorButton()
    {
        Game.Fresh(folder =>
        {
            Game.Editor(folder);
            Game.Click("Canvas/Exit");
            OneEditorButtonBeforeQuit();
            Game.Click("Move Editor");
            Game.Click("Canvas/Exit");
            OneEditorButtonBeforeQuit();
            Game.NoException();
        });
    }
}
