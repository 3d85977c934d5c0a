/*
 * Filters a picker dropdown to the keys that match a search text. SearchObject reads
 * PerObjects.perobjects and SearchMove reads PerMoves.permoves, each from its dropdownper object,
 * and both run the same steps. Every call rebuilds the options from scratch, so the full list
 * returns when the text is cleared.
 */
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Move_Editor.Script;

public class SearchObject : MonoBehaviour
{
    public GameObject dropdownper;
    public void OnValueChanged(string value)
    {
        List<string> list = new List<string>();
        foreach (string key in dropdownper.GetComponentInChildren<PerObjects>().perobjects.Keys)
        {
            // Upper-casing both sides makes the match case-insensitive, e.g. "fire" finds "Big
            // Fire". An empty value is contained in every key, so all keys come back.
            if (key.ToUpper().Contains(value.ToUpper()))
            {
                list.Add(key);
            }
        }
        dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Clear();
        if (list.Count == 0)
        {
            // With no match the options stay empty and the caption child's text is cleared. Code
            // that reads the options must check Count first, as Save does.
            dropdownper.transform.GetChild(0).GetComponent<Text>().text = "";
            return;
        }
        dropdownper.transform.GetChild(0).GetComponent<Text>().text = list[0];
        foreach (string item in list)
        {
            dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData
            {
                text = item
            });
        }
        // Selects the first match, the same entry just written to the caption.
        dropdownper.gameObject.GetComponentInChildren<Dropdown>().value = 0;
    }
}
public class SearchMove : MonoBehaviour
{
    public GameObject dropdownper;
    public void OnValueChanged(string value)
    {
        List<string> list = new List<string>();
        foreach (string key in dropdownper.GetComponentInChildren<PerMoves>().permoves.Keys)
        {
            // Same case-insensitive substring test as SearchObject, applied to the move keys; an
            // empty search lists every move again.
            if (key.ToUpper().Contains(value.ToUpper()))
            {
                list.Add(key);
            }
        }
        dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Clear();
        if (list.Count == 0)
        {
            dropdownper.transform.GetChild(0).GetComponent<Text>().text = "";
            return;
        }
        dropdownper.transform.GetChild(0).GetComponent<Text>().text = list[0];
        foreach (string item in list)
        {
            dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Add(new Dropdown.OptionData
            {
                text = item
            });
        }
        dropdownper.gameObject.GetComponentInChildren<Dropdown>().value = 0;
    }
}
