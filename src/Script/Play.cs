using System;
using System.Collections.Generic;
using System.Globalization;
using BepInEx;
using Landfall.TABS;
using Move_Editor;
using Move_Editor.Script;
using UnityEngine;
using UnityEngine.UI;

namespace Move_Editor.Script
{
    public class Play : MonoBehaviour
    {
        public static GameObject GetMove(MoveEditorCore core, GameObject gameObject2)
        {
            string unitid = "";
            string colorId = "";
            string CD = "";
            string randomChance = "";
            string PermoveId = "";
            string forcemotptpmaintain = "";
            string damagemultipmaintain = "";
            string screenshakemaintain = "";

            if (core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value >= 0)
            {

                PermoveId = core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[core.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text;
                EditorTools.Warning(PermoveId);
            }
            if (core.Force.GetComponentInChildren<InputField>().text != null)
            {

                forcemotptpmaintain = core.Force.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(forcemotptpmaintain);
            }


            if (core.PerUnit.GetComponentInChildren<Dropdown>().value >= 0)
            {
                unitid = core.PerUnit.GetComponentInChildren<Dropdown>().options[core.PerUnit.GetComponentInChildren<Dropdown>().value].text;
                EditorTools.Warning(unitid);
            }
            randomChance = core.setColor.GetComponentInChildren<Toggle>().isOn.ToString();
            EditorTools.Warning(randomChance);
            if (core.setColor.GetComponentInChildren<Toggle>().isOn )
            {
                colorId = core.RGB.GetComponentInChildren<Image>().color.r.ToString(CultureInfo.InvariantCulture) + "," + core.RGB.GetComponentInChildren<Image>().color.g.ToString(CultureInfo.InvariantCulture) + "," + core.RGB.GetComponentInChildren<Image>().color.b.ToString(CultureInfo.InvariantCulture);
                EditorTools.Warning(colorId);
            }
            if (core.CD.GetComponentInChildren<InputField>().text != null)
            {

                CD = core.CD.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(CD);
            }
            if (core.Damage.GetComponentInChildren<InputField>().text != null)
            {

                damagemultipmaintain = core.Damage.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(damagemultipmaintain);
            }

            if (core.ScreenSh.GetComponentInChildren<InputField>().text != null)
            {

                screenshakemaintain = core.ScreenSh.GetComponentInChildren<InputField>().text;
                EditorTools.Warning(screenshakemaintain);
            }




            EditorTools.SetHideFlags<GameObject>(gameObject2, HideFlags.DontSave);
            if (gameObject2.GetComponentInChildren<SpawnObject>())
            {
                SpawnObject[] spawnObjects = gameObject2.GetComponentsInChildren<SpawnObject>();
                for (int i = 0; i < spawnObjects.Length; i++)
                {

                    if (PermoveId != null && MoveEditor.perObjects.ContainsKey(PermoveId))
                        spawnObjects[i].objectToSpawn = MoveEditor.perObjects[PermoveId];
                }
            }
            if (screenshakemaintain != "")
            {
                if (gameObject2.GetComponentInChildren<AddScreensShake>())
                {
                    AddScreensShake[] screenShake = gameObject2.GetComponentsInChildren<AddScreensShake>();
                    foreach (var shake in screenShake)
                        shake.amount = float.Parse(screenshakemaintain);
                }
            }
            if (damagemultipmaintain != "")
            {
                if (gameObject2.GetComponentInChildren<Explosion>() || gameObject2.GetComponentInChildren<SpawnObject>() || gameObject2.GetComponentInChildren<AddObjectEffect>() || gameObject2.GetComponentInChildren<CollisionWeapon>() || gameObject2.GetComponentInChildren<ExplosionAddEffect>())
                {
                    if (gameObject2.GetComponentInChildren<Explosion>())
                    {
                        Explosion[] explosions = gameObject2.GetComponentsInChildren<Explosion>();
                        foreach (var expl in explosions)
                            expl.damage = float.Parse(damagemultipmaintain);
                    }
                    if (gameObject2.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spanobj = gameObject2.GetComponentsInChildren<SpawnObject>();
                        foreach (var spannob in spanobj)
                        {
                            spannob.objectToSpawn = GameObject.Instantiate(spannob.objectToSpawn, MoveEditor.pool.transform);
                            if (spannob.objectToSpawn.GetComponentInChildren<Explosion>())
                            {
                                Explosion[] explosions = spannob.objectToSpawn.GetComponentsInChildren<Explosion>();
                                foreach (var expl in explosions)
                                    expl.damage = float.Parse(damagemultipmaintain);
                            }
                            if (spannob.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                            {
                                ExplosionAddEffect[] explAdd = spannob.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                foreach (var expl in explAdd)
                                {
                                    expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);
                                    expl.EffectPrefab.damageMultiplier = float.Parse(damagemultipmaintain);

                                }
                            }



                        }
                    }
                    if (gameObject2.GetComponentInChildren<CollisionWeapon>())
                    {
                        CollisionWeapon[] explosions = gameObject2.GetComponentsInChildren<CollisionWeapon>();
                        foreach (var expl in explosions)
                            expl.damage = float.Parse(damagemultipmaintain);
                    }
                    if (gameObject2.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        ExplosionAddEffect[] explAdd = gameObject2.GetComponentsInChildren<ExplosionAddEffect>();
                        foreach (var expl in explAdd)
                        {
                            expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);

                            expl.EffectPrefab.damageMultiplier = float.Parse(damagemultipmaintain);


                        }
                    }


                }
            }
            if (gameObject2.GetComponentInChildren<DodgeMove>() && forcemotptpmaintain != "" && forcemotptpmaintain != null)
            {
                DodgeMove[] dodge = gameObject2.GetComponentsInChildren<DodgeMove>();
                foreach (var dogmove in dodge)
                    dogmove .forceMultiplier = float.Parse(forcemotptpmaintain);
            }
            if (gameObject2.GetComponentInChildren<UnitSpawner>() && unitid != "" && unitid != null)
            {
                UnitSpawner[] unitSpawners = gameObject2.GetComponentsInChildren<UnitSpawner>();
                for (int i = 0; i < unitSpawners.Length; i++)
                {

                    UnitBlueprint val = unitSpawners[i].unitBlueprint;
                    foreach (IDatabaseEntity entity in LandfallUnitDatabase.GetDatabase().UnitList)
                    {
                        UnitBlueprint Test2 = (UnitBlueprint)(object)entity;
                        if ((Test2.Entity.GUID.m_ID == int.Parse(unitid)) && Test2.Entity.GUID.m_modID == -2) val = Test2;

                    }
                    unitSpawners[i].unitBlueprint = val;
                }
            }
            if (colorId != "" && colorId != null)
            {
                if (randomChance == "" || bool.Parse(randomChance))
                {
                    string[] splitstring = colorId.Split(',');
                    Color color = new Color(float.Parse(splitstring[0], CultureInfo.InvariantCulture), float.Parse(splitstring[1], CultureInfo.InvariantCulture), float.Parse(splitstring[2], CultureInfo.InvariantCulture));


                    Material material = new Material(Shader.Find("Standard"));
                    material.color = color;
                    material.renderQueue = 3000;
                    Renderer[] renderers = gameObject2.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        List<Material> listMat = new List<Material>();
                        foreach (Material mat in renderer.materials)
                        {

                            listMat.Add(material);
                        }
                        renderer.materials = listMat.ToArray();
                    }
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
                            if (spaobj.objectToSpawn.transform.parent != MoveEditor.pool.transform)
                                spaobj.objectToSpawn = GameObject.Instantiate(spaobj.objectToSpawn, MoveEditor.pool.transform);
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
                        AddObjectEffect[] addeffect = gameObject2.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect add in addeffect)
                        {
                            add.EffectPrefab = GameObject.Instantiate(add.EffectPrefab, MoveEditor.pool.transform);
                            GameObject effet = add.EffectPrefab.gameObject;

                            Renderer[] renderers2 = effet.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (effet.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = effet.GetComponentsInChildren<ParticleSystemRenderer>();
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
            if (CD != null && CD != "")
            {
                ConditionalEvent[] Conditional = gameObject2.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent con in Conditional)
                {
                    foreach (ConditionalEventInstance EvenInst in con.events)
                    {
                        foreach (EventCondition eventCondition in EvenInst.conditions)
                            if (eventCondition.conditionType == EventCondition.ConditionType.Random)
                            {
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
        public void PlayMove()
        {
            float Force1 = 1f;
            float.TryParse(editorCore.Force.GetComponentInChildren<InputField>().text, out Force1);
            string PermoveId1 = editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text;
            editorCore.ForceBox.GetComponentInChildren<Rigidbody>().AddForce(editorCore.ForceBox.transform.up * Force1 * 1200, ForceMode.Acceleration);
            if (editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text] != null)
            {
                editorCore.RU.transform.GetChild(0).GetComponentInChildren<Unit>().data.targetData = editorCore.BU.transform.GetChild(0).GetComponentInChildren<Unit>().data;
                GameObject naageui = GameObject.Instantiate(editorCore.PerMove.GetComponentInChildren<PerMoves>().permoves[editorCore.PerMove.GetComponentInChildren<Dropdown>().options[editorCore.PerMove.GetComponentInChildren<Dropdown>().value].text], editorCore.RU.transform.GetChild(0).position, editorCore.RU.transform.GetChild(0).rotation, editorCore.RU.transform.GetChild(0));
                EditorTools.SetHideFlags<GameObject>(naageui, HideFlags.DontSave);


                if (naageui.GetComponentInChildren<SpawnObject>())
                {
                    SpawnObject[] spaw = naageui.GetComponentsInChildren<SpawnObject>();
                    foreach (SpawnObject sapob in spaw)
                        sapob.objectToSpawn = editorCore.PerObjectToSpawn.GetComponentInChildren<PerObjects>().perobjects[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().options[editorCore.PerObjectToSpawn.GetComponentInChildren<Dropdown>().value].text];



                }
                if (editorCore.ScreenSh.GetComponentInChildren<InputField>().text != "")
                    if (naageui.GetComponentInChildren<AddScreensShake>())
                    {
                        float scal = 1f;
                        float.TryParse(editorCore.ScreenSh.GetComponentInChildren<InputField>().text, out scal);
                        AddScreensShake[] screenShake = naageui.GetComponentsInChildren<AddScreensShake>();
                        foreach (var shake in screenShake)
                            shake.amount = scal;
                    }


                if (editorCore.Damage.GetComponentInChildren<InputField>().text != "")
                {


                    if (naageui.GetComponentInChildren<Explosion>() || naageui.GetComponentInChildren<SpawnObject>() || naageui.GetComponentInChildren<AddObjectEffect>() || naageui.GetComponentInChildren<CollisionWeapon>() || naageui.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        float scal = 100;
                        float.TryParse(editorCore.Damage.GetComponentInChildren<InputField>().text, out scal);
                        if (naageui.GetComponentInChildren<Explosion>())
                        {
                            Explosion[] explosions = naageui.GetComponentsInChildren<Explosion>();
                            foreach (var expl in explosions)
                                expl.damage = scal;
                        }
                        if (naageui.GetComponentInChildren<SpawnObject>())
                        {
                            SpawnObject[] spanobj = naageui.GetComponentsInChildren<SpawnObject>();
                            foreach (var spannob in spanobj)
                            {
                                spannob.objectToSpawn = GameObject.Instantiate(spannob.objectToSpawn, MoveEditor.pool.transform);
                                if (spannob.objectToSpawn.GetComponentInChildren<Explosion>())
                                {
                                    Explosion[] explosions = spannob.objectToSpawn.GetComponentsInChildren<Explosion>();
                                    foreach (var expl in explosions)
                                        expl.damage = scal;
                                }
                                EditorTools.SetColor(spannob.objectToSpawn, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);
                                if (spannob.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                                {
                                    ExplosionAddEffect[] explAdd = spannob.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                    foreach (var expl in explAdd)
                                    {
                                        expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);
                                        expl.EffectPrefab.damageMultiplier = scal;
                                        EditorTools.SetColor(expl.EffectPrefab.gameObject, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);
                                    }
                                }


                            }
                        }
                        if (naageui.GetComponentInChildren<CollisionWeapon>())
                        {
                            CollisionWeapon[] explosions = naageui.GetComponentsInChildren<CollisionWeapon>();
                            foreach (var expl in explosions)
                                expl.damage = scal;
                        }
                        if (naageui.GetComponentInChildren<ExplosionAddEffect>())
                        {
                            ExplosionAddEffect[] explAdd = naageui.GetComponentsInChildren<ExplosionAddEffect>();
                            foreach (var expl in explAdd)
                            {
                                expl.EffectPrefab = GameObject.Instantiate(expl.EffectPrefab, MoveEditor.pool.transform);

                                expl.EffectPrefab.damageMultiplier = scal;
                                EditorTools.SetColor(expl.EffectPrefab.gameObject, editorCore.RGB.GetComponentInChildren<Image>().color, editorCore.UseParticle.GetComponentInChildren<Toggle>().isOn);

                            }
                        }


                    }
                }
                if (naageui.GetComponentInChildren<DodgeMove>() && editorCore.Force.GetComponentInChildren<InputField>().text != "")
                {
                    float scal = 1f;
                    float.TryParse(editorCore.Force.GetComponentInChildren<InputField>().text, out scal);
                    DodgeMove[] dodge = naageui.GetComponentsInChildren<DodgeMove>();
                    foreach (var dogmove in dodge)
                        dogmove.forceMultiplier = scal;
                }
                if (naageui.GetComponentInChildren<UnitSpawner>() && PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text] != null)
                {
                    UnitSpawner[] unitSpawners = naageui.GetComponentsInChildren<UnitSpawner>();
                    foreach (var unitSpawner in unitSpawners)
                        unitSpawner.unitBlueprint = PerUnits.units[editorCore.PerUnit.GetComponentInChildren<Dropdown>().options[editorCore.PerUnit.GetComponentInChildren<Dropdown>().value].text];
                }

                if (editorCore.setColor.GetComponentInChildren<Toggle>().isOn )
                {

                    Color color = editorCore.RGB.GetComponentInChildren<Image>().color;


                    Material material = new Material(Shader.Find("Standard"));
                    material.SetOverrideTag("RenderType", "Transparent");
                    material.SetFloat("_Mode", 3f);
                    material.SetInt("_SrcBlend", 5);
                    material.SetInt("_DstBlend", 10);
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.color = color;
                    material.renderQueue = 3000;
                    Renderer[] renderers = naageui.GetComponentsInChildren<Renderer>();
                    foreach (Renderer renderer in renderers)
                    {
                        List<Material> listMat = new List<Material>();
                        foreach (Material mat in renderer.materials)
                        {

                            listMat.Add(material);
                        }
                        renderer.materials = listMat.ToArray();
                    }
                    if (naageui.GetComponentInChildren<ParticleSystemRenderer>())
                    {
                        ParticleSystemRenderer[] renderers2 = naageui.GetComponentsInChildren<ParticleSystemRenderer>();
                        foreach (ParticleSystemRenderer rend in renderers2)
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

                    if (naageui.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spawn = naageui.GetComponentsInChildren<SpawnObject>();
                        foreach (SpawnObject spaobj in spawn)
                        {
                            if (spaobj.objectToSpawn.transform.parent != MoveEditor.pool.transform)
                                spaobj.objectToSpawn = GameObject.Instantiate(spaobj.objectToSpawn, MoveEditor.pool.transform);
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
                    if (naageui.GetComponentInChildren<AddObjectEffect>())
                    {
                        AddObjectEffect[] addeffect = naageui.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect add in addeffect)
                        {
                            add.EffectPrefab = GameObject.Instantiate(add.EffectPrefab, MoveEditor.pool.transform);
                            GameObject effet = add.EffectPrefab.gameObject;

                            Renderer[] renderers2 = effet.GetComponentsInChildren<Renderer>();
                            foreach (Renderer renderer in renderers2)
                            {
                                List<Material> listMat = new List<Material>();
                                foreach (Material mat in renderer.materials)
                                {

                                    listMat.Add(material);
                                }
                                renderer.materials = listMat.ToArray();
                            }

                            if (effet.GetComponentInChildren<ParticleSystemRenderer>())
                            {
                                ParticleSystemRenderer[] renderers3 = effet.GetComponentsInChildren<ParticleSystemRenderer>();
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
                    float.TryParse(editorCore.CD.GetComponentInChildren<InputField>().text, out scal);
                    ConditionalEvent[] Conditional = naageui.GetComponentsInChildren<ConditionalEvent>();
                    foreach (ConditionalEvent con in Conditional)
                    {
                        foreach (ConditionalEventInstance EvenInst in con.events)
                        {
                            foreach (EventCondition eventCondition in EvenInst.conditions)
                                if (eventCondition.conditionType == EventCondition.ConditionType.Random)
                                {
                                    eventCondition.counter = scal;
                                    eventCondition.value = scal;
                                    eventCondition.valueType = EventCondition.ValueType.Value;
                                }
                        }

                    }
                }
                ConditionalEvent[] cond = naageui.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent con in cond)
                    con.DoMovesAndContinuousEvent(con.NetworkId);
            }
        }

        // Use this for initialization
        public void Start()
        {

            this.GetComponentInChildren<Button>().onClick.AddListener( delegate { PlayMove(); });

        }
        void me()
        {
            PlayMove();

        }
    }
}
