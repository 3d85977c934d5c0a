/*
 * Writes the editor's current fields to a .move text file and at once reads it back to check it.
 * Start wires the button to SaveMove, which writes one "Key"=value line per setting under
 * Moves/MyMoves in the BepInEx plugin folder and closes the file. It then parses the file through
 * ReaderTexttoJson and passes the result to EditorStart.moveeditor.ReadMoveCanlog, reporting
 * success or failure in the ShowMove log. Dropdown choices are stored as underlying game names,
 * not as the display text the user sees.
 */
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
namespace Move_Editor.Script;

public class Save : MonoBehaviour
{
    public MoveEditorCore editorCore;
    public void Start()
    {
        this.GetComponentInChildren<Button>().onClick.AddListener(() => SaveMove());
    }
    public void SaveMove()
    {
        // Both folder levels are created before the file, because File.CreateText fails when its
        // folder is missing.
        if (!Directory.Exists(Path.Combine(BepInEx.Paths.PluginPath, "Moves"))) Directory.CreateDirectory(Path.Combine(BepInEx.Paths.PluginPath, "Moves"));
        if (!Directory.Exists(Path.Combine(BepInEx.Paths.PluginPath, "Moves", "MyMoves"))) Directory.CreateDirectory(Path.Combine(BepInEx.Paths.PluginPath, "Moves", "MyMoves"));
        // The file name comes from the Name field. An existing file of that name is overwritten,
        // and an empty name gives a file called only ".move".
        StreamWriter sw = System.IO.File.CreateText(Path.Combine(BepInEx.Paths.PluginPath, "Moves", "MyMoves", editorCore.Name.GetComponentInChildren<InputField>().text + ".move"));
        Debug.Log("CreateText:" + editorCore.Name.GetComponentInChildren<InputField>().text + ".move");
        if (editorCore.Name.GetComponentInChildren<InputField>().text != null)
        {
            sw.WriteLine("\"Name\"=" + editorCore.Name.GetComponentInChildren<InputField>().text);
            Debug.Log("SetName:"+editorCore.Name.GetComponentInChildren<InputField>().text);
        }
        if (editorCore.ModID.GetComponentInChildren<InputField>().text != null)
        {
            sw.WriteLine("\"ModID\"=" + editorCore.ModID.GetComponentInChildren<InputField>().text);
            Debug.Log("SetModID:" + editorCore.ModID.GetComponentInChildren<InputField>().text);
        }
        if (editorCore.ID.GetComponentInChildren<InputField>().text != null) 
        {
            sw.WriteLine("\"ID\"=" + editorCore.ID.GetComponentInChildren<InputField>().text);
            Debug.Log("SetID:"+ editorCore.ID.GetComponentInChildren<InputField>().text);
        }
        // The Count check guards the index: the search filter can leave the dropdown with no
        // options, and options[value] would then be out of range.
        if (editorCore.PerMove.GetComponentInChildren<Dropdown>().options.Count > 0 && editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text != null)
        {
            // The display text maps back through permoves to the ability, and its raw Entity.Name
            // is written, so localized names and "-" suffixes never reach the file.
            sw.WriteLine("\"PerMove\"=" + editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text].GetComponentInChildren<SpecialAbility>().Entity.Name);
            Debug.Log("SetPerMove:" + editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text].GetComponentInChildren<SpecialAbility>().Entity.Name);
        }
        if (editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options.Count > 0 && editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text != null)
        {
            // Writes the GameObject's own name, not the display key shown in the dropdown.
            sw.WriteLine("\"PerSpawn\"=" + editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text].name);
            Debug.Log("SetPerSpawn:" + editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text);
        }
        if (editorCore.PerUnit.GetComponentInChildren<Dropdown>().options.Count > 0 && editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text != null) 
        {
            // PerUnits.units is static, so it is read directly here rather than through the
            // PerUnit object.
            sw.WriteLine("\"PerUnitId\"=" + PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text].Entity.Name);
            Debug.Log("SetPerUnitId:" + PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text].Entity.Name);
        }
        if (editorCore.Force.GetComponentInChildren<InputField>().text != null) 
        {
            sw.WriteLine("\"PerForce\"=" + editorCore.Force.GetComponentInChildren<InputField>().text);
            Debug.Log("SetPerForce:" + editorCore.Force.GetComponentInChildren<InputField>().text);
        }
        if (editorCore.CD.GetComponentInChildren<InputField>().text != null)
        {
            sw.WriteLine("\"CD\"=" + editorCore.CD.GetComponentInChildren<InputField>().text);
            Debug.Log("SetCD:"+ editorCore.CD.GetComponentInChildren<InputField>().text);
        }
        if (editorCore.Damage.GetComponentInChildren<InputField>().text != null)
        {
            sw.WriteLine("\"Damage\"=" + editorCore.Damage.GetComponentInChildren<InputField>().text);
            Debug.Log("SetDamage:" + editorCore.Damage.GetComponentInChildren<InputField>().text);
        }
        if (editorCore.ScreenSh.GetComponentInChildren<InputField>().text != null)
        {
            sw.WriteLine("\"SC\"=" + editorCore.ScreenSh.GetComponentInChildren<InputField>().text);
            Debug.Log("SetSC:" + editorCore.ScreenSh.GetComponentInChildren<InputField>().text);
        }
        #region Color
            // Both flags are written on every save, as "True" or "False" from bool.ToString,
            // whatever the toggle states.
            sw.WriteLine("\"SetColor?\"="+editorCore.setColor.GetComponentInChildren<Toggle>().isOn.ToString());
            sw.WriteLine("\"UseParticle?\"="+editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn.ToString());
        Debug.Log("SetColor?:" + editorCore.setColor.GetComponentInChildren<Toggle>().isOn.ToString());
        if (editorCore.setColor.GetComponentInChildren<Toggle>().isOn)
        {
            // Components are formatted with the invariant culture, so the decimal mark is always
            // "." and the commas only separate values, e.g. "Color"=1,0.5,0,1.
            sw.WriteLine("\"Color\"=" + editorCore.RGB.GetComponent<Image>().color.r.ToString(CultureInfo.InvariantCulture) + "," + editorCore.RGB.GetComponent<Image>().color.g.ToString(CultureInfo.InvariantCulture) + "," + editorCore.RGB.GetComponent<Image>().color.b.ToString(CultureInfo.InvariantCulture) + "," + editorCore.RGB.GetComponent<Image>().color.a.ToString(CultureInfo.InvariantCulture));
            Debug.Log("SetColor:" + editorCore.RGB.GetComponent<Image>().color.ToString());
        }
        #endregion
        // Closing flushes the buffered writer; without it the read-back below could see a partial
        // or empty file.
        sw.Close();
        editorCore.InformationShow.GetComponentInChildren<ShowMove>().Log("<color=green>Write Move Successfully!</color>\n");
        StreamReader reader = new StreamReader(Path.Combine(BepInEx.Paths.PluginPath, "Moves", "MyMoves", editorCore.Name.GetComponentInChildren<InputField>().text + ".move"));
        // The file is parsed and the reader released before ReadMoveCanlog runs, which receives
        // only the parsed result.
        ReaderTexttoJson json = new ReaderTexttoJson(reader);
        reader.Close();
        // Only this result decides which message is logged; the written file stays on disk either
        // way.
        if (EditorStart.moveeditor.ReadMoveCanlog(json))
        {
            editorCore.InformationShow.GetComponentInChildren<ShowMove>().Log("<color=green>Read Move Successfully!</color>\n");
        }
        else
        {
            editorCore.InformationShow.GetComponentInChildren<ShowMove>().Log("<color=red>[Error]Can't Find the Per Move :(</color>\n");
        }
        
        Debug.Log("Save and Read Successfully !");
    }
}
