/*
 * Resets the test scene when the child Button is clicked: ForceBox goes back to ForceBoxPoint's
 * pose, children of RU's first child that hold a SpecialAbility are destroyed, both units return
 * to their roots, and their health is set to float.MaxValue.
 */
using System;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using UnityEngine;
using UnityEngine.UI;

namespace Move_Editor.Script
{
    public class Delet : MonoBehaviour
    {
        public MoveEditorCore editorCore;
        // Use this for initialization
        public void Start()
        {

            this.GetComponentInChildren<Button>().onClick.AddListener(delegate { DeletMove(); });
        }

        public void DeletMove()
        {
            editorCore.ForceBox.transform.position = editorCore.ForceBoxPoint.transform.position;
            editorCore.ForceBox.transform.rotation = editorCore.ForceBoxPoint.transform.rotation;
            // Object.Destroy is deferred to the end of the frame, so childCount and the child
            // indices stay fixed while this loop runs.
            for (int i = 0; i < editorCore.RU.transform.GetChild(0).childCount; i++)
            {
                if (editorCore.RU.transform.GetChild(0).GetChild(i).GetComponentInChildren<SpecialAbility>())
                    UnityEngine.Object.Destroy(editorCore.RU.transform.GetChild(0).GetChild(i).gameObject);
            }
            editorCore.RU.transform.GetChild(0).position = editorCore.RU.transform.position;
            editorCore.BU.transform.GetChild(0).position = editorCore.BU.transform.position;
            // float.MaxValue health keeps the units from reaching zero health under a replayed
            // move's damage.
            editorCore.RU.GetComponentInChildren<Unit>().data.health = float.MaxValue;
            editorCore.BU.GetComponentInChildren<Unit>().data.health = float.MaxValue;
        }
    }
}
