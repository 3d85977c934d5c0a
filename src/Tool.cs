/*
 * Extension methods that read and write a field by name through reflection on the compile-time
 * type T, with every binding flag bit set.
 */
using Landfall.TABS;
using Landfall.TABS.GameState;
using Landfall.TABS.Services;
using BepInEx;
using Move_Editor.Script;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using HarmonyLib;

namespace Move_Editor
{
    public static class Tool
    {
        public static object? GetField<T>(this T self, string name) where T : class
        {
            // A null result means either that there is no such field or that its value is null,
            // and the caller cannot tell which.
            FieldInfo? fieldInfo = typeof(T).GetField(name, ~BindingFlags.Default);
            if (fieldInfo != null)
            {
                return fieldInfo.GetValue(self);
            }
            return null;
        }
        public static T SetField<T>(this T self, string name, object value) where T : class
        {
            FieldInfo? fieldInfo = typeof(T).GetField(name, ~BindingFlags.Default);
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(self, value);
            }
            return self;
        }
    }
}
