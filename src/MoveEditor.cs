/*
 * Loads custom combat moves from .move files and registers them in the game's content database as
 * modified clones of existing moves. Once the service locator and save loader exist, LoadMoves
 * indexes every loaded SpecialAbility, Explosion, spawnable object and UnitBlueprint by name into
 * static dictionaries, writes index text files and prepares the folders, then calls ReaderStart.
 * ReaderStart parses each file and passes it to ReadMove, which clones the named base move into a
 * hidden inactive pool, applies overrides for name, ID, icon, color, damage, force, unit, screen
 * shake and cooldown, and adds the clone to m_combatMoves. Moves containing a UnitSpawner wait
 * until after a workshop refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BepInEx;
using Landfall.TABS;
using UnityEngine;
using System.Linq;
using Landfall.TABS.Workshop;
using Landfall.TABS.UnitEditor;
using DM;

namespace Move_Editor
{
    /// <summary>
    /// The lookup tables and paths are static, so every instance shares them; the instance fields
    /// secondread and readers drive the two-pass load in ReaderStart.
    /// </summary>
    public class MoveEditor : MonoBehaviour
    {
        /// <summary>
        /// Root folder for move data under the plugin path. It is assigned in LoadMoves just before
        /// ReaderStart, so it is null until the coroutine reaches that point.
        /// </summary>
        public static string EditorPath;
        /// <summary>
        /// Folder scanned for *.move files; ReaderStart reads it again on every call.
        /// </summary>
        public static string MovePath;
        /// <summary>
        /// Folder whose files GetSprite searches for icons.
        /// </summary>
        public static string IconPath;

        /// <summary>
        /// Full paths of the *.move files, refreshed on each ReaderStart call.
        /// </summary>
        public static string[] allmoves;
        /// <summary>
        /// Base moves keyed by ability name. LoadMoves makes keys unique by appending '-' and
        /// renames the ability's Entity.Name to match, so a key from LoadMoves equals its ability's
        /// current name. PerMove in a move file is looked up here.
        /// </summary>
        public static Dictionary<string, GameObject> permoves = new Dictionary<string, GameObject>();
        /// <summary>
        /// Spawnable prefabs keyed by GameObject name: Explosion objects (renamed with '-' suffixes
        /// like permoves) plus the first objectToSpawn seen under each name from any SpawnObject.
        /// PerSpawn in a move file is looked up here.
        /// </summary>
        public static Dictionary<string, GameObject> perObjects = new Dictionary<string, GameObject>();
        /// <summary>
        /// Full paths of every file in IconPath; null until LoadMoves sets it, in which case
        /// GetSprite returns no icon.
        /// </summary>
        public static string[] allicons;
        /// <summary>
        /// Inactive, DontDestroyOnLoad parent for every clone this class makes. Because the parent
        /// is inactive, cloned moves and effect prefabs under it stay inactive and act as templates
        /// that survive scene loads.
        /// </summary>
        public static GameObject pool;
        /// <summary>
        /// Unit blueprints keyed by name with '-' suffixes for duplicates. Unlike the other tables,
        /// the blueprint itself is not renamed, so a second blueprint named "Unit" is reachable
        /// only through the key "Unit-".
        /// </summary>
        public static Dictionary<string, UnitBlueprint> perunits = new Dictionary<string, UnitBlueprint>();
        /// <summary>
        /// Every move registered by ReadMove or ReadMoveCanlog. ReaderStart creates the list, so
        /// ReadMoveCanlog depends on ReaderStart having run first.
        /// </summary>
        public static List<GameObject> moves;

        /// <summary>
        /// False during the first pass of ReaderStart; while false, ReadMove defers any move with a
        /// UnitSpawner into readers instead of finishing it.
        /// </summary>
        public bool secondread = false;

        /// <summary>
        /// Creates the folder only if it does not exist, so repeated calls are harmless.
        /// </summary>
        static void CheckPath(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Loading runs as a coroutine because it has to wait for game services that are not ready
        /// when this component wakes.
        /// </summary>
        private void Awake()
        {
            StartCoroutine(LoadMoves());
        }

        /// <summary>
        /// Adds any abilities or explosions not yet in the tables and writes two index files,
        /// perMoves.txt and perObjects.txt, listing the names a move file can use for PerMove and
        /// PerSpawn. Called by LoadMoves after the tables are filled, so its ContainsKey checks
        /// find the renamed entries.
        /// </summary>
        void SpawnPer()
        {
            // Unlike LoadMoves, this skips empty names and duplicates instead of suffixing them.
            foreach (SpecialAbility item in Resources.FindObjectsOfTypeAll<SpecialAbility>())
            {
                if (!permoves.ContainsKey(item.Entity.Name) && item.Entity.Name != "")
                    permoves.Add(item.Entity.Name, item.gameObject);
            }

            foreach (Explosion item2 in Resources.FindObjectsOfTypeAll<Explosion>())
            {
                if (!perObjects.ContainsKey(item2.gameObject.name) && item2.gameObject.name != "")
                    perObjects.Add(item2.gameObject.name, item2.gameObject);
            }

            // Each index file is written only when absent, so an existing file is never
            // regenerated even if the set of loaded moves changes; delete it to get a new listing.
            string path = Path.Combine(Paths.PluginPath, "PerObjects");
            CheckPath(path);
            if (!File.Exists(Path.Combine(path, "perMoves.txt")))
            {
                // Each entry is written as a block of lines: index, name, numeric ID, optional
                // capability flags, then a blank separator line.
                StreamWriter writer = File.CreateText(Path.Combine(path, "perMoves.txt"));
                foreach (var pair in permoves)
                {
                    GameObject obj = pair.Value;
                    string key = pair.Key;
                    // The index is the value's position in the dictionary's current enumeration
                    // order, found by a linear IndexOf on a fresh list, so it costs O(n) per
                    // entry.
                    writer.WriteLine(permoves.Values.ToList().IndexOf(obj));
                    writer.WriteLine(key);
                    // Writes only the m_ID part of the ability's GUID.
                    writer.WriteLine(obj.GetComponentInChildren<SpecialAbility>().Entity.GUID.m_ID.ToString());
                    // These flags tell the user which overrides in a move file affect this base
                    // move: PerSpawn needs a SpawnObject, PerUnitId a UnitSpawner and PerForce a
                    // DodgeMove.
                    if (obj.GetComponentInChildren<SpawnObject>())
                        writer.WriteLine("CanUsePerObjectSpawn:true");
                    if (obj.GetComponentInChildren<UnitSpawner>())
                        writer.WriteLine("CanUsePerUnitSpawn:true");
                    if (obj.GetComponentInChildren<DodgeMove>())
                        writer.WriteLine("CanUsePerDodgeForce:true");
                    writer.WriteLine("");
                }
                writer.Close();
            }
            if (!File.Exists(Path.Combine(path, "perObjects.txt")))
            {
                StreamWriter writer = File.CreateText(Path.Combine(path, "perObjects.txt"));
                foreach (var pair in perObjects)
                {
                    GameObject obj = pair.Value;
                    string key = pair.Key;
                    // Same index scheme as above, but perObjects entries get only index and name.
                    writer.WriteLine(perObjects.Values.ToList().IndexOf(obj));
                    writer.WriteLine(key);
                    writer.WriteLine("");
                }
                writer.Close();
            }
        }

        /// <summary>
        /// Builds the lookup tables once the game is ready, creates the folders, lists move and
        /// icon files, and hands over to ReaderStart.
        /// </summary>
        private IEnumerator LoadMoves()
        {
            // The three waits run in order: first a ServiceLocator in the scene, then a registered
            // ISaveLoaderService, then a fixed 0.6 s delay before any asset scan.
            yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            yield return new WaitUntil(() => ServiceLocator.GetService<ISaveLoaderService>() != null);
            yield return new WaitForSeconds(0.6f);

            // FindObjectsOfTypeAll includes inactive objects and loaded prefabs, not just scene
            // instances.
            foreach (SpecialAbility item in Resources.FindObjectsOfTypeAll<SpecialAbility>())
            {
                // avoid duplicate keys
                string key = item.Entity.Name;
                // For three abilities all named "Fireball" this gives keys "Fireball", "Fireball-"
                // and "Fireball--". Renaming the entity as well keeps each ability's displayed
                // name equal to the key a move file must use.
                while (permoves.ContainsKey(key))
                {
                    key += "-";
                    item.Entity.Name += "-";
                }

                // Empty names are added too; only the first empty-named ability gets the key "",
                // later ones get "-", "--" and so on.
                permoves.Add(key, item.gameObject);
            }

            foreach (Explosion item2 in Resources.FindObjectsOfTypeAll<Explosion>())
            {
                // avoid duplicate keys
                string key = item2.gameObject.name;
                // Same suffix scheme as for abilities, applied to the GameObject name.
                while (perObjects.ContainsKey(key))
                {
                    key += "-";
                    item2.gameObject.name += "-";
                }

                perObjects.Add(key, item2.gameObject);
            }

            // Scans every loaded GameObject for SpawnObject components so that projectiles and
            // other spawned prefabs can also be used as PerSpawn targets, not only Explosion
            // objects.
            foreach (GameObject item in Resources.FindObjectsOfTypeAll<GameObject>())
            {
                if (item.GetComponentInChildren<SpawnObject>())
                {
                    foreach (SpawnObject item2 in item.GetComponentsInChildren<SpawnObject>())
                    {
                        if (item2.objectToSpawn && !string.IsNullOrEmpty(item2.objectToSpawn.name))
                        {
                            string key = item2.objectToSpawn.name;
                            // A name already present keeps its first object; later prefabs with
                            // the same name are ignored here, not suffixed.
                            if (!perObjects.ContainsKey(key))
                                perObjects.Add(key, item2.objectToSpawn);
                        }
                    }
                }
            }

            foreach (UnitBlueprint item in Resources.FindObjectsOfTypeAll<UnitBlueprint>())
            {
                // avoid duplicate keys
                string key = item.Entity.Name;
                // Only the key gets the suffix; the blueprint's Entity.Name is left unchanged.
                while (perunits.ContainsKey(key))
                    key += "-";

                perunits.Add(key, item);
            }

            // Runs after all tables are filled, so the index files list the suffixed names a move
            // file must use.
            SpawnPer();
            EditorPath = Path.Combine(Paths.PluginPath, "Moves");
            MovePath = Path.Combine(EditorPath, "MyMoves");
            IconPath = Path.Combine(EditorPath, "Icons");
            CheckPath(EditorPath);
            CheckPath(MovePath);
            CheckPath(IconPath);
            // Both lists hold full paths, because Directory.GetFiles returns the folder path
            // joined with each file name.
            allmoves = Directory.GetFiles(MovePath, "*.move");
            allicons = Directory.GetFiles(IconPath);
            ReaderStart();
        }

        /// <summary>
        /// Creates the pool and move list if needed, reads every *.move file in two passes, and
        /// registers each move. Moves with a UnitSpawner are held back in readers during the first
        /// pass and finished after the workshop refresh.
        /// </summary>
        public void ReaderStart()
        {
            // The pool is inactive, so clones parented under it do not run in the scene; DontSave
            // and DontDestroyOnLoad keep it alive across scene loads and out of saved scenes.
            if (pool == null)
            {
                pool = new GameObject();
                pool.name = "pool";
                pool.hideFlags = HideFlags.DontSave;
                DontDestroyOnLoad(pool);
                pool.SetActive(false);
            }
            if (moves == null)
                moves = new List<GameObject>();
            // Rescans the folder so that files added since LoadMoves are included.
            allmoves = Directory.GetFiles(MovePath, "*.move");
            for (int i = 0; i < allmoves.Length; i++)
            {
                StreamReader reader = new StreamReader(allmoves[i]);
                // The file is fully parsed in the constructor, so the reader can be closed before
                // ReadMove uses the parsed data.
                ReaderTexttoJson moveFile = new ReaderTexttoJson(reader);
                reader.Close();
                ReadMove(moveFile);
            }
            // From here on, ReadMove no longer defers UnitSpawner moves, so the loop below
            // finishes the ones held back in the first pass.
            secondread = true;
            // The mod content refresh runs between the passes, so deferred unit-spawning moves are
            // finished after it.
            ServiceLocator.GetService<CustomContentLoaderModIO>().QuickRefresh(WorkshopContentType.Mod, null);
            for (int i = 0; i < readers.Count; i++)
            {
                ReadMove(readers[i]);
            }
            // Cleared so that a later call to ReaderStart does not process the same deferred files
            // again.
            readers.Clear();
        }

        /// <summary>
        /// Parsed move files deferred in the first pass because their base move has a UnitSpawner.
        /// </summary>
        public List<ReaderTexttoJson> readers = new List<ReaderTexttoJson>();

        /// <summary>
        /// Finds an icon whose file path contains the move name and loads it as a sprite. Returns
        /// null when there are no icons or nothing matches.
        /// </summary>
        Sprite GetSprite(string name)
        {
            // try to find an icon file that contains the move name
            string iconfile = "";
            if (allicons != null)
            {
                foreach (string path in allicons)
                {
                    // This is a plain substring test on the full path, and the last match wins:
                    // for a move named "Fire", both "Fire.png" and "Fireball.png" match, and
                    // whichever comes later in allicons is used.
                    if (path.Contains(name))
                        iconfile = path;
                }
            }

            if (iconfile == "")
                return null;

            // iconfile is already an absolute path from Directory.GetFiles, and Path.Combine
            // returns its second argument unchanged when that argument is rooted, so fullpath
            // equals iconfile.
            string fullpath = Path.Combine(IconPath, iconfile);

            byte[] fileData = File.ReadAllBytes(fullpath);
            // The 64x64 size is only a starting size; LoadImage replaces it with the dimensions of
            // the decoded PNG or JPG.
            Texture2D texture = new Texture2D(64, 64);
            texture.LoadImage(fileData);

            // The sprite covers the whole texture, with its pivot at the center.
            return Sprite.Create(
                texture,
                new Rect(0f, 0f, texture.width, texture.height),
                new Vector2(0.5f, 0.5f)
            );
        }

        /// <summary>
        /// Builds one custom move from a parsed file: clones the PerMove base move into the pool,
        /// applies each override present in the file, and adds the clone to the combat move
        /// database and to moves. Returns early, without registering anything, when the base move
        /// is unknown or when a UnitSpawner move is deferred in the first pass.
        /// </summary>
        public void ReadMove(ReaderTexttoJson moveFile)
        {
            string name = "";
            string pername = "";
            string Spawn = "";
            string modid = "";
            string id = "";
            string forcem = "";
            string unitid = "";
            string color = "";
            string cd = "";
            string damage = "";
            string sc = "";
            // Pre-set to "True", but the TryGetValue below overwrites it even when the key is
            // missing, which is why the color step also accepts null or empty as true.
            string setcolor = "True";
            string setparticle = "True";
            // Each value is logged as it is read. A missing key leaves null, which the later null
            // and empty checks treat as no override.
            moveFile.json.TryGetValue("Name", out name);
            EditorTools.Warning(name);
            moveFile.json.TryGetValue("ModID", out modid);
            EditorTools.Warning(modid);
            moveFile.json.TryGetValue("ID", out id);
            EditorTools.Warning(id);
            moveFile.json.TryGetValue("PerMove", out pername);
            EditorTools.Warning(pername);
            moveFile.json.TryGetValue("PerSpawn", out Spawn);
            EditorTools.Warning(Spawn);
            moveFile.json.TryGetValue("PerForce", out forcem);
            EditorTools.Warning(forcem);
            moveFile.json.TryGetValue("PerUnitId", out unitid);
            EditorTools.Warning(unitid);
            moveFile.json.TryGetValue("Color", out color);
            EditorTools.Warning(color);
            moveFile.json.TryGetValue("CD", out cd);
            EditorTools.Warning(cd);
            moveFile.json.TryGetValue("Damage", out damage);
            EditorTools.Warning(damage);
            moveFile.json.TryGetValue("SC", out sc);
            EditorTools.Warning(sc);
            moveFile.json.TryGetValue("SetColor?", out setcolor);
            EditorTools.Warning(setcolor);
            // Guarded by ContainsKey so that setparticle keeps "True" when the file has no
            // UseParticle? entry; it is passed to bool.Parse in several places below.
            if (moveFile.json.ContainsKey("UseParticle?"))
            {
                moveFile.json.TryGetValue("UseParticle?", out setparticle);
                EditorTools.Warning(setparticle);
            }
            GameObject per;
            // A missing PerMove key becomes "" and so matches only a base move with an empty name.
            permoves.TryGetValue(pername ?? "", out per);
            if (per == null)
                return;
            // Cloning under the inactive pool keeps the new move inactive, and leaves the base
            // move in permoves unchanged.
            GameObject move = UnityEngine.Object.Instantiate(per, pool.transform);
            move.transform.SetParent(pool.transform);
            EditorTools.SetHideFlags(move, HideFlags.DontSave);

            move.GetComponentInChildren<SpecialAbility>().Entity.Name = name;
            int intmodid = 1;
            int intmoveid = 114514;
            // int.TryParse writes 0 to its out argument when the text is missing or not a number,
            // so an absent ModID or ID gives 0 in the DatabaseID rather than the pre-set values.
            int.TryParse(modid, out intmodid);
            int.TryParse(id, out intmoveid);
            // This GUID becomes the key in m_combatMoves, so two move files with the same ModID
            // and ID pair collide when registered.
            move.GetComponentInChildren<SpecialAbility>().Entity.GUID = new DatabaseID(intmodid, intmoveid);

            // The icon is chosen by the move's Name, not by its file name.
            move.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = GetSprite(name);

            // Sets the private flag m_showInEditor by reflection so the cloned move shows up in
            // the unit editor.
            EditorTools.SetField(move.GetComponentInChildren<CharacterItem>(), "m_showInEditor", true);

            EditorTools.Warning(Tool.GetField(move.GetComponentInChildren<CharacterItem>(), "m_showInEditor"));
            // The clone is created before this check, so a deferred move leaves this first clone
            // in the pool, and the second pass builds a new one from the same file.
            if (move.GetComponentInChildren<UnitSpawner>())
            {
                if (!secondread)
                {
                    readers.Add(moveFile);
                    return;
                }
            }
            // Replaces all tags inherited from the base move with a single Physical tag whose
            // value is "Custom".
            move.GetComponentInChildren<SpecialAbility>().tags = new List<CharacterItem.Tag>(1)
            {
                new CharacterItem.Tag()
                {
                    tagType = CharacterItem.TagType.Physical,
                    value = "Custom"
                }

            };
            // Stays white unless a color is applied below; spawned objects and effects are later
            // recolored with this value even when the file has no Color.
            Color moveColor = Color.white;
            if (color != "" && color != null)
            {
                // bool.Parse accepts "True" or "False" in any letter case and throws on other
                // text.
                if (string.IsNullOrEmpty(setcolor) || bool.Parse(setcolor))
                {
                    // Color must hold at least three comma-separated numbers, parsed with the
                    // invariant culture so '.' is always the decimal point: "1,0.5,0" gives an
                    // opaque color with alpha 1, and "1,0.5,0,0.25" adds alpha 0.25.
                    string[] channels = color.Split(',');
                    moveColor = new Color(float.Parse(channels[0], CultureInfo.InvariantCulture), float.Parse(channels[1], CultureInfo.InvariantCulture), float.Parse(channels[2], CultureInfo.InvariantCulture));
                    if (channels.Length == 4)
                        moveColor = new Color(float.Parse(channels[0], CultureInfo.InvariantCulture), float.Parse(channels[1], CultureInfo.InvariantCulture), float.Parse(channels[2], CultureInfo.InvariantCulture), float.Parse(channels[3], CultureInfo.InvariantCulture));
                    EditorTools.SetColor(move, moveColor, bool.Parse(setparticle));
                }
            }

            // Points every SpawnObject in the clone at the PerSpawn prefab when that name exists
            // in perObjects; an unknown name leaves the base move's spawn target in place.
            if (move.GetComponentInChildren<SpawnObject>())
            {
                SpawnObject[] spawns = move.GetComponentsInChildren<SpawnObject>();
                for (int i = 0; i < spawns.Length; i++)
                {
                    if (Spawn != null && perObjects.ContainsKey(Spawn))
                        spawns[i].objectToSpawn = perObjects[Spawn];
                }
            }
            // Screen shake amount is parsed with the current culture, unlike Color.
            if (sc != "" && sc != null)
            {
                if (move.GetComponentInChildren<AddScreensShake>())
                {
                    AddScreensShake[] screenShake = move.GetComponentsInChildren<AddScreensShake>();
                    foreach (AddScreensShake ss in screenShake)
                    {
                        ss.amount = float.Parse(sc);
                    }
                }
            }
            // One Damage value is used for direct damage on Explosion and CollisionWeapon
            // components, and as the damageMultiplier of effect prefabs. It is parsed with the
            // current culture.
            if (damage != "" && damage != null)
            {
                if (move.GetComponentInChildren<Explosion>() || move.GetComponentInChildren<SpawnObject>() || move.GetComponentInChildren<AddObjectEffect>() || move.GetComponentInChildren<CollisionWeapon>() || move.GetComponentInChildren<ExplosionAddEffect>())
                {
                    if (move.GetComponentInChildren<Explosion>())
                    {
                        Explosion[] explosions = move.GetComponentsInChildren<Explosion>();
                        foreach (Explosion item in explosions)
                        {
                            item.damage = float.Parse(damage);
                        }
                    }
                    if (move.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spawnObjects = move.GetComponentsInChildren<SpawnObject>();
                        foreach (SpawnObject item in spawnObjects)
                        {
                            // The spawned prefab is cloned into the pool before it is changed, so
                            // the shared prefab from perObjects, which other moves may also use,
                            // keeps its original damage and color.
                            item.objectToSpawn = UnityEngine.Object.Instantiate(item.objectToSpawn, pool.transform);
                            EditorTools.SetColor(item.objectToSpawn, moveColor, bool.Parse(setparticle));
                            if (item.objectToSpawn.GetComponentInChildren<Explosion>())
                            {
                                Explosion[] explosions = item.objectToSpawn.GetComponentsInChildren<Explosion>();
                                foreach (Explosion item2 in explosions)
                                {
                                    item2.damage = float.Parse(damage);
                                }
                            }
                            if (item.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                            {
                                ExplosionAddEffect[] addEffects = item.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                foreach (ExplosionAddEffect item2 in addEffects)
                                {
                                    // Effect prefabs are cloned for the same reason, so changing
                                    // damageMultiplier affects only this move's copy.
                                    item2.EffectPrefab = UnityEngine.Object.Instantiate(item2.EffectPrefab, pool.transform);
                                    item2.EffectPrefab.damageMultiplier = float.Parse(damage);
                                    EditorTools.SetColor(item2.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                                }
                            }
                            if (item.objectToSpawn.GetComponentInChildren<AddObjectEffect>())
                            {
                                AddObjectEffect[] objectEffects = item.objectToSpawn.GetComponentsInChildren<AddObjectEffect>();
                                foreach (AddObjectEffect item2 in objectEffects)
                                {
                                    item2.EffectPrefab = UnityEngine.Object.Instantiate(item2.EffectPrefab, pool.transform);
                                    item2.EffectPrefab.damageMultiplier = float.Parse(damage);
                                    EditorTools.SetColor(item2.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                                }
                            }
                        }
                    }
                    if (move.GetComponentInChildren<AddObjectEffect>())
                    {
                        AddObjectEffect[] objectEffects = move.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect item in objectEffects)
                        {
                            // Effects attached directly to the move are cloned as well, so the
                            // shared effect prefab is not changed.
                            item.EffectPrefab = UnityEngine.Object.Instantiate(item.EffectPrefab, pool.transform);
                            item.EffectPrefab.damageMultiplier = float.Parse(damage);
                            EditorTools.SetColor(item.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                        }
                    }
                    if (move.GetComponentInChildren<CollisionWeapon>())
                    {
                        CollisionWeapon[] collision = move.GetComponentsInChildren<CollisionWeapon>();
                        foreach (CollisionWeapon item in collision)
                        {
                            item.damage = float.Parse(damage);
                        }
                    }
                    if (move.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        ExplosionAddEffect[] addEffects = move.GetComponentsInChildren<ExplosionAddEffect>();
                        foreach (ExplosionAddEffect item in addEffects)
                        {
                            item.EffectPrefab = UnityEngine.Object.Instantiate(item.EffectPrefab, pool.transform);
                            item.EffectPrefab.damageMultiplier = float.Parse(damage);
                            // For these effects, the component's own GameObject in the clone is
                            // recolored, not the new effect prefab copy.
                            EditorTools.SetColor(item.gameObject, moveColor, bool.Parse(setparticle));
                        }
                    }
                }

            }
            // PerForce sets forceMultiplier on every DodgeMove in the clone.
            if (move.GetComponentInChildren<DodgeMove>())
            {
                if (forcem != "" && forcem != null)
                {
                    DodgeMove[] dodgem = move.GetComponentsInChildren<DodgeMove>();
                    foreach (DodgeMove item in dodgem)
                    {
                        item.forceMultiplier = float.Parse(forcem);
                    }
                }
            }
            // PerUnitId is looked up in perunits, so duplicate blueprint names need their '-'
            // suffix. An unknown ID leaves each spawner's blueprint unchanged, because the
            // assignment happens only on a hit.
            if (move.GetComponentInChildren<UnitSpawner>())
            {
                if (unitid != "" && unitid != null)
                {
                    UnitSpawner[] unitSpawners = move.GetComponentsInChildren<UnitSpawner>();
                    for (int i = 0; i < unitSpawners.Length; i++)
                    {
                        UnitBlueprint unit = unitSpawners[i].unitBlueprint;
                        if (perunits.TryGetValue(unitid, out unit))
                            unitSpawners[i].unitBlueprint = unit;
                    }
                }
            }
            // CD sets a fixed cooldown: for each CooldownTimer condition in every
            // ConditionalEvent, counter, value and cooldownRange all get the parsed number and the
            // extra random cooldown is set to 0. Other condition types are left unchanged.
            if (cd != "" && cd != null)
            {
                ConditionalEvent[] cdevents = move.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent cdevent in cdevents)
                {
                    foreach (ConditionalEventInstance eventInstance in cdevent.events)
                    {
                        foreach (EventCondition condition in eventInstance.conditions)
                        {
                            if (condition.conditionType == EventCondition.ConditionType.CooldownTimer)
                            {
                                condition.counter = float.Parse(cd);
                                condition.value = float.Parse(cd);
                                condition.valueType = EventCondition.ValueType.Number;
                                condition.cooldownRange = float.Parse(cd);
                                condition.extraRandomCooldown = 0;
                            }
                        }
                    }
                }
            }
            // Registration gets the private m_combatMoves dictionary by reflection, adds the move
            // under its GUID, and writes the same dictionary back. Dictionary.Add throws if the
            // GUID is already present, which stops the move before it is added to moves.
            Dictionary<DatabaseID, GameObject> newmoves;
            EditorTools.Error(Tool.GetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves"));
            newmoves = (Dictionary<DatabaseID, GameObject>)Tool.GetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves");

            newmoves.Add(move.GetComponentInChildren<SpecialAbility>().Entity.GUID, move);
            EditorTools.SetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves", newmoves);
            // Only moves that got this far are in moves, so base moves that were not found,
            // deferred moves and moves that failed to register are never listed.
            moves.Add(move);
        }

        /// <summary>
        /// Does the same work as ReadMove for a single file but returns the registered clone, or
        /// null when PerMove is unknown. It creates the pool itself if needed and never defers
        /// UnitSpawner moves, but it still relies on moves having been created by ReaderStart.
        /// </summary>
        public GameObject ReadMoveCanlog(ReaderTexttoJson moveFile)
        {
            // Same pool setup as in ReaderStart, so this method can run before ReaderStart has
            // created the pool.
            if (pool == null)
            {
                pool = new GameObject();
                pool.name = "pool";
                pool.hideFlags = HideFlags.DontSave;
                DontDestroyOnLoad(pool);
                pool.SetActive(false);
            }
            string name = "";
            string pername = "";
            string Spawn = "";
            string modid = "";
            string id = "";
            string forcem = "";
            string unitid = "";
            string color = "";
            string cd = "";
            string damage = "";
            string sc = "";
            // As in ReadMove, a missing SetColor? key leaves null, and null is treated as true
            // further down.
            string setcolor = "True";
            string setparticle = "True";
            moveFile.json.TryGetValue("Name", out name);
            EditorTools.Warning(name);
            moveFile.json.TryGetValue("ModID", out modid);
            EditorTools.Warning(modid);
            moveFile.json.TryGetValue("ID", out id);
            EditorTools.Warning(id);
            moveFile.json.TryGetValue("PerMove", out pername);
            EditorTools.Warning(pername);
            moveFile.json.TryGetValue("PerSpawn", out Spawn);
            EditorTools.Warning(Spawn);
            moveFile.json.TryGetValue("PerForce", out forcem);
            EditorTools.Warning(forcem);
            moveFile.json.TryGetValue("PerUnitId", out unitid);
            EditorTools.Warning(unitid);
            moveFile.json.TryGetValue("Color", out color);
            EditorTools.Warning(color);
            moveFile.json.TryGetValue("CD", out cd);
            EditorTools.Warning(cd);
            moveFile.json.TryGetValue("Damage", out damage);
            EditorTools.Warning(damage);
            moveFile.json.TryGetValue("SC", out sc);
            EditorTools.Warning(sc);
            moveFile.json.TryGetValue("SetColor?", out setcolor);
            EditorTools.Warning(setcolor);
            // Keeps the "True" default when the file has no UseParticle? entry, because the value
            // is passed to bool.Parse below.
            if (moveFile.json.ContainsKey("UseParticle?"))
            {
                moveFile.json.TryGetValue("UseParticle?", out setparticle);
                EditorTools.Warning(setparticle);
            }
            GameObject per;
            // A missing PerMove name becomes "", and an unknown name returns null before any clone
            // is made.
            permoves.TryGetValue(pername ?? "", out per);
            if (per == null)
                return null;
            GameObject move = UnityEngine.Object.Instantiate(per, pool.transform);

            move.transform.SetParent(pool.transform);
            EditorTools.SetHideFlags(move, HideFlags.DontSave);
            move.GetComponentInChildren<SpecialAbility>().Entity.Name = name;
            int intmodid = 1;
            int intmoveid = 114514;
            // Missing or non-numeric ModID or ID values become 0, as in ReadMove.
            int.TryParse(modid, out intmodid);
            int.TryParse(id, out intmoveid);
            move.GetComponentInChildren<SpecialAbility>().Entity.GUID = new DatabaseID(intmodid, intmoveid);

            move.GetComponentInChildren<SpecialAbility>().Entity.SpriteIcon = GetSprite(name);

            EditorTools.SetField(move.GetComponentInChildren<CharacterItem>(), "m_showInEditor", true);

            // Unlike ReadMove, the single Custom tag is set on the first CharacterItem found in
            // the clone rather than on its SpecialAbility.
            move.GetComponentInChildren<CharacterItem>().tags = new List<CharacterItem.Tag>(1)
            {
                new CharacterItem.Tag()
                {
                    tagType = CharacterItem.TagType.Physical,
                    value = "Custom"
                }

            };
            // Color, spawn target, screen shake, damage, force, unit and cooldown overrides below
            // follow the same rules as in ReadMove.
            Color moveColor = Color.white;
            if (color != "" && color != null)
            {
                if (string.IsNullOrEmpty(setcolor) || bool.Parse(setcolor))
                {
                    // Needs at least three numbers in invariant format, for example "0,0,1" for
                    // opaque blue.
                    string[] channels = color.Split(',');
                    moveColor = new Color(float.Parse(channels[0], CultureInfo.InvariantCulture), float.Parse(channels[1], CultureInfo.InvariantCulture), float.Parse(channels[2], CultureInfo.InvariantCulture));
                    if (channels.Length == 4)
                        moveColor = new Color(float.Parse(channels[0], CultureInfo.InvariantCulture), float.Parse(channels[1], CultureInfo.InvariantCulture), float.Parse(channels[2], CultureInfo.InvariantCulture), float.Parse(channels[3], CultureInfo.InvariantCulture));
                    EditorTools.SetColor(move, moveColor, bool.Parse(setparticle));
                }
            }

            if (move.GetComponentInChildren<SpawnObject>())
            {
                SpawnObject[] spawns = move.GetComponentsInChildren<SpawnObject>();
                for (int i = 0; i < spawns.Length; i++)
                {
                    // Applies PerSpawn only when the name is known, so an unknown name keeps the
                    // base move's spawn target.
                    if (Spawn != null && perObjects.ContainsKey(Spawn))
                        spawns[i].objectToSpawn = perObjects[Spawn];
                }
            }
            if (sc != "" && sc != null)
            {
                if (move.GetComponentInChildren<AddScreensShake>())
                {
                    AddScreensShake[] screenShake = move.GetComponentsInChildren<AddScreensShake>();
                    foreach (AddScreensShake ss in screenShake)
                    {
                        ss.amount = float.Parse(sc);
                    }
                }
            }
            // The Damage value is applied to components in the clone and to cloned copies of
            // spawned and effect prefabs, leaving the shared prefabs in perObjects unchanged.
            if (damage != "" && damage != null)
            {
                if (move.GetComponentInChildren<Explosion>() || move.GetComponentInChildren<SpawnObject>() || move.GetComponentInChildren<AddObjectEffect>() || move.GetComponentInChildren<CollisionWeapon>() || move.GetComponentInChildren<ExplosionAddEffect>())
                {
                    if (move.GetComponentInChildren<Explosion>())
                    {
                        Explosion[] explosions = move.GetComponentsInChildren<Explosion>();
                        foreach (Explosion item in explosions)
                        {
                            item.damage = float.Parse(damage);
                        }
                    }
                    if (move.GetComponentInChildren<SpawnObject>())
                    {
                        SpawnObject[] spawnObjects = move.GetComponentsInChildren<SpawnObject>();
                        foreach (SpawnObject item in spawnObjects)
                        {
                            // Cloned into the pool before the damage and color change, so other
                            // moves that use the same prefab are not affected.
                            item.objectToSpawn = UnityEngine.Object.Instantiate(item.objectToSpawn, pool.transform);
                            EditorTools.SetColor(item.objectToSpawn, moveColor, bool.Parse(setparticle));
                            if (item.objectToSpawn.GetComponentInChildren<Explosion>())
                            {
                                Explosion[] explosions = item.objectToSpawn.GetComponentsInChildren<Explosion>();
                                foreach (Explosion item2 in explosions)
                                {
                                    item2.damage = float.Parse(damage);
                                }
                            }
                            if (item.objectToSpawn.GetComponentInChildren<ExplosionAddEffect>())
                            {
                                ExplosionAddEffect[] addEffects = item.objectToSpawn.GetComponentsInChildren<ExplosionAddEffect>();
                                foreach (ExplosionAddEffect item2 in addEffects)
                                {
                                    item2.EffectPrefab = UnityEngine.Object.Instantiate(item2.EffectPrefab, pool.transform);
                                    item2.EffectPrefab.damageMultiplier = float.Parse(damage);
                                    EditorTools.SetColor(item2.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                                }
                            }
                            if (item.objectToSpawn.GetComponentInChildren<AddObjectEffect>())
                            {
                                AddObjectEffect[] objectEffects = item.objectToSpawn.GetComponentsInChildren<AddObjectEffect>();
                                foreach (AddObjectEffect item2 in objectEffects)
                                {
                                    item2.EffectPrefab = UnityEngine.Object.Instantiate(item2.EffectPrefab, pool.transform);
                                    item2.EffectPrefab.damageMultiplier = float.Parse(damage);
                                    EditorTools.SetColor(item2.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                                }
                            }
                        }
                    }
                    if (move.GetComponentInChildren<AddObjectEffect>())
                    {
                        AddObjectEffect[] objectEffects = move.GetComponentsInChildren<AddObjectEffect>();
                        foreach (AddObjectEffect item in objectEffects)
                        {
                            item.EffectPrefab = UnityEngine.Object.Instantiate(item.EffectPrefab, pool.transform);
                            item.EffectPrefab.damageMultiplier = float.Parse(damage);
                            EditorTools.SetColor(item.EffectPrefab.gameObject, moveColor, bool.Parse(setparticle));
                        }
                    }
                    if (move.GetComponentInChildren<CollisionWeapon>())
                    {
                        CollisionWeapon[] collision = move.GetComponentsInChildren<CollisionWeapon>();
                        foreach (CollisionWeapon item in collision)
                        {
                            item.damage = float.Parse(damage);
                        }
                    }
                    if (move.GetComponentInChildren<ExplosionAddEffect>())
                    {
                        ExplosionAddEffect[] addEffects = move.GetComponentsInChildren<ExplosionAddEffect>();
                        foreach (ExplosionAddEffect item in addEffects)
                        {
                            item.EffectPrefab = UnityEngine.Object.Instantiate(item.EffectPrefab, pool.transform);
                            item.EffectPrefab.damageMultiplier = float.Parse(damage);
                            EditorTools.SetColor(item.gameObject, moveColor, bool.Parse(setparticle));
                        }
                    }
                }

            }
            // PerForce replaces forceMultiplier on each DodgeMove in the clone.
            if (move.GetComponentInChildren<DodgeMove>())
            {
                if (forcem != "" && forcem != null)
                {
                    DodgeMove[] dodgem = move.GetComponentsInChildren<DodgeMove>();
                    foreach (DodgeMove item in dodgem)
                    {
                        item.forceMultiplier = float.Parse(forcem);
                    }
                }
            }
            // The unit is changed only when PerUnitId matches a key in perunits, including any '-'
            // suffix.
            if (move.GetComponentInChildren<UnitSpawner>())
            {
                if (unitid != "" && unitid != null)
                {
                    UnitSpawner[] unitSpawners = move.GetComponentsInChildren<UnitSpawner>();
                    for (int i = 0; i < unitSpawners.Length; i++)
                    {
                        UnitBlueprint unit = unitSpawners[i].unitBlueprint;
                        if (perunits.TryGetValue(unitid, out unit))
                            unitSpawners[i].unitBlueprint = unit;
                    }
                }
            }
            // Every CooldownTimer condition gets a fixed cooldown of CD seconds with no random
            // extra.
            if (cd != "" && cd != null)
            {
                ConditionalEvent[] cdevents = move.GetComponentsInChildren<ConditionalEvent>();
                foreach (ConditionalEvent cdevent in cdevents)
                {
                    foreach (ConditionalEventInstance eventInstance in cdevent.events)
                    {
                        foreach (EventCondition condition in eventInstance.conditions)
                        {
                            if (condition.conditionType == EventCondition.ConditionType.CooldownTimer)
                            {
                                condition.counter = float.Parse(cd);
                                condition.value = float.Parse(cd);
                                condition.valueType = EventCondition.ValueType.Number;
                                condition.cooldownRange = float.Parse(cd);
                                condition.extraRandomCooldown = 0;
                            }
                        }
                    }
                }
            }
            // Registers the clone under its GUID in m_combatMoves by reflection; a duplicate GUID
            // throws before the move is returned or added to moves.
            Dictionary<DatabaseID, GameObject> newmoves;
            newmoves = (Dictionary<DatabaseID, GameObject>)Tool.GetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves");
            newmoves.Add(move.GetComponentInChildren<SpecialAbility>().Entity.GUID, move);
            EditorTools.SetField(ContentDatabase.Instance().LandfallContentDatabase, "m_combatMoves", newmoves);
            moves.Add(move);
            // The caller gets the same pooled, inactive clone that is now in the database.
            return move;
        }
    }
}
