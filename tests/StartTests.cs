using System.IO;
using System.Linq;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using Move_Editor;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PluginStartMakesEditorAndLoaderThatSurviveSceneLoads()
    {
        Game.Fresh(folder =>
        {
            Game.Start(folder);
            TABSSceneManager.LoadScene("MoveEditor", false);
            TABSSceneManager.LoadMainMenu();
            MoveEditor editor = Resources.FindObjectsOfTypeAll<MoveEditor>().Single();
            MoveLoader loader = Resources.FindObjectsOfTypeAll<MoveLoader>().Single();
            Assert.True(editor && loader);
            Assert.Equal("Editor-plugins", editor.gameObject.name);
            Assert.Equal("Loader", loader.gameObject.name);
            Assert.Equal(HideFlags.HideAndDontSave, loader.gameObject.hideFlags);
            Assert.Same(editor, EditorStart.moveeditor);
        });
    }

    [Fact]
    public void StartLoadsCustomMovesWithTheirSettings()
    {
        Game.Fresh(folder =>
        {
            Game.WriteMove(folder, "Firestorm", "\"ModID\"=7", "\"ID\"=1", "\"PerMove\"=MOVE_FIREBALL", "\"PerSpawn\"=E_Blast",
                "\"CD\"=1.5", "\"Damage\"=900", "\"SC\"=", "\"SetColor?\"=True", "\"UseParticle?\"=False", "\"Color\"=1,0,0,0.5");
            Game.WriteMove(folder, "Peasants", "\"ModID\"=7", "\"ID\"=2", "\"PerMove\"=MOVE_SUMMON", "\"PerUnitId\"=UNIT_PEASANT", "\"Damage\"=", "\"SC\"=", "\"SetColor?\"=False");
            Game.WriteMove(folder, "Lost", "\"ModID\"=7", "\"ID\"=3");
            Game.WriteMove(folder, "Tint", "\"ModID\"=7", "\"ID\"=4", "\"PerMove\"=MOVE_STOMP", "\"Color\"=0,0,1");
            Game.WriteMove(folder, "Ghosts", "\"ModID\"=7", "\"ID\"=5", "\"PerMove\"=MOVE_SUMMON", "\"PerUnitId\"=UNIT_NOBODY");
            Directory.CreateDirectory(Path.Combine(Game.Plugins(folder), "Moves", "Icons"));
            File.WriteAllBytes(Path.Combine(Game.Plugins(folder), "Moves", "Icons", "Firestorm.png"), new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 32, 0, 0, 0, 16 });
            Game.Start(folder);

            GameObject fire = Game.CombatMoves()[new DatabaseID(7, 1)];
            SpecialAbility ability = fire.GetComponentInChildren<SpecialAbility>();
            Assert.Equal("Firestorm", ability.Entity.Name);
            Assert.Equal("Custom", ability.tags.Single().value);
            Assert.Equal(true, Tool.GetField<CharacterItem>(ability, "m_showInEditor"));
            Assert.Equal(32, ability.Entity.SpriteIcon.texture.width);
            Assert.Equal(new Color(1, 0, 0, 0.5f), fire.GetComponent<Renderer>().materials[0].color);
            GameObject spawned = fire.GetComponent<SpawnObject>().objectToSpawn;
            Assert.Equal("E_Blast(Clone)", spawned.name);
            Assert.Equal(900, spawned.GetComponent<Explosion>().damage);
            Assert.Equal(300, MoveEditor.perObjects["E_Blast"].GetComponent<Explosion>().damage);
            EventCondition cooldown = fire.GetComponent<ConditionalEvent>().events[0].conditions[0];
            Assert.Equal(new[] { 1.5f, 1.5f, 1.5f, 0f }, new[] { cooldown.counter, cooldown.value, cooldown.cooldownRange, cooldown.extraRandomCooldown });
            Assert.Equal("MOVE_FIREBALL", MoveEditor.permoves["MOVE_FIREBALL"].GetComponent<SpecialAbility>().Entity.Name);

            GameObject peasants = Game.CombatMoves()[new DatabaseID(7, 2)];
            Assert.Equal("UNIT_PEASANT", peasants.GetComponent<UnitSpawner>().unitBlueprint.Entity.Name);
            string output = Game.Output.ToString();
            Assert.True(output.IndexOf("content refresh") < output.LastIndexOf("[MoveEditor:NorriRo]Peasants"));
            Assert.False(Game.CombatMoves().ContainsKey(new DatabaseID(7, 3)));
            Assert.Equal(new Color(0, 0, 1), Game.CombatMoves()[new DatabaseID(7, 4)].GetComponent<Renderer>().materials[0].color);
            Assert.Equal("UNIT_KNIGHT", Game.CombatMoves()[new DatabaseID(7, 5)].GetComponent<UnitSpawner>().unitBlueprint.Entity.Name);
            Assert.Equal(4, MoveEditor.moves.Count);
            Game.NoException();
        });
    }

    [Fact]
    public void StartWritesReferenceLists()
    {
        Game.Fresh(folder =>
        {
            Game.Start(folder);
            string path = Path.Combine(Game.Plugins(folder), "PerObjects");
            Assert.StartsWith("0\nMOVE_FIREBALL\n101\nCanUsePerObjectSpawn:true\n\n1\nMOVE_SUMMON\n102\nCanUsePerUnitSpawn:true\n\n2\nMOVE_DODGE\n103\nCanUsePerDodgeForce:true\n\n3\nMOVE_STOMP\n104\n",
                File.ReadAllText(Path.Combine(path, "perMoves.txt")));
            Assert.Equal("0\nE_Fireball\n\n1\nE_Blast\n\n", File.ReadAllText(Path.Combine(path, "perObjects.txt")));
            Assert.True(Directory.Exists(Path.Combine(Game.Plugins(folder), "Moves", "Icons")));
        });
    }
}
