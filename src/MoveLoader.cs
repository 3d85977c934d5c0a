/*
 * Hooks scene loading to do two jobs. In a scene whose name contains MoveEditor, it builds a
 * hidden MoveEditorCore, spawns one red and one blue unit from the first blueprint, gives them
 * maximal health, hides them and freezes their physics a second later. In a menu scene, it clones
 * the Quit button into a Move Editor button that loads that scene. DeepCopyOf is a separate
 * reflection copy of members between two objects.
 */
using Landfall.TABS;
using Landfall.TABS.GameState;
using Landfall.TABS.Services;
using Move_Editor;
using Move_Editor.Script;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoveLoader : MonoBehaviour
{
    public GameObject? UI;

    //监听是否加载
    public MoveLoader()
    {
        SceneManager.sceneLoaded += SceneLoaded;
    }

    //场景加载事件监听
    public void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (scene.name.Contains("MoveEditor"))
        {
            //玩家单位和敌方单位生成部分
            GameObject gameObject = new GameObject();
            gameObject.name = "MoveEditorCore";
            gameObject.hideFlags = HideFlags.HideAndDontSave;
            MoveEditorCore editorCore = gameObject.AddComponent<MoveEditorCore>();
            editorCore.Init();
            List<UnitBlueprint> bluePrints = new List<UnitBlueprint>(DM.ContentDatabase.Instance().LandfallContentDatabase.GetUnitBlueprints());
            // Both sides use bluePrints[0], the first blueprint in the database list, placed at
            // the position and rotation of editorCore.RU and editorCore.BU. An empty list would
            // throw here.
            var redUnits = bluePrints[0].Spawn(editorCore.RU.transform.position, editorCore.RU.transform.rotation, team: Team.Red);
            var blueUnits = bluePrints[0].Spawn(editorCore.BU.transform.position, editorCore.BU.transform.rotation, team: Team.Blue);
            Landfall.TABS.Unit unitF = redUnits[0].GetComponentInChildren<Landfall.TABS.Unit>();
            Landfall.TABS.Unit unitE = blueUnits[0].GetComponentInChildren<Landfall.TABS.Unit>();
            unitF.gameObject.transform.SetParent(editorCore.RU.transform);
            unitF.data.maxHealth= float.MaxValue;
            unitF.data.health = float.MaxValue;
            unitF.gameObject.AddComponent<MovePlayUnit>();
            unitE.gameObject.transform.SetParent(editorCore.BU.transform);
            unitE.data.maxHealth = float.MaxValue;
            unitE.data.health = float.MaxValue;
            unitE.gameObject.AddComponent<MovePlayUnit>();
            // Renderers are disabled, not destroyed, so the units stay in the scene but unseen.
            foreach (var renderer in unitF.gameObject.GetComponentsInChildren<Renderer>())
            {
                renderer.enabled = false;
            }
            foreach (var renderer in unitE.gameObject.GetComponentsInChildren<Renderer>())
            {
                renderer.enabled = false;
            }
            // This local coroutine captures unitF and unitE. WaitForSeconds counts scaled time, so
            // a time scale of zero holds it back. After the wait, every rigidbody in both rigs
            // becomes kinematic, so physics no longer moves the bodies.
            IEnumerator WaitTime()
            {
                yield return new WaitForSeconds(1f);
                foreach (var rigidbody in unitF.data.allRigs.AllRigs)
                {
                    rigidbody.isKinematic = true;
                }
                foreach (var rigidbody in unitE.data.allRigs.AllRigs)
                {
                    rigidbody.isKinematic = true;
                }
            }
            StartCoroutine(WaitTime());
        }
        // Lower-casing makes this check case-insensitive. The two checks are independent, so a
        // name containing both words runs both branches.
        if (scene.name.ToLower().Contains("menu"))
        {
            GameObject? canvas = GameObject.Find("Canvas");
            if (canvas != null)
            {
                Button[] buttons = canvas.GetComponentsInChildren<Button>();
                foreach (var button in buttons)
                {
                    if (button.gameObject.name == "Quit" && GameObject.Find("Move Editor") == null)
                    {
                        GameObject editorButton = Instantiate(button.gameObject);
                        editorButton.name = "Move Editor";
                        editorButton.transform.parent = button.transform.parent;
                        // The clone was just parented as the last child, so giving it Quit's index
                        // inserts it at Quit's place and pushes Quit down by one.
                        editorButton.transform.SetSiblingIndex(button.transform.GetSiblingIndex());
                        Component label = editorButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
                        label.GetComponent<LocalizeText>().LocaleID = "Move Editor";
                        UnityEngine.Object.DestroyImmediate(label.GetComponent<LocalizeText>());
                        UnityEngine.Object.DestroyImmediate(label.GetComponent<MainMenuQuitGame>());
                        editorButton.GetComponent<Button>().onClick.RemoveAllListeners();
                        editorButton.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // The click loads the MoveEditor scene, which triggers the first
                            // branch above. It then sets the time service state and enters the
                            // none game state.
                            TABSSceneManager.LoadScene("MoveEditor", false);
                            ServiceLocator.GetService<ITimeService>().SetState(1f, 0.358f, true);
                            ServiceLocator.GetService<GameStateManager>().EnterNoneState();
                        });
                        
                    }
                }
            }
        }
    }

    //类的深拷贝方法
    public T DeepCopyOf<T>(T self, T from) where T : class
    {
        // Copies values member by member from from onto self, so reference-type members end up
        // pointing at the same objects rather than clones. Members are matched on the compile-time
        // type T with every binding flag set.
        FieldInfo[] fieldInfos = typeof(T).GetFields(~BindingFlags.Default);
        foreach(FieldInfo fieldInfo in fieldInfos)
        {
            try
            {
                fieldInfo.SetValue(self, fieldInfo.GetValue(from));
            }
            catch
            {
                UnityEngine.Debug.Log("[MoveEditor] Couldn't DeepCopy a field... :(");
                continue;
            }
        }
        PropertyInfo[] propertyInfos = typeof(T).GetProperties(~BindingFlags.Default);
        foreach (PropertyInfo propertyInfo in propertyInfos)
        {
            // This if has no braces, so it guards the whole try-catch and silently skips read-only
            // or write-only properties. An indexer fails in GetValue and lands in the catch.
            if (propertyInfo.CanWrite && propertyInfo.CanRead)
            try
            {
                propertyInfo.SetValue(self, propertyInfo.GetValue(from));
            }
            catch
            {
                UnityEngine.Debug.Log("[MoveEditor] Couldn't DeepCopy a property... :(");
                continue;
            }
        }
        return self;
    }
}
