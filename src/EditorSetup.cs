/*
 * Loads when the plugin starts. It creates two hidden GameObjects that persist across scenes, one
 * holding MoveEditor and one holding MoveLoader, and loads an asset bundle embedded in this
 * assembly; the editor component is stored statically.
 */
using BepInEx;
using System.IO;
using UnityEngine;
using System.Reflection;

namespace Move_Editor
{
    [BepInPlugin("org.bepinex.plugins.MoveEditor", "MoveEditor", "1.0.0")]
    public class EditorStart : BaseUnityPlugin
    {
        public static MoveEditor moveeditor;
        private void Awake()
        {
            GameObject EditorPlugins = new GameObject();
            EditorPlugins.name = "Editor-plugins";
            EditorPlugins.hideFlags = HideFlags.DontSave;
            moveeditor = EditorPlugins.AddComponent<MoveEditor>();

            // The name must match the embedded resource's manifest name exactly.
            Stream assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("moveeditor");
            AssetBundle.LoadFromStream(assetStream);

            GameObject loader = new GameObject();
            loader.name = "Loader";
            loader.hideFlags = HideFlags.HideAndDontSave;
            loader.AddComponent<MoveLoader>();
            // Without these calls, both objects would be destroyed on the next scene load.
            DontDestroyOnLoad(EditorPlugins);
            DontDestroyOnLoad(loader);
        }
    }
}
