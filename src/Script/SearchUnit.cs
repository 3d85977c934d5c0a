/*
 * Filters the PerUnits.units names by a search string and rebuilds a Dropdown's options from the
 * matches, keeping the dropdown's caption in step with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Move_Editor.Script
{
    public class SearchUnit : MonoBehaviour
    {
        public GameObject dropdownper;
        public void OnValueChanged(string value)
        {
            List<string> keys = new List<string>();
            // Matching is a case-insensitive substring test done by upper-casing both sides, so an
            // empty search matches every key.
            foreach (string key in PerUnits.units.Keys)
                if (key.ToUpper().Contains(value.ToUpper()))
                    keys.Add(key);
            dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Clear();
            if (keys.Count == 0)
            {
                // With no matches the options stay empty and the caption text under child 0 is
                // blanked.
                dropdownper.transform.GetChild(0).GetComponent<Text>().text = "";
                return;
            }
            // The caption is written by hand to show the first match, which the value of 0 set
            // below selects.
            dropdownper.transform.GetChild(0).GetComponent<Text>().text = keys[0];
            foreach (string key in keys)
            {
                Dropdown.OptionData optionData = new Dropdown.OptionData();
                optionData.text = key;
                dropdownper.gameObject.GetComponentInChildren<Dropdown>().options.Add(optionData);
            }
            dropdownper.gameObject.GetComponentInChildren<Dropdown>().value = 0;
        }
    }
}
