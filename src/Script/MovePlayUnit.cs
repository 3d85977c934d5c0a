/*
 * Hooks up a unit's HoldingHandler to the Unit and body parts found under this object, using a
 * coroutine started once in Start. The coroutine first waits until the handler's "unit" field
 * reads null and then sets that field to the child Unit. It then waits for a HandRight to appear
 * before filling the hand, hand-transform and torso fields by name through Tool.SetField.
 */
using Landfall.TABS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Move_Editor.Script
{
    public class MovePlayUnit : MonoBehaviour
    {
        private void Start()
        {
            // The coroutine is started by its method name as a string, so renaming
            // SetUpHoldingHandler breaks this call without any compile error.
            StartCoroutine("SetUpHoldingHandler");
        }

        private IEnumerator SetUpHoldingHandler()
        {
                yield return new WaitUntil(HoldingHandlerHasNoUnit);
                HoldingHandler holdhand = this.GetComponentInChildren<Unit>().holdingHandler;
                Debug.Log(holdhand.gameObject.transform.root.GetComponent<Unit>());
                Tool.SetField(holdhand, "unit", this.GetComponentInChildren<Unit>());
                // Only HandRight is waited for; HandLeft and Torso are read below without waiting,
                // so they must already exist by the time HandRight appears.
                yield return new WaitUntil(() => this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<HandRight>() != null);
                Debug.Log("6");
                Tool.SetField(holdhand, "rightHandTransform", this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<HandRight>().transform);
                Tool.SetField(holdhand, "leftHandTransform", this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<HandLeft>().transform);
                Tool.SetField(holdhand, "rightHand", this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<HandRight>().GetComponentInChildren<Rigidbody>());
                Tool.SetField(holdhand, "leftHand", this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<HandLeft>().GetComponentInChildren<Rigidbody>());
                Tool.SetField(holdhand, "torso", this.GetComponentInChildren<Unit>().holdingHandler.GetComponentInChildren<Torso>().GetComponentInChildren<Rigidbody>());

        }
        
        bool HoldingHandlerHasNoUnit()
        {
            return Tool.GetField<HoldingHandler>(this.GetComponentInChildren<Unit>().holdingHandler, "unit") == null;
        }
        
        
    }
}
