using System.Collections.Generic;
using Assets.Scripts;
using UltimateSurvival;
using UltimateSurvival.AI;
using UltimateSurvival.AI.Actions;
using UltimateSurvival.AI.Goals;
using UltimateSurvival.StandardAssets;
using UnityEngine;
using UnityEngine.UI;
using Velnotia;
using Velnotia.Config;
using Velnotia.Core.DevMode;
using Velnotia.UI;
using static SceneKit;

/// <summary>
/// The world: terrain, the day clock, the camera with its config and effects, clouds, the touch buttons and HUD
/// widgets, a spawn polygon with its animal group, and the resources.
/// </summary>
public static class SceneWorld
{
    /// <summary>The start scene's loading screen with an item's tip and its background camera; they go when the game scene loads.</summary>
    public static void BuildLoadingScreen()
    {
        var tips = Go("LoadingScreen", null, typeof(RectTransform), typeof(Canvas)).AddComponent<TipsController>();
        Set(tips, "_image", Go("TipIcon", tips.transform).AddComponent<Image>());
        Set(tips, "_name", Label("TipName", tips.transform));
        Set(tips, "_description", Label("TipDescription", tips.transform));
        // The background camera panning over the island.
        Go("LoadingCamera", null, typeof(Camera), typeof(MoveCamera));
    }

    public static void Build()
    {
        var terrain = Go("Terrain").AddComponent<TerrainCollider>();
        terrain.gameObject.layer = LayerMask.NameToLayer("TerrainLayer");

        // The game controller's input buttons and camera config; the world camera at the player's eyes.
        var gc = EngineLoop.Find("GameController").GetComponent<GameController>();
        InputButton("Jump", KeyCode.Space);
        InputButton("Autocraft", KeyCode.F);
        InputButton("Attack", KeyCode.Mouse0);
        var config = ScriptableObject.CreateInstance<CameraConfigDataHolder>();
        config.LayerSettings = new List<LayerCullDistance> { Cull("Animals", 80f), Cull("Resources", 60f) };
        Set(gc, "m_CameraConfigDataHolder", config);
        var player = EngineLoop.Find("Player").transform;
        var cam = gc.WorldCamera;
        cam.transform.SetParent(player, false);
        cam.transform.localPosition = new Vector3(0, 1.7f, 0);
        cam.gameObject.AddComponent<CameraConfigBehaviour>();
        var probe = Go("ReflectionProbe", cam.transform).AddComponent<ReflectionProbe>();
        Set(cam.gameObject.AddComponent<SceneReflection>(), "m_ReflectionProbe", probe);
        var pause = Go("PauseEffects").AddComponent<PlayerPauseHandler>();
        Set(pause, "m_DOF", cam.gameObject.AddComponent<DOF>());
        Set(pause, "m_ColorCorrectionCurves", cam.gameObject.AddComponent<ColorCorrection>());
        Go("RunInBackground").AddComponent<RunInBg>();

        // Day clock and its HUD widget.
        var time = Go("TimeOfDay").AddComponent<TimeOfDay>();
        Set(time, "m_DayDuration", 120f);
        Set(time, "m_StartTime", 0.75f);
        var hud = EngineLoop.Find("Hud").transform;
        var clock = Go("Clock", hud).AddComponent<TimeViewUIController>();
        Set(clock, "_time", Label("ClockTime", clock.transform));
        Set(clock, "_image", Go("ClockIcon", clock.transform).AddComponent<Image>());
        Set(clock, "_sun", new Sprite { name = "Sun" });
        Set(clock, "_moon", new Sprite { name = "Moon" });

        // Touch buttons: jump while held, autocraft latched.
        Go("JumpButton", hud).AddComponent<MobileButton>().Name = "Jump";
        Go("AutocraftButton", hud).AddComponent<MobileToggleButton>().Name = "Autocraft";

        // The main tool's button: its icon, count and durability.
        var tool = Go("ToolButton", hud).AddComponent<MobileButtonObserved>();
        tool.Name = "Attack";
        Set(tool, "m_image", Go("ToolIcon", tool.transform).AddComponent<Image>());
        Set(tool, "m_amount", Label("ToolCount", tool.transform));
        var durability = Go("ToolDurability", tool.transform).AddComponent<Image>();
        durability.sprite = new Sprite { name = "DurabilityBar" };
        Set(tool, "m_propertyProgress", durability);
        Set(tool, "m_observableContainerName", "Main Tool");
        Set(tool, "m_floatPropertyName", "Durability");


        // A label only a developer build shows.
        var dev = Label("DevBuildNote", hud, "Developer build").gameObject.AddComponent<DevModeElementEnabler>();
        Set(dev, "_feature", DevModeFeature.NoAds);

        // Clouds drifting along z over the island.
        var cloud = EngineLoop.Prefab("Cloud");
        var clouds = Go("Clouds").AddComponent<CloudSpawner>();
        var box = Go("CloudBox").transform;
        box.position = new Vector3(0, 60, 0);
        box.localScale = new Vector3(200, 10, 40);
        Set(clouds, "_cloudPrefabs", new[] { cloud });
        Set(clouds, "_spawnInterval", 2f);
        Set(clouds, "_spawnBox", box);
        Set(clouds, "_initialCount", 3);
        Set(clouds, "_minTime", 4f);
        Set(clouds, "_maxTime", 8f);

        // The player's tool use and autocraft.
        player.gameObject.AddComponent<PlayerToolUse>();
        var autocraft = player.gameObject.AddComponent<AutocraftManager>();
        Set(autocraft, "m_WorldCamera", cam);
        Set(autocraft, "m_AutoAttackDistance", 3f);
        Set(autocraft, "m_enemyLayer", (LayerMask)(1 << LayerMask.NameToLayer("Animals")));

        // Resources: a palm tree ahead of the player's start, a rock farther away.
        Resource("Tree", "PalmTree", new Vector3(0, 0, 10));
        Resource("Rock", "RockSmall", new Vector3(-40, 0, 0));

        // A spot 60 m from the animals: near enough to keep them switched on, too far for them to notice the player.
        Go("Lookout").transform.position = new Vector3(60, 0, 0);

        // The animals' spawn areas, away from the player's start, 40 m apart.
        Area("TRexArea", new Vector3(120, 30, -20), Animal("TRex"));
        Area("DiplodocusArea", new Vector3(120, 30, 20), Animal("Diplodocus"));
    }

