/*
 * Applies the move editor's UI settings to a move object and fires moves for testing. GetMove
 * reads the dropdowns, input fields, toggles and color swatch on the given core and logs each
 * value through EditorTools.Warning. It then edits the passed object in place: spawn targets,
 * screen-shake amount, damage, dodge force, spawned unit blueprint, a replacement material, and
 * Random-condition cooldowns. PlayMove does similar work from editorCore on a new copy of the
 * selected move under RU's first child, pushes ForceBox, aims RU's unit at BU's, and triggers
 * every ConditionalEvent. Spawned objects and effect prefabs are cloned under MoveEditor.pool
 * before they are edited, so the copies change and the originals do not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BepInEx;
using Landfall.TABS;
using Move_Editor;
using Move_Editor.Script;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Move_Editor.Script
{
    public class Play : MonoBehaviour
    {
        /// <summary>
        /// The returned object is gameObject2 itself, edited in place. Each setting starts as an
        /// empty string, and an empty string later means that property is left as the prefab has
        /// it.
        /// </summary>
        public static GameObject GetMove(MoveEditorCore core, GameObject gameObject2)
        {
            string unitid = "";
            string colorText = "";
            string CD = "";
            string setColor = "";
            string perObjectName = "";
            string force = "";
            string damage = "";
            string screenShake = "";

            if (core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value >= 0)
            {

                // The option's display text is the key looked up in MoveEditor.perObjects at the
                // spawn step.
                perObjectName = core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text;
                EditorTools.Warning(perObjectName);
            }
            if (core.Force.GetComponentInChildren<InputField>().text != null)
            {

                // The field text is copied as it is. An empty field leaves force as "", and the
                // dodge step below is then skipped.
                force = core.Force.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(force);
            }


            if (core.PerUnit.GetComponentInChildren<Dropdown>().value >= 0)
            {
                // The option text must be integer digits, because the unit spawner step runs
                // int.Parse on it.
                unitid = core.PerUnit.GetComponentInChildren<Dropdown>().options[core.PerUnit.GetComponentInChildren<Dropdown>().value].text;
                EditorTools.Warning(unitid);
            }
            // bool.ToString gives "True" or "False". The color step parses this string back with
            // bool.Parse.
            setColor = core.setColor.GetComponentInChildren<Toggle>().isOn.ToString();
            EditorTools.Warning(setColor);
            if (core.setColor.GetComponentInChildren<Toggle>().isOn )
            {
                // Channels are formatted with InvariantCulture and joined with commas, so each one
                // always uses '.' as the decimal point. Example: a color of (1, 0.5, 0) becomes
                // "1,0.5,0", which splits into exactly three parts.
                colorText = core.RGB.GetComponentInChildren<Image>().color.r.ToString(CultureInfo.InvariantCulture) + "," + core.RGB.GetComponentInChildren<Image>().color.g.ToString(CultureInfo.InvariantCulture) + "," + core.RGB.GetComponentInChildren<Image>().color.b.ToString(CultureInfo.InvariantCulture);
                EditorTools.Warning(colorText);
            }
            if (core.CD.GetComponentInChildren<InputField>().text != null)
            {

                CD = core.CD.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(CD);
            }
            if (core.Damage.GetComponentInChildren<InputField>().text != null)
            {

                damage = core.Damage.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(damage);
            }

            if (core.ScreenSh.GetComponentInChildren<InputField>().text != null)
            {

                screenShake = core.ScreenSh.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(screenShake);
            }




            EditorTools.SetHideFlags<GameObject>(gameObject2, HideFlags.DontSave);
            if (gameObject2.GetComponentInChildren<SpawnObject>())
            {
                SpawnObject[] spawnObjects = gameObject2.GetComponentsInChildren<SpawnObject>();
                for (int i = 0; i < spawnObjects.Length; i++)
                {

                    // Only a name that is a key of MoveEditor.perObjects replaces the target. An
                    // empty or unknown name leaves each spawner's own objectToSpawn unchanged.
                    if (perObjectName != null && MoveEditor.perObjects.ContainsKey(perObjectName))
                        spawnObjects[i].objectToSpawn = MoveEditor.perObjects[perObjectName];
                }
            }
            if (screenShake != "")
            {
                if (gameObject2.GetComponentInChildren<AddScreensShake>())
                {
                    AddScreensShake[] screenShakes = gameObject2.GetComponentsInChildren<AddScreensShake>();
                    foreach (var shake in screenShakes)
                        shake.amount = float.Parse(screenShake);
                }
            }
            if (damage != "")
            {
                // The outer check only lets the damage code run when at least one damage-carrying
                // component type is present. Each inner block then handles one type on its own.
                if (gameObject2.GetComponentInChildren<Explosion>() || gameObject2.GetComponentInChildren<SpawnObject>() || gameObject2.GetComponentInChildren<AddObjectEffect>() || gameObject2.GetComponentInChildren<CollisionWeapon>() || gameObject2.GetComponentInChildren<ExplosionAddEffect>())
                {
                    if (gameObject2.GetComponentInChildren<Explosion>())
                    {
                        Explosion[] explosions = gameObject2.GetComponentsInChildren<Explosion>();
                        foreach (var expl in explosions)
                            expl.damage = float.Parse(damage);
                    }
                    if (gameObject2.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spanobj = gameObject2.GetComponentsInChildren<SpawnObject>();
                        foreach (var spannob in spanobj)
                        {
                            // The target is cloned under MoveEditor.pool before its Explosion
                            // damage is changed, so the clone is edited and not the shared
                            // original. Each call makes a new clone. Any perObjects entry chosen
                            // at the earlier step is also copied here, not edited.
                            spannob.objectToSpawn = GameObject.Instantiate(spannob.objectToSpawn, MoveEditor.pool.transform);
                            if (spannob.objectToSpawn.GetComponentInChildren<Explosion>())
                            {
                                Explosion[] explosions = spannob.objectToSpawn.GetComponentsInChildren<Explosion>();
                                foreach (var expl in explosions)
                                    expl.damage = float.Parse(damage);
                            }
                            if (spannob.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                            {
                                ExplosionAddEffect[] explAdd = spannob.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                foreach (var expl in explAdd)
                                {
                                    expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);
                                    // The damage text goes into damageMultiplier here, so one
                                    // number serves as both a flat damage and a multiplier.
                                    // Example: "50" sets Explosion.damage to 50 and
                                    // damageMultiplier to 50.
                                    expl.EffectPrefab.damageMultiplier = float.Parse(damage);

                                }
                            }



                        }
                    }
                    if (gameObject2.GetComponentInChildren<CollisionWeapon>())
                    {
                        CollisionWeapon[] weapons = gameObject2.GetComponentsInChildren<CollisionWeapon>();
                        foreach (var weapon in weapons)
                            weapon.damage = float.Parse(damage);
                    }
                    if (gameObject2.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        ExplosionAddEffect[] explAdd = gameObject2.GetComponentsInChildren<ExplosionAddEffect>();
                        foreach (var expl in explAdd)
                        {
                            // ExplosionAddEffects directly on the move get their prefab cloned
                            // into the pool as well. Every call adds another clone.
                            expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);

                            expl.EffectPrefab.damageMultiplier = float.Parse(damage);


                        }
                    }


                }
            }
            // The force text is written into forceMultiplier on every DodgeMove. An empty field
            // skips this step.
            if (gameObject2.GetComponentInChildren<DodgeMove>() && force != "" && force != null)
            {
                DodgeMove[] dodgeMoves = gameObject2.GetComponentsInChildren<DodgeMove>();
                foreach (var dodgeMove in dodgeMoves)
                    dodgeMove.forceMultiplier = float.Parse(force);
            }
            if (gameObject2.GetComponentInChildren<UnitSpawner>() && unitid != "" && unitid != null)
            {
                UnitSpawner[] unitSpawners = gameObject2.GetComponentsInChildren<UnitSpawner>();
                for (int i = 0; i < unitSpawners.Length; i++)
                {

                    // The current blueprint is the fallback. If no database entry matches, the
                    // spawner keeps it.
                    UnitBlueprint val = unitSpawners[i].unitBlueprint;
                    foreach (IDatabaseEntity entity in LandfallUnitDatabase.GetDatabase().UnitList)
                    {
                        UnitBlueprint blueprint = (UnitBlueprint)entity;
                        // An entry matches when its GUID m_ID equals the parsed unitid and its
                        // m_modID is -2. The loop does not stop at the first match, so the last
                        // matching entry wins. Example: "42" selects the blueprint whose m_ID is
                        // 42 and whose m_modID is -2.
                        if ((blueprint.Entity.GUID.m_ID == int.Parse(unitid)) && blueprint.Entity.GUID.m_modID == -2) val = blueprint;

                    }
                    unitSpawners[i].unitBlueprint = val;
                }
            }
            if (colorText != "" && colorText != null)
            {
                // An empty setColor string also lets recoloring go ahead. Otherwise bool.Parse
                // decides between "True" and "False".
                if (setColor == "" || bool.Parse(setColor))
                {
                    string[] splitstring = colorText.Split(',');
                    // Parsing back with InvariantCulture mirrors the formatting above, so the
                    // three parts always give r, g and b in that order.
                    Color color = new Color(float.Parse(splitstring[0], CultureInfo.InvariantCulture), float.Parse(splitstring[1], CultureInfo.InvariantCulture), float.Parse(splitstring[2], CultureInfo.InvariantCulture));


                    // One Material instance is shared by every renderer touched below. Only the
                    // transparent render queue is set here. The blend-mode setup that PlayMove
                    // adds is not done.
                    Material material = new Material(Shader.Find("Standard"));
                    material.color = color;
                    material.renderQueue = (int)RenderQueue.Transparent;
                    Renderer[] renderers = gameObject2.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        // The new list has the same length as the renderer's current materials,
                        // and every slot holds the new material. This recolors every submesh slot
                        // without changing the slot count.
                        List<Material> listMat = new List<Material>();
                        foreach (Material mat in renderer.materials)
                        {

                            listMat.Add(material);
                        }
                        renderer.materials = listMat.ToArray();
                    }
                    // ParticleSystemRenderer derives from Renderer, so the loop above has already
                    // recolored these. This pass also disables them when the UseParticle toggle is
                    // off.
                    if (gameObject2.GetComponentInChildren<ParticleSystemRenderer>())
                    {
                        ParticleSystemRenderer[] renderers2 = gameObject2.GetComponentsInChildren<ParticleSystemRenderer>();
                        foreach (ParticleSystemRenderer rend in renderers2)
                        {


                            if (!core.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                rend.enabled = false;
                            List<Material> listMat = new List<Material>();
                            foreach (Material mat in rend.materials)
                            {

                                listMat.Add(material);
                            }
                            rend.materials = listMat.ToArray();

                        }
                    }

                    if (gameObject2.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spawn = gameObject2.GetComponentsInChildren<SpawnObject>();
                        foreach (SpawnObject spaobj in spawn)
                        {
                            // The clone only happens when the target is not already a child of the
                            // pool. This stops a second copy when the damage step has already
                            // cloned it.
                            if (spaobj.objectToSpawn.transform.parent != MoveEditor.pool.transform)
                                spaobj.objectToSpawn = GameObject.Instantiate(spaobj.objectToSpawn, MoveEditor.pool.transform);
                            // The spawned object's renderers and particle renderers get the same
                            // shared material and the same UseParticle rule as the move itself.
                            Renderer[] renderers2 = spaobj.objectToSpawn.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (spaobj.objectToSpawn.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = spaobj.objectToSpawn.GetComponentsInChildren<ParticleSystemRenderer>();
                                foreach (ParticleSystemRenderer rend in renderers3)
                                {
                                    if (!core.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                        rend.enabled = false;
                                    List<Material> listMat = new List<Material>();
                                    foreach (Material mat in rend.materials)
                                    {

                                        listMat.Add(material);
                                    }
                                    rend.materials = listMat.ToArray();

                                }
                            }
                        }

                    }
                    if (gameObject2.GetComponentInChildren<AddObjectEffect>())
                    {
                        AddObjectEffect[] objectEffects = gameObject2.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect objectEffect in objectEffects)
                        {
                            // Effect prefabs are cloned every time with no parent check, so each
                            // call leaves one more copy in the pool. They are then recolored the
                            // same way.
                            objectEffect.EffectPrefab = GameObject.Instantiate(objectEffect.EffectPrefab, MoveEditor.pool.transform);
                            GameObject effect = objectEffect.EffectPrefab.gameObject;

                            Renderer[] renderers2 = effect.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (effect.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = effect.GetComponentsInChildren<ParticleSystemRenderer>();
                                foreach (ParticleSystemRenderer rend in renderers3)
                                {
                                    if (!core.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                        rend.enabled = false;
                                    List<Material> listMat = new List<Material>();
                                    foreach (Material mat in rend.materials)
                                    {

                                        listMat.Add(material);
                                    }
                                    rend.materials = listMat.ToArray();

                                }
                            }
                        }


                    }
                }
            }
            // Only conditions of type Random are changed.
            if (CD != null && CD != "")
            {
                ConditionalEvent[] conditionalEvents = gameObject2.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent conditionalEvent in conditionalEvents)
                {
                    foreach (ConditionalEventInstance eventInstance in conditionalEvent.events)
                    {
                        foreach (EventCondition eventCondition in eventInstance.conditions)
                            if (eventCondition.conditionType == EventCondition.ConditionType.Random)
                            {
                                // counter, value and cooldownRange all get the CD number, and
                                // extraRandomCooldown is zeroed, so no random extra time is added.
                                // Example: "3" sets all three to 3 and the extra to 0.
                                eventCondition.counter = float.Parse(CD);
                                eventCondition.value = float.Parse(CD);
                                eventCondition.valueType = EventCondition.ValueType.Value;
                                eventCondition.cooldownRange = float.Parse(CD);
                                eventCondition.extraRandomCooldown = 0f;
                            }
                    }

                }
            }
            return gameObject2;
        }
        public MoveEditorCore editorCore;
        /// <summary>
        /// PlayMove reads editorCore directly and uses TryParse, so text that is not a number gives
        /// 0 instead of throwing.
        /// </summary>
        public void PlayMove()
        {
            float force = 1f;
            // float.TryParse writes 0 to force whenever parsing fails, so the 1f default never
            // survives that case. An empty field gives a push of 0.
            float.TryParse(editorCore.Force.GetComponentInChildren<InputField>().text, out force);
            string perMoveName = editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text;
            // ForceMode.Acceleration ignores the Rigidbody's mass. Example: force "2" applies 2 ×
            // 1200 = 2400 along ForceBox's up vector.
            editorCore.ForceBox.GetComponentInChildren<Rigidbody>().AddForce(editorCore.ForceBox.transform.up * force * 1200, ForceMode.Acceleration);
            // Nothing below runs unless the perobjects entry for the selected spawn-object option
            // is non-null.
            if (editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text] != null)
            {
                // RU's unit gets BU's unit data as its target, so the new move has something to
                // aim at.
                editorCore.RU.transform.GetChild(0).GetComponentInChildren<Unit>().data.targetData = editorCore.BU.transform.GetChild(0).GetComponentInChildren<Unit>().data;
                // The selected move prefab is instantiated at the pose of RU's first child and
                // parented to it. That child is where Delet looks for SpecialAbility objects to
                // clear.
                GameObject move = GameObject.Instantiate(editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text], editorCore.RU.transform.GetChild(0).position, editorCore.RU.transform.GetChild(0).rotation, editorCore.RU.transform.GetChild(0));
                EditorTools.SetHideFlags<GameObject>(move, HideFlags.DontSave);


                if (move.GetComponentInChildren<SpawnObject>())
                {
                    SpawnObject[] spawnObjects = move.GetComponentsInChildren<SpawnObject>();
                    // Targets come from the PerObjects component's perobjects here, not from
                    // MoveEditor.perObjects as in GetMove.
                    foreach (SpawnObject spawnObject in spawnObjects)
                        spawnObject.objectToSpawn = editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text];



                }
                if (editorCore.ScreenSh.GetComponentInChildren<InputField>().text != "")
                    if (move.GetComponentInChildren<AddScreensShake>())
                    {
                        float scal = 1f;
                        // TryParse overwrites scal, so text that is not a number gives an amount
                        // of 0, not 1.
                        float.TryParse(editorCore.ScreenSh.GetComponentInChildren<InputField>().text, out scal);
                        AddScreensShake[] screenShakes = move.GetComponentsInChildren<AddScreensShake>();
                        foreach (var shake in screenShakes)
                            shake.amount = scal;
                    }


                if (editorCore.Damage.GetComponentInChildren<InputField>().text != "")
                {


                    if (move.GetComponentInChildren<Explosion>() || move.GetComponentInChildren<SpawnObject>() || move.GetComponentInChildren<AddObjectEffect>() || move.GetComponentInChildren<CollisionWeapon>() || move.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        float scal = 100;
                        // The default of 100 is overwritten by TryParse. Text that is not a number
                        // sets every damage value below to 0.
                        float.TryParse(editorCore.Damage.GetComponentInChildren<InputField>().text, out scal);
                        if (move.GetComponentInChildren<Explosion>())
                        {
                            Explosion[] explosions = move.GetComponentsInChildren<Explosion>();
                            foreach (var expl in explosions)
                                expl.damage = scal;
                        }
                        if (move.GetComponentInChildren<SpawnObject>())
                        {
                            SpawnObject[] spawnObjects = move.GetComponentsInChildren<SpawnObject>();
                            foreach (var spawnObject in spawnObjects)
                            {
                                // The target is cloned into the pool before editing. Later, the
                                // color step sees that the clone's parent is the pool and does not
                                // clone it again.
                                spawnObject.objectToSpawn = GameObject.Instantiate(spawnObject.objectToSpawn, MoveEditor.pool.transform);
                                if (spawnObject.objectToSpawn.GetComponentInChildren<Explosion>())
                                {
                                    Explosion[] explosions = spawnObject.objectToSpawn.GetComponentsInChildren<Explosion>();
                                    foreach (var expl in explosions)
                                        expl.damage = scal;
                                }
                                // The spawned object and its explosion effects are recolored here
                                // with the RGB swatch color, whatever the setColor toggle says.
                                EditorTools.SetColor(spawnObject.objectToSpawn, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);
                                if (spawnObject.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                                {
                                    ExplosionAddEffect[] explAdd = spawnObject.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                    foreach (var expl in explAdd)
                                    {
                                        expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);
                                        expl.EffectPrefab.damageMultiplier = scal;
                                        EditorTools.SetColor(expl.EffectPrefab.gameObject, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);
                                    }
                                }


                            }
                        }
                        if (move.GetComponentInChildren<CollisionWeapon>())
                        {
                            CollisionWeapon[] weapons = move.GetComponentsInChildren<CollisionWeapon>();
                            foreach (var weapon in weapons)
                                weapon.damage = scal;
                        }
                        if (move.GetComponentInChildren<ExplosionAddEffect>())
                        {
                            ExplosionAddEffect[] explAdd = move.GetComponentsInChildren<ExplosionAddEffect>();
                            foreach (var expl in explAdd)
                            {
                                expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);

                                // As in GetMove, the damage number goes into damageMultiplier for
                                // ExplosionAddEffect prefabs, which are cloned first.
                                expl.EffectPrefab.damageMultiplier = scal;
                                EditorTools.SetColor(expl.EffectPrefab.gameObject, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);

                            }
                        }


                    }
                }
                if (move.GetComponentInChildren<DodgeMove>() && editorCore.Force.GetComponentInChildren<InputField>().text != "")
                {
                    float scal = 1f;
                    // Text that is not a number sets forceMultiplier to 0 on every DodgeMove,
                    // because TryParse overwrites the 1f default.
                    float.TryParse(editorCore.Force.GetComponentInChildren<InputField>().text, out scal);
                    DodgeMove[] dodgeMoves = move.GetComponentsInChildren<DodgeMove>();
                    foreach (var dodgeMove in dodgeMoves)
                        dodgeMove.forceMultiplier = scal;
                }
                // The blueprint comes from the static PerUnits.units, keyed by the selected option
                // text. Only a non-null entry is assigned.
                if (move.GetComponentInChildren<UnitSpawner>() && PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text] != null)
                {
                    UnitSpawner[] unitSpawners = move.GetComponentsInChildren<UnitSpawner>();
                    foreach (var unitSpawner in unitSpawners)
                        unitSpawner.unitBlueprint = PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text];
                }

                if (editorCore.setColor.GetComponentInChildren<Toggle>().isOn )
                {

                    Color color = editorCore.RGB.GetComponentInChildren<Image>().color;


                    // The material is set up for alpha blending (SrcAlpha / OneMinusSrcAlpha,
                    // _ALPHABLEND_ON) in the transparent queue, so the swatch's alpha channel can
                    // make the move see-through.
                    Material material = new Material(Shader.Find("Standard"));
                    material.SetOverrideTag("RenderType", "Transparent");
                    material.SetFloat("_Mode", 3f);
                    material.SetInt("_SrcBlend", (int)BlendMode.SrcAlpha);
                    material.SetInt("_DstBlend", (int)BlendMode.OneMinusSrcAlpha);
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.color = color;
                    material.renderQueue = (int)RenderQueue.Transparent;
                    Renderer[] renderers = move.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        List<Material> listMat = new List<Material>();
                        // Every material slot is filled with the one shared material, so the slot
                        // count stays the same.
                        foreach (Material mat in renderer.materials)
                        {

                            listMat.Add(material);
                        }
                        renderer.materials = listMat.ToArray();
                    }
                    if (move.GetComponentInChildren<ParticleSystemRenderer>())
                    {
                        ParticleSystemRenderer[] renderers2 = move.GetComponentsInChildren<ParticleSystemRenderer>();
                        foreach (ParticleSystemRenderer rend in renderers2)
                        {


                            // When UseParticle is off, particle renderers are disabled, and they
                            // still get the new material.
                            if (!editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                rend.enabled = false;
                            List<Material> listMat = new List<Material>();
                            foreach (Material mat in rend.materials)
                            {

                                listMat.Add(material);
                            }
                            rend.materials = listMat.ToArray();

                        }
                    }

                    if (move.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spawnObjects = move.GetComponentsInChildren<SpawnObject>();
                        foreach (SpawnObject spawnObject in spawnObjects)
                        {
                            // A target cloned in the damage step is already in the pool and is
                            // edited in place. Any other target is cloned first, so the original
                            // is not edited.
                            if (spawnObject.objectToSpawn.transform.parent != MoveEditor.pool.transform)
                                spawnObject.objectToSpawn = GameObject.Instantiate(spawnObject.objectToSpawn, MoveEditor.pool.transform);
                            Renderer[] renderers2 = spawnObject.objectToSpawn.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (spawnObject.objectToSpawn.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = spawnObject.objectToSpawn.GetComponentsInChildren<ParticleSystemRenderer>();
                                foreach (ParticleSystemRenderer rend in renderers3)
                                {
                                    if (!editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                        rend.enabled = false;
                                    List<Material> listMat = new List<Material>();
                                    foreach (Material mat in rend.materials)
                                    {

                                        listMat.Add(material);
                                    }
                                    rend.materials = listMat.ToArray();

                                }
                            }
                        }

                    }
                    if (move.GetComponentInChildren<AddObjectEffect>())
                    {
                        AddObjectEffect[] objectEffects = move.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect objectEffect in objectEffects)
                        {
                            // Each play clones the effect prefab into the pool again before
                            // recoloring it.
                            objectEffect.EffectPrefab = GameObject.Instantiate(objectEffect.EffectPrefab, MoveEditor.pool.transform);
                            GameObject effect = objectEffect.EffectPrefab.gameObject;

                            Renderer[] renderers2 = effect.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (effect.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = effect.GetComponentsInChildren<ParticleSystemRenderer>();
                                foreach (ParticleSystemRenderer rend in renderers3)
                                {
                                    if (!editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn)
                                        rend.enabled = false;
                                    List<Material> listMat = new List<Material>();
                                    foreach (Material mat in rend.materials)
                                    {

                                        listMat.Add(material);
                                    }
                                    rend.materials = listMat.ToArray();

                                }
                            }
                        }


                    }
                }
                if (editorCore.CD.GetComponentInChildren<InputField>().text != "")
                {
                    float scal = 10;
                    // The default of 10 is overwritten by TryParse. Text that is not a number
                    // gives 0.
                    float.TryParse(editorCore.CD.GetComponentInChildren<InputField>().text, out scal);
                    ConditionalEvent[] conditionalEvents = move.GetComponentsInChildren<ConditionalEvent>();
                    foreach (ConditionalEvent conditionalEvent in conditionalEvents)
                    {
                        foreach (ConditionalEventInstance eventInstance in conditionalEvent.events)
                        {
                            foreach (EventCondition eventCondition in eventInstance.conditions)
                                if (eventCondition.conditionType == EventCondition.ConditionType.Random)
                                {
                                    // Unlike GetMove, cooldownRange and extraRandomCooldown are
                                    // left alone here. Only counter, value and valueType change.
                                    eventCondition.counter = scal;
                                    eventCondition.value = scal;
                                    eventCondition.valueType = EventCondition.ValueType.Value;
                                }
                        }

                    }
                }
                // The events are triggered only after every edit above, so the move runs with the
                // edited spawn targets, damage, force, colors and cooldowns.
                ConditionalEvent[] cond = move.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent conditionalEvent in cond)
                    conditionalEvent.DoMovesAndContinuousEvent(conditionalEvent.NetworkId);
            }
        }

        // Use this for initialization
        public void Start()
        {

            // PlayMove runs when the first Button found on this object or its children is clicked.
            this.GetComponentInChildren<Button>().onClick.AddListener( delegate { PlayMove(); });

        }
        /// <summary>
        /// me only calls PlayMove and has no other effect.
        /// </summary>
        void me()
        {
            PlayMove();

        }
    }
}
