/*
 * Rebuilds a rich-text summary of the move being edited on every frame, reading the fields on
 * editorCore, and writes it to the Text under this object's second child. Each field shows its
 * value, or a red "NO" when its panel's CanvasGroup alpha is 0 or its dropdown is empty. IDs and
 * the selected move and object also get a green or red verdict. Messages passed to Log are kept in
 * a list and shown at the bottom one at a time, moving on every 3 seconds and holding on the last
 * one.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DM;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.UI;

namespace Move_Editor.Script
{
    public class ShowMove : MonoBehaviour
    {
        public MoveEditorCore editorCore;

        private List<string> Logs;

        /// <summary>
        /// Seconds left before the shown log entry may advance, counted down by frame time in
        /// Update.
        /// </summary>
        private float ShowCD;

        /// <summary>
        /// Position in Logs of the entry now shown; it only grows and never goes past the last
        /// entry.
        /// </summary>
        private int index;
        
        /// <summary>
        /// Wraps text in a Unity rich-text color tag, which shows as red in a Text that has rich
        /// text enabled.
        /// </summary>
        public string RedText(string text)
        {
            return "<color=red>" + text + "</color>";
        }
        public void Update()
        {
            string Move = "";
            Move += "Name:"+((editorCore.Name.GetComponentInChildren<InputField>().text == null)
                ? "\n"
                : (editorCore.Name.GetComponentInChildren<InputField>().text + "\n"));
            // No newline follows the closing parenthesis, so the verdict below lands on the same
            // line; for ModID "5" and an empty ID this gives "ID:(5,?)" followed by a red "Error
            // ID!!!".
            Move += "ID:(" + (string.IsNullOrEmpty(editorCore.ModID.GetComponentInChildren<InputField>().text) ? "?," : (editorCore.ModID.GetComponentInChildren<InputField>().text+",")) + (string.IsNullOrEmpty(editorCore.ID.GetComponentInChildren<InputField>().text)?"?)":(editorCore.ID.GetComponentInChildren<InputField>().text+")"));
            if (string.IsNullOrEmpty(editorCore.ModID.GetComponentInChildren<InputField>().text) ||
                string.IsNullOrEmpty(editorCore.ID.GetComponentInChildren<InputField>().text))
                Move += RedText("Error ID!!!") + "\n";
            if(!(string.IsNullOrEmpty(editorCore.ModID.GetComponentInChildren<InputField>().text) ||
                 string.IsNullOrEmpty(editorCore.ID.GetComponentInChildren<InputField>().text)))
            {
                int modId = 0;
                int moveId = 0;
                // Both fields must parse as Int32; text such as "abc", or a number outside int
                // range, fails here and falls through to the Error ID branch.
                if (Int32.TryParse(editorCore.ModID.GetComponentInChildren<InputField>().text, out modId) && Int32.TryParse(editorCore.ID.GetComponentInChildren<InputField>().text, out moveId))
                {
                    DatabaseID key = new DatabaseID(modId,moveId);
                    // Reads the private m_combatMoves dictionary of the LandfallContentDatabase by
                    // reflection, so a key already present means another combat move uses this ID
                    // pair.
                    Dictionary<DatabaseID, GameObject> dictionary = (Dictionary<DatabaseID, GameObject>)typeof(LandfallContentDatabase).GetField("m_combatMoves",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ContentDatabase.Instance().LandfallContentDatabase);
                    if (dictionary.ContainsKey(key))
                        Move += RedText("Duplicate ID!!!") + "\n";
                    else
                    {
                        Move += "<color=green>Useable ID</color>\n";
                    }
                }
                else
                {
                    Move += RedText("Error ID!!!") + "\n";
                }
            }
            if(editorCore.PerMove.GetComponentInChildren<Dropdown>().options.Count==0)
            Move +="PerMove:"+ RedText("NO") +"\n";
            else
            Move += "PerMove:" + (editorCore.localizedTexts.ContainsKey(editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text].GetComponentInChildren<Landfall.TABS.UnitEditor.SpecialAbility>().Entity.Name) ? (editorCore.localizedTexts[editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text].GetComponentInChildren<Landfall.TABS.UnitEditor.SpecialAbility>().Entity.Name]) : (editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text].GetComponentInChildren<Landfall.TABS.UnitEditor.SpecialAbility>().Entity.Name))+(MoveEditor.permoves.ContainsValue(editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text])? "<color=green>Useable Move</color>":RedText("Errror Move")) +"\n" ;
            // The option text is used directly as a PerUnits.units key below, so this dropdown
            // must hold only those keys.
            if(editorCore.PerUnit.GetComponentInChildren<CanvasGroup>().alpha==0||editorCore.PerUnit.GetComponentInChildren<Dropdown>().options.Count==0)
            Move +="PerUnit:"+ RedText("NO") +"\n";
            else
            Move +="PerUnit:"+ (editorCore.localizedTexts.ContainsKey(PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text].Entity.Name)? (editorCore.localizedTexts[PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text].Entity.Name]) :(PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text].Entity.Name))+"\n";
            if(editorCore.PerObjectToSpawn.GetComponentInChildren<CanvasGroup>().alpha==0||editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options.Count==0)
            Move +="PerObject:"+ RedText("NO") +"\n";
            else
            Move +="PerObject:"+ (editorCore.localizedTexts.ContainsKey(editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text].name)? (editorCore.localizedTexts[editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text].name]) :(editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text].name))+(MoveEditor.perObjects.ContainsValue(editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text])?"<color=green>Useable Object</color>":RedText("Error Object"))+"\n";
            // Force, CD, ScreensShake and Damage all follow one pattern: NO when the panel is
            // hidden, otherwise the raw input text with no parsing or range check.
            if(editorCore.Force.GetComponentInChildren<CanvasGroup>().alpha==0)
            Move +="Force:"+ RedText("NO") +"\n";
            else
            Move +="Force:"+ ((editorCore.Force.GetComponentInChildren<InputField>().text == null)
                    ? "\n"
                    : (editorCore.Force.GetComponentInChildren<InputField>().text + "\n"));
            if(editorCore.CD.GetComponentInChildren<CanvasGroup>().alpha==0)
            Move +="CD:"+ RedText("NO") +"\n";
            else
            Move +="CD:"+ ((editorCore.CD.GetComponentInChildren<InputField>().text == null)
                    ? "\n"
                    : (editorCore.CD.GetComponentInChildren<InputField>().text + "\n"));
            if(editorCore.ScreenSh.GetComponentInChildren<CanvasGroup>().alpha==0)
            Move +="ScreensShake:"+ RedText("NO") +"\n";
            else
            Move +="ScreensShake:"+ ((editorCore.ScreenSh.GetComponentInChildren<InputField>().text == null)
                    ? "\n"
                    : (editorCore.ScreenSh.GetComponentInChildren<InputField>().text + "\n"));
            if(editorCore.Damage.GetComponentInChildren<CanvasGroup>().alpha==0)
            Move +="Damage:"+ RedText("NO") +"\n";
            else
            Move +="Damage:"+ ((editorCore.Damage.GetComponentInChildren<InputField>().text == null)
                    ? "\n"
                    : (editorCore.Damage.GetComponentInChildren<InputField>().text + "\n"));
            if(Logs!=null&&Logs.Count>0)
            {
                ShowCD -= Time.deltaTime;
                // When the timer runs out, the display steps to the next entry if there is one; at
                // the last entry only the timer resets, so that entry stays shown. With two
                // entries, Logs[0] shows for about 3 seconds, and then Logs[1] stays until a third
                // message is added.
                if (ShowCD <= 0 && Logs.Count>index+1)
                {
                    ShowCD = 3;
                    index += 1;
                }else if (ShowCD <= 0 && Logs.Count<=index+1)
                {
                    ShowCD = 3;
                }
                Move +="Log:"+ Logs[index];
            }

            // The whole text is overwritten on every frame, so anything written there from
            // elsewhere is replaced.
            this.transform.GetChild(1).GetComponentInChildren<Text>().text = Move;
        }

        void Start()
        {
            // The timer only runs down once Logs has an entry, so the first message gets its full
            // 3 seconds however late it arrives.
            this.index = 0;
            this.ShowCD = 3;
            Logs = new List<string>();
        }

        public void Log(string log)
        {
            // Messages build up without limit, and each one waits its turn of about 3 seconds
            // behind the earlier ones.
            Logs.Add(log);
        }
    }
}