    private static LayerCullDistance Cull(string layer, float distance)
    {
        var single = new SingleLayer();
        single.Set(LayerMask.NameToLayer(layer));
        return new LayerCullDistance { Layer = single, Distance = distance };
    }

    /// <summary>A square spawn polygon whose group spawns one animal; food on the ground at its middle.</summary>
    private static void Area(string name, Vector3 at, GameObject animal)
    {
        var area = Go(name);
        area.transform.position = at;
        area.AddComponent<CustomPolygon>().points = new[]
        {
            new CustomPolygonPoint(new Vector3(-5, 0, -5)), new CustomPolygonPoint(new Vector3(5, 0, -5)),
            new CustomPolygonPoint(new Vector3(5, 0, 5)), new CustomPolygonPoint(new Vector3(-5, 0, 5)),
        };
        Set(area.AddComponent<AIGroupCustomPolygon>(), "m_Prefabs", new[] { animal });
        var food = Go(name + "Food", null, typeof(SphereCollider));
        food.transform.position = new Vector3(at.x, 0, at.z);
        food.layer = LayerMask.NameToLayer("Food");
    }

    /// <summary>A resource on the Resources layer: mined to death, then hidden until it respawns.</summary>
    private static void Resource(string name, string config, Vector3 at)
    {
        var go = Go(name);
        go.transform.position = at;
        go.AddComponent<EntityEventHandler>();
        go.AddComponent<GenericVitals>();
        Set(go.AddComponent<RespawnableEntityDeathHandler>(), "m_RespawnTime", 20f);
        Set(go.AddComponent<MineableObject>(), "m_ConfigName", config);
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 2, 0);
        box.size = new Vector3(1, 4, 1);
        go.layer = LayerMask.NameToLayer("Resources");
    }

    /// <summary>An animal prefab: its AI (goals, actions, senses), its hit box on the Animals layer.</summary>
    private static GameObject Animal(string name)
    {
        var animal = EngineLoop.Prefab(name);
        animal.AddComponent<AIEventHandler>();
        Set(animal.AddComponent<AISettings>().Vitals, "m_HungerInterval", 10f);
        animal.AddComponent<GenericVitals>();
        Set(animal.AddComponent<AnimalStatsUpdater>(), "_name", name);
        // The body's loot, shown when the animal dies; its box encloses the hit box.
        var loot = Go(name + "Loot", animal.transform, typeof(BoxCollider)).AddComponent<LootObject>();
        loot.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        loot.gameObject.SetActive(false);
        Set(animal.AddComponent<EntityDeathHandler>(), "m_EnableOnDeath", loot.gameObject);
        var brain = animal.AddComponent<AIBrain>();
        Set(brain, "m_Goals", new List<Goal> { Goal<SatisfyHunger>(2, 6), Goal<AvoidPlayer>(1, 8), Goal<KillPlayer>(1, 9) });
        Set(brain, "m_Actions", new List<Action> { Asset<GoToFood>(), Asset<Eat>(), Asset<RunAway>(), Asset<ChasePlayer>(), Asset<AttackPlayer>() });
        var hitBox = Go("HitBox", animal.transform);
        var body = hitBox.AddComponent<SphereCollider>();
        body.center = new Vector3(0, 1.2f, 0);
        body.radius = 1.5f;
        hitBox.AddComponent<HitBox>();
        hitBox.layer = LayerMask.NameToLayer("Animals");
        return animal;
    }

    private static T Goal<T>(float idle, float active) where T : Goal
    {
        return Set(Asset<T>(), "m_PriorityRange", new Vector2(idle, active));
    }

    private static T Asset<T>() where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = typeof(T).Name;
        return asset;
    }
}
