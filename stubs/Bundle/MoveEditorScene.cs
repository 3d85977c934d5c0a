// Stand-in for the "MoveEditor" scene of the plug-in's moveeditor asset bundle: the editor's controls, the force box and the unit points.
using UnityEngine;
using UnityEngine.UI;

public static class MoveEditorScene
{
    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas");
        foreach (string name in new[] { "Name", "ModId", "ID", "Damage", "CD", "SC", "PDF", "search", "search (1)", "search (2)" })
            Control(canvas, name).AddComponent<InputField>();
        foreach (string name in new[] { "Per Move", "PerEx", "PerUnits" })
        {
            GameObject dropdown = Control(canvas, name);
            dropdown.AddComponent<Dropdown>().captionText = Child(dropdown, "Label").AddComponent<Text>();
        }
        foreach (string name in new[] { "Text (3)", "Text (4)", "Text (5)", "Text (8)" })
            Control(canvas, name).AddComponent<Text>();
        GameObject rgb = Control(canvas, "RGB");
        rgb.AddComponent<Image>();
        foreach (string name in new[] { "R", "G", "B", "A" })
            Child(rgb, name).AddComponent<InputField>();
        Control(canvas, "SetColor?").AddComponent<Toggle>();
        Control(canvas, "UseParticle").AddComponent<Toggle>().isOn = true;
        foreach (string name in new[] { "Save", "Exit", "Play", "Delet", "CheckMove", "ReLoad" })
            Control(canvas, name).AddComponent<Button>();
        GameObject show = Control(canvas, "InFormationShow");
        Child(show, "Title").AddComponent<Text>().text = "Information";
        Child(show, "Body").AddComponent<Text>();

        new GameObject("ForceBox").transform.position = new Vector3(0f, 0f, 5f);
        new GameObject("ForceBoxPoint").transform.position = new Vector3(0f, 0f, 5f);
        new GameObject("RU").transform.position = new Vector3(-3f, 0f, 0f);
        GameObject bu = new GameObject("BU");
        bu.transform.position = new Vector3(3f, 0f, 0f);
        bu.transform.rotation = new Quaternion { y = 1f };
    }

    static GameObject Control(GameObject canvas, string name)
    {
        GameObject control = Child(canvas, name);
        control.AddComponent<CanvasGroup>();
        return control;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
