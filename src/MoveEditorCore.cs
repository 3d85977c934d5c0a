/*
 * A Unity editor screen for combat moves. Init runs once the canvas exists: it finds each named UI
 * object, stores it in a field, and adds the behaviour scripts that drive it, each given a
 * back-reference to this core. It also wires the search boxes, the open-folder, reload and exit
 * buttons, and tags some controls with a MoveEditor_ShowOn type through SetShow. Reload removes
 * the editor's moves from the game's content database and then calls ReaderStart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using BepInEx;
using System.Reflection;
using System.Diagnostics;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using Move_Editor.Script;
using UnityEngine.Events;

public class MoveEditorCore : MonoBehaviour
{
	public GameObject Save;
	public GameObject Exit;
	public GameObject PerUnit;
	public GameObject PerMove;
	public GameObject PerMoveSearch;
	public GameObject PerObjectToSpawn;
	public GameObject PerObjectToSpawnSearch;
	public GameObject CD;
	public GameObject setColor;
	public GameObject ScreenSh;
	public GameObject RGB;
	public GameObject Force;
	public GameObject ID;
	public GameObject Damage;
	public static bool start = false;
	public GameObject ForceBox;
	public GameObject ForceBoxPoint;
	public GameObject PlayButton;
	public GameObject DeletButton;
	public GameObject Name;
	public GameObject ModID;
	public GameObject RU;
	public GameObject BU;
	/// <summary>
	/// Text table for the game's current locale, filled at the start of Init.
	/// </summary>
	public Dictionary<string, string> localizedTexts;
	public GameObject InformationShow;
	public GameObject PerUnitSearch;
	public GameObject UseParticle;
	public GameObject CheckMove;
	public GameObject ReLoad;
	/// <summary>
	/// Every lookup uses GameObject.Find, which returns only active objects, so this must run while
	/// the canvas and the ForceBox, ForceBoxPoint, RU and BU objects are active; a missing one
	/// leaves its field null and a later AddComponent on it throws.
	/// </summary>
	public void Init()
	{
		// The active language sits in Localizer's private static m_locale field, so it is read by
		// reflection and passed to GetLanguage.
		localizedTexts = Localizer.GetLanguage((Localizer.Language)typeof(Localizer).GetField("m_locale", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		Name = GameObject.Find("Canvas/Name");
		Save = GameObject.Find("Canvas/Save");
		Exit = GameObject.Find("Canvas/Exit");
		PerMove = GameObject.Find("Canvas/Per Move");
		PerMoveSearch = GameObject.Find("Canvas/search");
		PerObjectToSpawn = GameObject.Find("Canvas/PerEx");
		SetShow(PerObjectToSpawn, this, MoveEditor_ShowOn.Type.PerObjectSpawn);
		PerObjectToSpawnSearch = GameObject.Find("Canvas/search (1)");
		SetShow(PerObjectToSpawnSearch, this, MoveEditor_ShowOn.Type.PerObjectSpawn);
		SetShow(GameObject.Find("Canvas/Text (3)"), this, MoveEditor_ShowOn.Type.PerObjectSpawn);
		PerUnit = GameObject.Find("Canvas/PerUnits");
		PerUnitSearch = GameObject.Find("Canvas/search (2)");
		SetShow(PerUnit, this, MoveEditor_ShowOn.Type.PerUnitSpawn);
		SetShow(PerUnitSearch, this, MoveEditor_ShowOn.Type.PerUnitSpawn);
		SetShow(GameObject.Find("Canvas/Text (4)"), this, MoveEditor_ShowOn.Type.PerUnitSpawn);
		RGB = GameObject.Find("Canvas/RGB");
		setColor = GameObject.Find("Canvas/SetColor?");
		CD = GameObject.Find("Canvas/CD");
		ScreenSh = GameObject.Find("Canvas/SC");
		SetShow(ScreenSh, this, MoveEditor_ShowOn.Type.Screen);
		SetShow(GameObject.Find("Canvas/Text (8)"), this, MoveEditor_ShowOn.Type.Screen);
		ModID = GameObject.Find("Canvas/ModId");
		ID = GameObject.Find("Canvas/ID");
		Damage = GameObject.Find("Canvas/Damage");
		Force = GameObject.Find("Canvas/PDF");
		SetShow(Force, this, MoveEditor_ShowOn.Type.Force);
		SetShow(GameObject.Find("Canvas/Text (5)"), this, MoveEditor_ShowOn.Type.Force);
		InformationShow = GameObject.Find("Canvas/InFormationShow");
		UseParticle = GameObject.Find("Canvas/UseParticle");
		ForceBox = GameObject.Find("ForceBox");
		ForceBoxPoint = GameObject.Find("ForceBoxPoint");
		PlayButton = GameObject.Find("Canvas/Play");
		DeletButton = GameObject.Find("Canvas/Delet");
		CheckMove = GameObject.Find("Canvas/CheckMove");
		ReLoad = GameObject.Find("Canvas/ReLoad");
		RU = GameObject.Find("RU");
		BU = GameObject.Find("BU");
		RGB.AddComponent<Colors>();
		PerMove.AddComponent<PerMoves>().editorCore = this;
		PerObjectToSpawn.AddComponent<PerObjects>().editorCore = this;
		PerMoveSearch.AddComponent<SearchMove>().dropdownper = PerMove;
		// Each search listener looks up its search component only when the text changes, so adding
		// SearchObject after its listener is registered still works.
		PerMoveSearch.GetComponentInChildren<InputField>().onValueChange.AddListener(delegate (string value)
		{
			PerMoveSearch.GetComponentInChildren<SearchMove>().OnValueChanged(value);
		});
		PerObjectToSpawnSearch.GetComponentInChildren<InputField>().onValueChange.AddListener(delegate (string value)
		{
			PerObjectToSpawnSearch.GetComponentInChildren<SearchObject>().OnValueChanged(value);
		});
		PerObjectToSpawnSearch.AddComponent<SearchObject>().dropdownper = PerObjectToSpawn;
		PerUnit.AddComponent<PerUnits>().editorCore = this;
		PerUnitSearch.AddComponent<SearchUnit>().dropdownper = PerUnit;
		PerUnitSearch.GetComponentInChildren<InputField>().onValueChange.AddListener(delegate (string value)
		{
			PerUnitSearch.GetComponentInChildren<SearchUnit>().OnValueChanged(value);
		});
		CheckMove.GetComponentInChildren<Button>().onClick.AddListener(delegate
		{
			// Opens Windows Explorer at the folder where moves are stored.
			Process.Start("explorer.exe", Move_Editor.MoveEditor.MovePath);
		});
		ReLoad.GetComponentInChildren<Button>().onClick.AddListener(delegate
		{
			// The game's private move table, keyed by DatabaseID, is read by reflection and
			// written back once the loop ends.
			Dictionary<DatabaseID, GameObject> combatMoves = (Dictionary<DatabaseID, GameObject>)Move_Editor.Tool.GetField<DM.LandfallContentDatabase>(DM.ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves");
			List<DatabaseID> checkedIds = new List<DatabaseID>();
			int total = Move_Editor.MoveEditor.moves.Count;
			int removed = 0;
			// total is taken before the loop because moves shrinks as entries are removed; i -
			// removed maps the loop index onto the shortened list. Example: with moves A, B, C and
			// only A in the table, A goes at i=0 so removed becomes 1, then i=1 reads index 0 (B)
			// and i=2 reads index 1 (C).
			for (int i = 0; i < total; i++)
			{
				GameObject move = Move_Editor.MoveEditor.moves[i - removed];
				SpecialAbility ability = move.GetComponentInChildren<SpecialAbility>();
				Move_Editor.EditorTools.Log("Get:" + ability.Entity.Name);
				// A GUID seen before is skipped, so each ID is looked up in the table once, and a
				// later move sharing that ID stays in the list.
				if (checkedIds.Contains(ability.Entity.GUID))
				{
					continue;
				}
				checkedIds.Add(ability.Entity.GUID);
				if (combatMoves.ContainsKey(ability.Entity.GUID))
				{
					Move_Editor.EditorTools.Log("Find:" + ability.Entity.Name);
					combatMoves.Remove(ability.Entity.GUID);
					// The move leaves both the database table and the editor list, and its
					// GameObject is destroyed.
					Move_Editor.MoveEditor.moves.Remove(move);
					Destroy(move);
					removed++;
				}
			}
			Move_Editor.EditorTools.SetField<DM.LandfallContentDatabase>(DM.ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves", combatMoves);
			// Runs only after the pruned table has been written back.
			Move_Editor.EditorStart.moveeditor.ReaderStart();
		});
		// ForceBox is given physics here.
		ForceBox.AddComponent<Rigidbody>();
		Save.AddComponent<Move_Editor.Script.Save>().editorCore = this;
		PlayButton.AddComponent<Play>().editorCore = this;
		DeletButton.AddComponent<Delet>().editorCore = this;
		InformationShow.AddComponent<ShowMove>().editorCore = this;
		Exit.GetComponentInChildren<Button>().onClick.AddListener(delegate
		{
			TABSSceneManager.LoadMainMenu();
		});
	}
	/// <summary>
	/// Adds a MoveEditor_ShowOn to the control and sets its core and category; a null control
	/// throws.
	/// </summary>
	public static void SetShow(GameObject control, MoveEditorCore core, MoveEditor_ShowOn.Type type)
	{

		MoveEditor_ShowOn showOn = control.AddComponent<MoveEditor_ShowOn>();
		showOn.editorCore = core;
		showOn.type = type;
	}
}
