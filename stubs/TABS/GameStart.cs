// Stand-in for the game Totally Accurate Battle Simulator: its content, services, main menu and start with BepInEx.
using System.IO;
using System.Reflection;
using BepInEx;
using DM;
using Landfall.TABS;
using Landfall.TABS.GameState;
using Landfall.TABS.Services;
using Landfall.TABS.UnitEditor;
using Landfall.TABS.Workshop;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class TABSGame
{
    // the game folder holds BepInEx/plugins; BepInEx loads the plug-in before the main menu
    public static void Start(string gameFolder, Assembly plugin)
    {
        Paths.PluginPath = Path.Combine(Path.GetFullPath(gameFolder), "BepInEx", "plugins");
        Directory.CreateDirectory(Paths.PluginPath);
        BuildContent();
        GameObject services = new GameObject("ServiceLocator");
        services.AddComponent<ServiceLocator>();
        Object.DontDestroyOnLoad(services);
        ServiceLocator.services.AddRange(new object[] { new SaveLoaderService(), new TimeService(), new GameStateManager(), new CustomContentLoaderModIO() });
        Chainloader.LoadPlugins(plugin);
        SceneManager.AddScene("MainMenu", BuildMainMenu);
        SceneManager.LoadScene("MainMenu");
    }

    class SaveLoaderService : ISaveLoaderService
    {
    }

    class TimeService : ITimeService
    {
        public void SetState(float timeScale, float fixedDeltaTime, bool paused)
        {
            Debug.Log("[TABS] time state: " + timeScale + ", " + fixedDeltaTime + ", " + paused);
        }
    }

    // prefabs, each active itself, under one inactive holder kept across loads
    static void BuildContent()
    {
        GameObject holder = new GameObject("Content");
        holder.SetActive(false);
        Object.DontDestroyOnLoad(holder);
        Blueprint("UNIT_PEASANT", "Peasant", 1);
        UnitBlueprint knight = Blueprint("UNIT_KNIGHT", "Knight", 2);

        UnitEffectBase burn = Prefab(holder, "Burn").AddComponent<UnitEffectBase>();
        burn.gameObject.AddComponent<ParticleSystemRenderer>().materials = Materials();
        GameObject fireball = Prefab(holder, "E_Fireball");
        fireball.AddComponent<Explosion>();
        fireball.AddComponent<ExplosionAddEffect>().EffectPrefab = burn;
        fireball.AddComponent<Renderer>().materials = Materials();
        fireball.AddComponent<ParticleSystemRenderer>().materials = Materials();
        Prefab(holder, "E_Blast").AddComponent<Explosion>().damage = 300f;

        Move(holder, "MOVE_FIREBALL", "Fireball", 1).AddComponent<SpawnObject>().objectToSpawn = fireball;
        Move(holder, "MOVE_SUMMON", "Summon Knight", 2).AddComponent<UnitSpawner>().unitBlueprint = knight;
        Move(holder, "MOVE_DODGE", "Dodge", 3).AddComponent<DodgeMove>();
        GameObject stomp = Move(holder, "MOVE_STOMP", "Stomp", 4);
        stomp.AddComponent<AddScreensShake>();
        stomp.AddComponent<ScreenShake>();
        stomp.AddComponent<CollisionWeapon>();
        stomp.AddComponent<AddObjectEffect>().EffectPrefab = burn;
    }

    static UnitBlueprint Blueprint(string key, string english, int id)
    {
        UnitBlueprint blueprint = new UnitBlueprint { name = key };
        blueprint.Entity.Name = key;
        blueprint.Entity.GUID = new DatabaseID(-2, id);
        Localizer.english[key] = english;
        LandfallUnitDatabase.GetDatabase().UnitList.Add(blueprint);
        return blueprint;
    }

    static GameObject Move(GameObject holder, string key, string english, int id)
    {
        GameObject move = Prefab(holder, key);
        SpecialAbility ability = move.AddComponent<SpecialAbility>();
        ability.Entity.Name = key;
        ability.Entity.GUID = new DatabaseID(-2, 100 + id);
        Localizer.english[key] = english;
        ConditionalEventInstance instance = new ConditionalEventInstance();
        instance.conditions.Add(new EventCondition { conditionType = EventCondition.ConditionType.CooldownTimer, value = 3f, cooldownRange = 3f, extraRandomCooldown = 1f });
        instance.conditions.Add(new EventCondition { conditionType = EventCondition.ConditionType.Random, value = 0.5f });
        move.AddComponent<ConditionalEvent>().events.Add(instance);
        move.AddComponent<Renderer>().materials = Materials();
        ContentDatabase.Instance().LandfallContentDatabase.m_combatMoves.Add(ability.Entity.GUID, move);
        return move;
    }

    static GameObject Prefab(GameObject holder, string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.transform.SetParent(holder.transform);
        return prefab;
    }

    static Material[] Materials()
    {
        return new[] { new Material(Shader.Find("Standard")) };
    }

    // a Canvas whose buttons end with Quit
    static void BuildMainMenu()
    {
        GameObject canvas = new GameObject("Canvas");
        Localizer.english["MENU_SANDBOX"] = "Sandbox";
        Localizer.english["MENU_QUIT"] = "Quit";
        MenuButton(canvas, "Sandbox", "MENU_SANDBOX");
        MenuButton(canvas, "Quit", "MENU_QUIT").AddComponent<MainMenuQuitGame>();
    }

    static GameObject MenuButton(GameObject canvas, string name, string localeID)
    {
        GameObject button = new GameObject(name);
        button.transform.SetParent(canvas.transform);
        button.AddComponent<Button>();
        GameObject label = new GameObject("Text");
        label.transform.SetParent(button.transform);
        label.AddComponent<TextMeshProUGUI>();
        label.AddComponent<LocalizeText>().LocaleID = localeID;
        return label;
    }
}
