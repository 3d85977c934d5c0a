/*
 * Shows or hides this panel every frame by setting its CanvasGroup alpha. It takes the selected
 * PerMove dropdown option's text, looks up that move prefab in PerMoves.permoves, and sets alpha
 * to 1 only when the prefab contains the component that matches this panel's type. Otherwise alpha
 * is 0. Alpha changes only visibility, not whether the panel takes input.
 */
using Landfall.TABS;
using System;
using UnityEngine;

namespace Move_Editor.Script
{
    public class MoveEditor_ShowOn : MonoBehaviour
    {


        public void Update()
        {
            // With no options, options[value] would throw, so the update stops and the alpha keeps
            // its last value.
            if (editorCore.PerMove.GetComponentInChildren<UnityEngine.UI.Dropdown>().options.Count == 0)
                return;
            GameObject perMove = editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<UnityEngine.UI.Dropdown>().options[editorCore.PerMove.GetComponentInChildren<UnityEngine.UI.Dropdown>().value].text];
            if (perMove.GetComponentInChildren<UnitSpawner>() && type == Type.PerUnitSpawn)
            {
                this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                return;
            }
            if (perMove.GetComponentInChildren<SpawnObject>() && type == Type.PerObjectSpawn)
            {
                this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                return;
            }
            if (perMove.GetComponentInChildren<ScreenShake>() && type == Type.Screen)
            {
                this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                return;
            }
            if (perMove.GetComponentInChildren<DodgeMove>() && type == Type.Force)
            {
                this.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                return;
            }

            this.gameObject.GetComponent<CanvasGroup>().alpha = 0;




        }

        public MoveEditorCore editorCore;
        public Type type;
        /// <summary>
        /// Each value is paired with one component checked in Update: PerUnitSpawn with
        /// UnitSpawner, PerObjectSpawn with SpawnObject, Screen with ScreenShake, Force with
        /// DodgeMove.
        /// </summary>
        public enum Type
        {
            PerUnitSpawn = 0,
            PerObjectSpawn = 1,
            Screen = 2,
            Force =3
        }
    }
}
