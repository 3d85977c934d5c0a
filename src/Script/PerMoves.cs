/*
 * Fills a dropdown with the loaded special abilities listed in MoveEditor.permoves, keyed by
 * display name, and keeps the other pickers in step with the choice. Start builds the permoves map
 * and the dropdown options in the same order, then subscribes OnValueChanged. Selecting a move
 * looks up its GameObject by the option text. When that move spawns a known object or unit, the
 * object and unit dropdowns are moved to match it.
 */
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Move_Editor.Script;

public class PerMoves : MonoBehaviour
{
    public MoveEditorCore editorCore;
    public Dictionary<string, GameObject> permoves = new Dictionary<string,GameObject>();
    public void Start()
    {
        foreach (var s in Resources.FindObjectsOfTypeAll<SpecialAbility>())
        {
            if (!permoves.ContainsKey(s.Entity.Name)&&s.Entity.Name != ""&& MoveEditor.permoves.ContainsValue(s.gameObject))
            {
                var name = s.Entity.Name;
                if (editorCore.localizedTexts.ContainsKey(name)) name = editorCore.localizedTexts[name];
                // A localized text replaces the raw name when one exists. A name already taken
                // gets "-" appended until it is free, so two abilities both shown as "Leap" become
                // "Leap" and "Leap-".
                if (permoves.ContainsKey(name))
                {
                    while (permoves.ContainsKey(name))
                    {
                        name = name + "-";
                    }
                }
                permoves.Add(name,s.gameObject);
                this.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData() { text = name,image = s.Entity.SpriteIcon });
            }
        }
        this.GetComponentInChildren<Dropdown>().onValueChanged.AddListener(x => OnValueChanged(x));
    }
    private void OnValueChanged(int index)
    {
        Debug.Log(index);
        // Lookup is by option text, so the text must be a key in permoves; SearchMove only ever
        // fills the dropdown with such keys.
        var value = permoves[this.GetComponentInChildren<Dropdown>().options[index].text];
        if (value.GetComponentInChildren<SpawnObject>() && value.GetComponentInChildren<SpawnObject>().objectToSpawn && editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects.ContainsKey(value.GetComponentInChildren<SpawnObject>().objectToSpawn.name))
        {
            Debug.Log(value.GetComponentInChildren<SpawnObject>().objectToSpawn.name);
            editorCore.PerObjectToSpawnSearch.GetComponentInChildren<InputField>().text  = "";
            // The index is the key's position in perobjects, which follows the order in which
            // PerObjects.Start added the dropdown options, provided the dropdown holds the full
            // list.
            editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value = editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects.Keys.ToList().IndexOf(value.GetComponentInChildren<SpawnObject>().objectToSpawn.name);
        }
        if (value.GetComponentInChildren<UnitSpawner>()&& value.GetComponentInChildren<UnitSpawner>().unitBlueprint&& PerUnits.units.ContainsValue(value.GetComponentInChildren<UnitSpawner>().unitBlueprint))
        {
            Debug.Log(PerUnits.units.ToList()[PerUnits.units.Values.ToList().IndexOf(value.GetComponentInChildren<UnitSpawner>().unitBlueprint)].Key);
            editorCore.PerUnitSearch.GetComponentInChildren<InputField>().text = "";
            // Reverse lookup: the blueprint's position among Values gives its entry, and that
            // entry's Key is then found among Keys to get the dropdown index.
            editorCore.PerUnit.GetComponentInChildren<Dropdown>().value = PerUnits.units.Keys.ToList().IndexOf(PerUnits.units.ToList()[PerUnits.units.Values.ToList().IndexOf(value.GetComponentInChildren<UnitSpawner>().unitBlueprint)].Key);
        }
    }
}
