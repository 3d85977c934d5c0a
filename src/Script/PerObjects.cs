/*
 * Builds the list of spawnable objects offered to the editor, plus a shared list of units.
 * PerObjects.Start collects objects from two sources: explosions, and the targets of every
 * SpawnObject. It keeps only GameObjects found among the MoveEditor.perObjects values and adds
 * each one under its display name to both perobjects and the dropdown, in the same order. PerUnits
 * does the same for unit blueprints listed in MoveEditor.perunits, storing them in a static map
 * that PerMoves and Save read directly.
 */
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Move_Editor.Script;

public class PerObjects : MonoBehaviour
{
    public Dictionary<string, GameObject> perobjects = new Dictionary<string, GameObject>();
    public MoveEditorCore editorCore;
    public void Start()
    {
        // FindObjectsOfTypeAll also returns inactive objects and assets, not only objects in the
        // scene.
        foreach(var go in Resources.FindObjectsOfTypeAll<Explosion>())
        {
            if (MoveEditor.perObjects.ContainsValue(go.gameObject))
            {
                var name = go.gameObject.name;
                if (editorCore.localizedTexts.ContainsKey(name)) name = editorCore.localizedTexts[name];
                if (perobjects.ContainsKey(name))
                {
                    while (perobjects.ContainsKey(name))
                    {
                        // Clashing display names in this pass get a "-" suffix, so a second
                        // "Blast" becomes "Blast-".
                        name = name + "-";
                    }
                }
                perobjects.Add(name, go.gameObject);
                this.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData() { text = name });
            }
        }
        foreach (var go in Resources.FindObjectsOfTypeAll<GameObject>())
        {
            if (go.GetComponentInChildren<SpawnObject>())
            {
                foreach (var s in go.GetComponentsInChildren<SpawnObject>())
                {
                    if (s.objectToSpawn && !string.IsNullOrEmpty(s.objectToSpawn.name))
                    {
                        var name = s.objectToSpawn.name;
                        if (editorCore.localizedTexts.ContainsKey(name)) name = editorCore.localizedTexts[name];
                        Debug.Log(name);
                        // Here a name already present is skipped rather than suffixed. This also
                        // drops repeats: every GameObject is enumerated, children included, so the
                        // same SpawnObject is reached from each of its ancestors.
                        if (!perobjects.ContainsKey(name)&&MoveEditor.perObjects.ContainsValue(s.objectToSpawn))
                        {

                            perobjects.Add(name, s.objectToSpawn);
                            this.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData() { text = name });
                        }
                    }
                }
            }
            
        }
    }
}
public class PerUnits : MonoBehaviour
{
    /// <summary>
    /// Static, so one map is shared by all PerUnits instances and read by PerMoves and Save without
    /// a reference.
    /// </summary>
    public static Dictionary<string, UnitBlueprint> units = new Dictionary<string, UnitBlueprint>();
    public MoveEditorCore editorCore;
    public void Start()
    {
        foreach (var u in Resources.FindObjectsOfTypeAll<UnitBlueprint>())
        {
            if (MoveEditor.perunits.ContainsValue(u))
            {
                var name = u.Entity.Name;
                if (editorCore.localizedTexts.ContainsKey(name)) name = editorCore.localizedTexts[name];
                if (units.ContainsKey(name))
                {
                    while (units.ContainsKey(name))
                    {
                        name = name + "-";
                    }
                }
                units.Add(name, u);
                this.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData() { text = name,image = u.Entity.SpriteIcon});
            }
        }
    }
}
