// Stand-in for BepInEx 5: the plug-in base class, its attribute, its paths and the loading of plug-ins at game start.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID;
        public string Name;
        public string Version;

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    public static class Paths
    {
        public static string PluginPath { get; internal set; }
    }

    public static class Chainloader
    {
        // one kept object holding every [BepInPlugin] class of the plug-in assembly
        public static void LoadPlugins(Assembly assembly)
        {
            GameObject manager = new GameObject("BepInEx_Manager");
            UnityEngine.Object.DontDestroyOnLoad(manager);
            foreach (Type type in assembly.GetTypes().Where(t => t.GetCustomAttributes(typeof(BepInPlugin), false).Length > 0))
                manager.AddComponent(type);
        }
    }
}
