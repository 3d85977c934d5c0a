/*
 * Static helpers for the mod: reflection access to fields and methods by name, console logging
 * with a fixed tag, recursive hide-flag setting over a transform tree, and recoloring everything
 * under an object with one transparent material. The methods share no state, and each can be
 * called on its own.
 */
using BepInEx;
using System;
using System.Collections.Generic;
using System.Linq;
using DM;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.Rendering;
using System.Reflection;
using HarmonyLib;
using Landfall.TABS.GameState;
using Landfall.TABS.Services;

namespace Move_Editor
{
    public static class EditorTools
    {
        /// <summary>
        /// The field is looked up on the compile-time type T, not the runtime type, with every
        /// binding flag bit set so that public, non-public, static and instance fields can match.
        /// An unknown name is ignored, and self is returned so calls can chain.
        /// </summary>
        public static T SetField<T>(T self, string name, object value) where T : class
        {
            FieldInfo? fieldInfo = typeof(T).GetField(name, ~BindingFlags.Default);
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(self, value);
            }
            return self;
        }
        public static void Log(object v)
        {
            UnityEngine.Debug.Log("[MoveEditor:NorriRo]" + v);
        }
        public static void Warning(object v)
        {
            UnityEngine.Debug.LogWarning("[MoveEditor:NorriRo]" + v);
        }
        public static void Error(object v)
        {
            UnityEngine.Debug.LogError("[MoveEditor:NorriRo]" + v);
        }

        public static T SetHideFlags<T>(this T obj, HideFlags flags= HideFlags.DontSave) where T:UnityEngine.Object
        {
            obj.hideFlags = flags;
            return obj;
        }

        /// <summary>
        /// Works depth-first: it sets the flags on this object, then recurses into each child, so
        /// the whole subtree ends up with the same flags.
        /// </summary>
        public static Transform SetHideFlagsChildren(this Transform tf, HideFlags flags = HideFlags.DontSave)
        {
            if(tf.gameObject!=null) tf.gameObject.SetHideFlags(flags);
            if (tf.childCount> 0) {
                for(int i=0; i<tf.childCount; i++) tf.GetChild(i).SetHideFlagsChildren(flags);
            }
            return tf;
        }

        public static object InvokeMethod<T>(this T self, string name, object[] parameters) where T : class
        {
            // A null parameter list matches by name alone. The result is null both when no method
            // is found and when the method returns void or null.
            MethodInfo? info = AccessTools.Method(typeof(T), name, parameters: null, generics: null);
            object? result = null;
            if (info != null)
            {
                result = info.Invoke(self, parameters);
            }
            return result;
        }

        public static void SetColor(this GameObject gameObject, Color color, bool par)
        {
            // One material is built per call and shared by every slot of every renderer below, so
            // all parts get the identical translucent color. Each renderer keeps its original slot
            // count.
            Material material = new Material(Shader.Find("Standard"));
            material.SetOverrideTag("RenderType", "Transparent");
            material.SetFloat("_Mode", 3f);
            material.SetInt("_SrcBlend", (int)BlendMode.SrcAlpha);
            material.SetInt("_DstBlend", (int)BlendMode.OneMinusSrcAlpha);
            material.EnableKeyword("_ALPHABLEND_ON");
            material.color = color;
            material.renderQueue = (int)RenderQueue.Transparent;
            foreach (var renderer in gameObject.GetComponentsInChildren<Renderer>()) 
            {
                List<Material> list = new List<Material>();
                foreach(var mat in renderer.materials)
                {
                    list.Add(material);
                }
                renderer.materials = list.ToArray();
            }
            foreach (var renderer in gameObject.GetComponentsInChildren<ParticleSystemRenderer>())
            {
                // When par is false, particle renderers are hidden but are still given the
                // material.
                if(!par) renderer.enabled = false;
                List<Material> list = new List<Material>();
                foreach (var mat in renderer.materials)
                {
                    list.Add(material);
                }
                renderer.materials = list.ToArray();
            }
        }
    }
}
