// Stand-in for the game Totally Accurate Battle Simulator (Landfall.TABS, DM): the types the plug-in uses.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Landfall.TABS
{
    [Serializable]
    public struct DatabaseID
    {
        public int m_modID;
        public int m_ID;

        public DatabaseID(int modID, int id)
        {
            m_modID = modID;
            m_ID = id;
        }
    }

    [Serializable]
    public class DatabaseEntity
    {
        public string Name = "";
        public DatabaseID GUID;
        public Sprite SpriteIcon;
    }

    public interface IDatabaseEntity
    {
    }

    public enum Team
    {
        Red = 0,
        Blue = 1
    }

    public class CharacterItem : MonoBehaviour
    {
        public DatabaseEntity Entity = new DatabaseEntity();
        public List<Tag> tags = new List<Tag>();
        private bool m_showInEditor;

        public enum TagType
        {
            Physical = 0
        }

        [Serializable]
        public class Tag
        {
            public TagType tagType;
            public string value;
        }
    }

    public class UnitBlueprint : ScriptableObject, IDatabaseEntity
    {
        public DatabaseEntity Entity = new DatabaseEntity();

        // a unit: Unit and its data on the root, a holding handler with two hands and a torso below
        public GameObject[] Spawn(Vector3 position, Quaternion rotation, Team team)
        {
            GameObject root = new GameObject(Entity.Name);
            root.transform.position = position;
            root.transform.rotation = rotation;
            Unit unit = root.AddComponent<Unit>();
            unit.team = team;
            unit.data = root.AddComponent<DataHandler>();
            unit.data.unit = unit;
            GameObject rig = new GameObject("Rig");
            rig.transform.SetParent(root.transform);
            unit.holdingHandler = rig.AddComponent<HoldingHandler>();
            Rigidbody torso = Part(rig, "Torso").AddComponent<Rigidbody>();
            torso.gameObject.AddComponent<Torso>();
            torso.gameObject.AddComponent<Renderer>();
            Rigidbody right = Part(rig, "HandRight").AddComponent<Rigidbody>();
            right.gameObject.AddComponent<HandRight>();
            Rigidbody left = Part(rig, "HandLeft").AddComponent<Rigidbody>();
            left.gameObject.AddComponent<HandLeft>();
            unit.data.allRigs.AllRigs = new[] { torso, right, left };
            return new[] { root };
        }

        static GameObject Part(GameObject parent, string name)
        {
            GameObject part = new GameObject(name);
            part.transform.SetParent(parent.transform);
            return part;
        }
    }

    public class Unit : MonoBehaviour
    {
        public Team team;
        public DataHandler data;
        public HoldingHandler holdingHandler;
    }

    public class DataHandler : MonoBehaviour
    {
        public Unit unit;
        public float health = 100f;
        public float maxHealth = 100f;
        public RigidbodyHolder allRigs = new RigidbodyHolder();
        public DataHandler targetData;
    }

    [Serializable]
    public class RigidbodyHolder
    {
        public Rigidbody[] AllRigs = new Rigidbody[0];
    }

    public class HoldingHandler : MonoBehaviour
    {
        private Unit unit;
        private Transform rightHandTransform;
        private Transform leftHandTransform;
        private Rigidbody rightHand;
        private Rigidbody leftHand;
        private Rigidbody torso;
    }

    public class HandRight : MonoBehaviour
    {
    }

    public class HandLeft : MonoBehaviour
    {
    }

    public class Torso : MonoBehaviour
    {
    }

    public class Explosion : MonoBehaviour
    {
        public float damage = 100f;
    }

    public class SpawnObject : MonoBehaviour
    {
        public GameObject objectToSpawn;
    }

    public class UnitSpawner : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
    }

    public class DodgeMove : MonoBehaviour
    {
        public float forceMultiplier = 1f;
    }

    public class AddScreensShake : MonoBehaviour
    {
        public float amount = 1f;
    }

    public class ScreenShake : MonoBehaviour
    {
    }

    public class CollisionWeapon : MonoBehaviour
    {
        public float damage = 50f;
    }

    public class UnitEffectBase : MonoBehaviour
    {
        public float damageMultiplier = 1f;
    }

    public class AddObjectEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    public class ExplosionAddEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    [Serializable]
    public class EventCondition
    {
        public ConditionType conditionType;
        public float counter;
        public float value;
        public ValueType valueType;
        public float cooldownRange;
        public float extraRandomCooldown;

        public enum ConditionType
        {
            CooldownTimer = 0,
            Random = 1
        }

        public enum ValueType
        {
            Value = 0,
            Number = 1
        }
    }

    [Serializable]
    public class ConditionalEventInstance
    {
        public List<EventCondition> conditions = new List<EventCondition>();
    }

    public class ConditionalEvent : MonoBehaviour
    {
        public List<ConditionalEventInstance> events = new List<ConditionalEventInstance>();
        public int NetworkId;

        // fires the move: says from which unit, at which target, and what it spawns with what damage
        public void DoMovesAndContinuousEvent(int networkId)
        {
            Transform owner = transform;
            while (owner && !owner.GetComponent<Unit>())
                owner = owner.parent;
            DataHandler target = owner ? owner.GetComponent<Unit>().data.targetData : null;
            string fired = "[TABS] " + gameObject.name + " fired by " + (owner ? owner.name + " (" + owner.GetComponent<Unit>().team + ")" : "nobody") + " at " + (target ? target.name + " (" + target.unit.team + ")" : "nothing");
            foreach (SpawnObject spawn in GetComponentsInChildren<SpawnObject>())
                fired += ", spawns " + spawn.objectToSpawn.name + " damage " + string.Join("/", spawn.objectToSpawn.GetComponentsInChildren<Explosion>().Select(e => e.damage));
            foreach (UnitSpawner spawner in GetComponentsInChildren<UnitSpawner>())
                fired += ", summons " + spawner.unitBlueprint.Entity.Name;
            foreach (CollisionWeapon weapon in GetComponentsInChildren<CollisionWeapon>())
                fired += ", hits damage " + weapon.damage;
            foreach (DodgeMove dodge in GetComponentsInChildren<DodgeMove>())
                fired += ", dodges force " + dodge.forceMultiplier;
            Debug.Log(fired);
        }
    }

    public class LocalizeText : MonoBehaviour
    {
        private string m_localeID;

        // puts the localized text, or the id itself, in the label beside it
        public string LocaleID
        {
            get { return m_localeID; }
            set
            {
                m_localeID = value;
                Localizer.GetLanguage(Localizer.Language.English).TryGetValue(value, out string text);
                GetComponent<TMPro.TextMeshProUGUI>().text = text ?? value;
            }
        }
    }

    public class MainMenuQuitGame : MonoBehaviour
    {
    }

    public static class Localizer
    {
        private static Language m_locale = Language.English;
        internal static Dictionary<string, string> english = new Dictionary<string, string>();

        public enum Language
        {
            English = 0
        }

        public static Dictionary<string, string> GetLanguage(Language language)
        {
            return english;
        }
    }

    public static class TABSSceneManager
    {
        public static void LoadScene(string sceneName, bool showLoadingScreen)
        {
            SceneManager.LoadScene(sceneName);
        }

        public static void LoadMainMenu()
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    public interface ISaveLoaderService
    {
    }

    public class ServiceLocator : MonoBehaviour
    {
        internal static List<object> services = new List<object>();

        public static T GetService<T>() where T : class
        {
            return services.OfType<T>().FirstOrDefault();
        }
    }

    public class LandfallUnitDatabase
    {
        internal static LandfallUnitDatabase database = new LandfallUnitDatabase();
        public List<IDatabaseEntity> UnitList = new List<IDatabaseEntity>();

        public static LandfallUnitDatabase GetDatabase()
        {
            return database;
        }
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class SpecialAbility : CharacterItem
    {
    }
}

namespace Landfall.TABS.Services
{
    public interface ITimeService
    {
        void SetState(float timeScale, float fixedDeltaTime, bool paused);
    }
}

namespace Landfall.TABS.GameState
{
    public class GameStateManager
    {
        public void EnterNoneState()
        {
            Debug.Log("[TABS] game state: none");
        }
    }
}

namespace Landfall.TABS.Workshop
{
    public enum WorkshopContentType
    {
        Mod = 0
    }

    public class CustomContentLoaderModIO
    {
        public void QuickRefresh(WorkshopContentType contentType, Action onDone)
        {
            Debug.Log("[TABS] content refresh: " + contentType);
        }
    }
}

namespace DM
{
    public class ContentDatabase
    {
        internal static ContentDatabase instance = new ContentDatabase();
        public LandfallContentDatabase LandfallContentDatabase = new LandfallContentDatabase();

        public static ContentDatabase Instance()
        {
            return instance;
        }
    }

    public class LandfallContentDatabase
    {
        internal Dictionary<DatabaseID, GameObject> m_combatMoves = new Dictionary<DatabaseID, GameObject>();

        public IEnumerable<UnitBlueprint> GetUnitBlueprints()
        {
            return LandfallUnitDatabase.GetDatabase().UnitList.Cast<UnitBlueprint>();
        }
    }
}
