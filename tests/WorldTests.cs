/*
 * Checks the world side of the game. This covers animal goals and plans, the TRex's config-driven
 * bites and the player's return after death, the Planner called directly, spawning in a polygon
 * area, mobile buttons, the HUD clock and loading tips, clouds, camera cull distances and pause
 * effects, autocraft mining and attacking, and loot. Some tests launch the game through HostRun
 * scripts, while others build a small scene in the test process with Scene. Set, from SceneKit,
 * configures components by field names such as m_Count. Returning saves the prefs of a returning
 * player, so a launch starts with a chosen main tool and vitals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts;
using Newtonsoft.Json;
using UltimateSurvival;
using UltimateSurvival.AI;
using UltimateSurvival.AI.Goals;
using UltimateSurvival.InputSystem;
using UltimateSurvival.StandardAssets;
using UnityEngine;
using UnityEngine.EventSystems;
using Velnotia.Config;
using Velnotia.UI;
using Xunit;
using static SceneKit;

public class WorldTests
{
    /// <summary>A fresh engine; the scene built by build; console output captured into log.</summary>
    private static StringWriter Scene(System.Action build)
    {
        // Each scene gets a new temporary directory, so no saved state passes between scene tests.
        EngineLoop.Reset(Directory.CreateTempSubdirectory("velnotia-world").FullName, false);
        var log = new StringWriter();
        Console.SetOut(log);
        EngineLoop.Load(build);
        // One frame runs after the load, so the built components have started before the test
        // reads them.
        EngineLoop.Frame();
        return log;
    }

    /// <summary>
    /// A test action whose only logic is CanActivate returning Startable, which lets a test make
    /// one step unable to start.
    /// </summary>
    private class Step : UltimateSurvival.AI.Action
    {
        public bool Startable = true;
        public override bool CanActivate(AIBrain brain) { return Startable; }
    }

    /// <summary>
    /// Builds a Step with one effect and, when given, one precondition required to be true. The
    /// plan is later compared by the step names.
    /// </summary>
    private static Step Act(string name, string effect, object value, string precondition = null, bool startable = true)
    {
        var step = ScriptableObject.CreateInstance<Step>();
        step.name = name;
        step.Startable = startable;
        step.Effects.Add(effect, value);
        if (precondition != null) step.Preconditions.Add(precondition, true);
        return step;
    }

    /// <summary>
    /// Creates the goal, runs its OnStart, and then writes m_Priority; Set returns the goal itself.
    /// </summary>
    private static Goal GoalOf<T>(float priority) where T : Goal
    {
        var goal = ScriptableObject.CreateInstance<T>();
        goal.OnStart();
        return Set(goal, "m_Priority", priority);
    }

    [Fact]
    public void AnimalsPlanForHungerAndForThePlayerByTheirSettings()
    {
        using var host = new HostRun();
        // Split at each echoed goto. parts[1] covers the wait at Lookout, parts[2] the visit to
        // TRex1, and parts[3] the Diplodocus with its two looks.
        var parts = host.Run("wait 1;goto Lookout;wait 14;goto TRex1;wait 1;goto Diplodocus1;look Diplodocus1;wait 4;look Diplodocus1").Split("> goto");
        Assert.Contains("[AIBrain] TRex1: goal SatisfyHunger, plan GoToFood, Eat", parts[1]);
        Assert.Contains("[AIBrain] Diplodocus1: goal SatisfyHunger, plan GoToFood, Eat", parts[1]);
        // Each walks to its area's food and eats: no longer hungry, it has no plan.
        Assert.Matches("TRex1: goal SatisfyHunger, plan GoToFood, Eat[^>]*TRex1: no plan", parts[1]);
        Assert.Matches("Diplodocus1: goal SatisfyHunger, plan GoToFood, Eat[^>]*Diplodocus1: no plan", parts[1]);
        // The config gives the TRex a bite, the Diplodocus none: one attacks, the other runs.
        Assert.Contains("[AIBrain] TRex1: goal KillPlayer, plan ChasePlayer, AttackPlayer", parts[2]);
        // (The Diplodocus may see the player already beside the TRex.)
        Assert.Contains("[AIBrain] Diplodocus1: goal AvoidPlayer, plan RunAway", parts[2] + parts[3]);
        // It runs off: seen 3 m away, then out of reach.
        var looks = parts[3].Split("> look Diplodocus1");
        // Right after the goto, the Diplodocus is seen; four seconds later nothing is in view.
        Assert.Contains("Looking at: HitBox", looks[1]);
        Assert.Contains("Looking at: nothing", looks[2]);
    }

    [Fact]
    public void TRexComesToBiteForItsConfigDamageUntilThePlayerDiesWhoComesBackAtTheStart()
    {
        // A hungry, thirsty player; the config's TRex bites for 40 within 1 m.
        using var host = Returning(new { itemName = "Cleaver", itemCount = 1 }, ("velnotia_player_hunger", "20"), ("velnotia_player_thirst", "20"));
        var path = Path.Combine(host.DataDir, "served.json");
        // Changes the TRex's hitDamage and maxAttackDistance in the served config from 17 and 14
        // to 40 and 1.
        File.WriteAllText(path, File.ReadAllText("Resources/GameState.json").Replace("\"hitDamage\":17.0,\"maxAttackDistance\":14.0", "\"hitDamage\":40.0,\"maxAttackDistance\":1.0"));
        host.Run("wait 2", "--serve-config", path);
        // Returning put only the Cleaver in the main tool slot, so the given helmet lands in
        // PocketSlot0 and is dragged to the head slot.
        var stats = host.Run("wait 1;give LeatherHelmet;tap InventoryButton;drag PocketSlot0 HeadEquipmentSlot0;tap InventoryClose;" +
                             "goto Lookout;wait 1;goto TRex1;wait 1;stats;wait 2.5;stats;wait 5;stats;wait 3;stats").Split("> stats");
        // From 3 m away it comes within 1 m to bite for 40, less the helmet's 3% defence, once a second.
        Assert.Contains("Health 61.2/100", stats[1]);
        // One bite takes 40 less 3%, which is 38.8, leaving 100 - 38.8 = 61.2. Two more bites of
        // 38.8 clear the rest within the next 2.5 seconds.
        Assert.Contains("Health 0/100", stats[2]);
        // Five seconds after death the player is back with full health and vitals, at the start, where no TRex bites.
        Assert.Matches("Health 100/100, Hunger (99|100)[.0-9]*, Thirst (99|100)[.0-9]*, Stamina 100", stats[3]);
        // Three seconds later health is still full, so nothing bites at the start point.
        Assert.Contains("Health 100/100", stats[4]);
    }

    [Fact]
    public void PlannerTakesTheFirstGoalWhosePlanCanStartWithPreconditionsFirst()
    {
        // The goals have priorities 5 for hunger and 10 for killing. The Chase step is built
        // unable to start, which rules out any plan that begins with it.
        var planner = new Planner();
        var goals = new List<Goal> { GoalOf<SatisfyHunger>(5), GoalOf<KillPlayer>(10) };
        var actions = new List<UltimateSurvival.AI.Action>
        {
            Act("Attack", "Is Player Dead", true, "Player in range"), Act("Eat", "Is Hungry", false, "Near Food"),
            Act("Chase", "Player in range", true, null, false), Act("GoToFood", "Near Food", true),
        };
        Assert.True(planner.Plan(goals, actions, null, out var plan, out var goal));
        Assert.IsType<SatisfyHunger>(goal);
        // GoToFood, which makes Near Food true, comes before Eat, which needs it.
        Assert.Equal(new[] { "GoToFood", "Eat" }, plan.Select(a => a.name));
        // Planning leaves the list of actions passed in with the same count.
        Assert.Equal(4, actions.Count);

        // No action brings about the goal's state: no plan.
        Assert.False(planner.Plan(new List<Goal> { GoalOf<KillPlayer>(10) }, new List<UltimateSurvival.AI.Action> { actions[1] }, null, out plan, out goal));
        // On failure, goal comes back null and plan comes back empty rather than null.
        Assert.Null(goal);
        Assert.Empty(plan);
    }

    /// <summary>
    /// Builds an area at the given position with a CustomPolygon of the given points and an
    /// AIGroupCustomPolygon that spawns six copies of an Animal prefab set to a max health of 80.
    /// </summary>
    private static AIGroupCustomPolygon Group(Vector3 at, params Vector3[] points)
    {
        var area = new GameObject("Area");
        area.transform.position = at;
        area.AddComponent<CustomPolygon>().points = points.Select(p => new CustomPolygonPoint(p)).ToArray();
        var group = area.AddComponent<AIGroupCustomPolygon>();
        // The prefab's health is set on it, as in the inspector.
        var animal = EngineLoop.Prefab("Animal", typeof(EntityEventHandler));
        animal.GetComponent<EntityEventHandler>().Health.MaxHealth = 80;
        Set(group, "m_Prefabs", new[] { animal });
        Set(group, "m_Count", 6);
        return group;
    }

    [Fact]
    public void GroupSpawnsInsideItsPolygonOnTheTerrain()
    {
        AIGroupCustomPolygon group = null;
        Scene(() =>
        {
            var ground = new GameObject("Terrain");
            // The terrain collider stands at height 2 on TerrainLayer, far below the area at 40.
            ground.transform.position = new Vector3(0, 2, 0);
            ground.AddComponent<TerrainCollider>();
            ground.layer = LayerMask.NameToLayer("TerrainLayer");
            group = Group(new Vector3(50, 40, 50), new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(0, 0, 5));
        });
        Assert.Equal(6, group.Members.Count);
        // The points (-5,-5), (5,-5) and (0,5) around (50,50) span z from 45 to 55. At z = 50 the
        // allowed half-width is 5 * (55 - 50) / 10 = 2.5, plus a small tolerance.
        foreach (var p in group.Members.Select(m => m.transform.position))
        {
            // Members stand 0.1 above the terrain at y = 2, not at the area's height of 40.
            Assert.Equal(2.1f, p.y, 3);
            Assert.InRange(p.z, 45f, 55f);
            // Inside the triangle: |x - 50| shrinks toward the apex at z = 55.
            Assert.InRange(Math.Abs(p.x - 50), 0f, 5f * (55 - p.z) / 10f + 0.001f);
        }
        // Each member comes with the prefab's health.
        Assert.All(group.Members, m => Assert.Equal(80f, m.GetComponent<EntityEventHandler>().Health.Current));
    }

    [Fact]
    public void GroupWithoutTerrainOrWithTooFewPointsReportsAndSpawnsAtTheOrigin()
    {
        AIGroupCustomPolygon noGround = null;
        // With no terrain in the scene, "Can't find position" is logged and every member stays at
        // the origin.
        var log = Scene(() => noGround = Group(new Vector3(50, 40, 50), new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(0, 0, 5)));
        Assert.Contains("Can't find position", log.ToString());
        Assert.All(noGround.Members, m => Assert.Equal(Vector3.zero, m.transform.position));

        AIGroupCustomPolygon twoPoints = null;
        // Two points make no polygon, so "Error!!" is logged and the members again stay at the
        // origin.
        log = Scene(() => twoPoints = Group(new Vector3(50, 40, 50), new Vector3(-5, 0, -5), new Vector3(5, 0, -5)));
        Assert.Contains("Error!!", log.ToString());
        Assert.All(twoPoints.Members, m => Assert.Equal(Vector3.zero, m.transform.position));
    }

    [Fact]
    public void HeldButtonHoldsItsKeyUntilReleaseAndTheToggleLatches()
    {
        GameObject jump = null, run = null;
        Scene(() =>
        {
            var gc = new GameObject("GameController").AddComponent<GameController>();
            // Jump maps to Space and Run to LeftShift, and the mobile buttons below use the same
            // names.
            Set(gc, "m_Buttons", new List<InputManager.Button>
            {
                new InputManager.Button { Name = "Jump", Key = KeyCode.Space }, new InputManager.Button { Name = "Run", Key = KeyCode.LeftShift },
            });
            jump = new GameObject("Jump");
            var button = jump.AddComponent<MobileButton>();
            button.Name = "Jump";
            // With IsAddKeyUp set on Jump, a key-up is expected after release.
            button.IsAddKeyUp = true;
            run = new GameObject("Run");
            run.AddComponent<MobileToggleButton>().Name = "Run";
        });
        var input = GameController.InputManager;
        var held = new List<bool>();
        // probe runs on every frame of the hold and records whether Jump reads as held.
        System.Action probe = () => held.Add(input.GetButton("Jump"));
        EngineLoop.OnFrame += probe;
        InputSimulator.Hold(jump, 0.5f);
        EngineLoop.OnFrame -= probe;
        // Half a second holds at least ten frames, and Jump read as held on every one of them.
        Assert.True(held.Count >= 10 && held.All(h => h));
        Assert.False(input.GetButton("Jump"));
        // GetButtonUp is true once after the release and false on the next call.
        Assert.True(input.GetButtonUp("Jump"));
        Assert.False(input.GetButtonUp("Jump"));

        // The first tap latches Run on and it is still on a second later; the second tap turns it
        // off.
        InputSimulator.Tap(run);
        EngineLoop.Run(1);
        Assert.True(input.GetButton("Run"));
        InputSimulator.Tap(run);
        Assert.False(input.GetButton("Run"));
    }

    [Fact]
    public void ClockAndToolButtonShowOnTheHudAndTheLoadingScreenATip()
    {
        using var host = new HostRun();
        // Eleven seconds of waiting move the clock from 18 to 20, and the icon from Sun to Moon.
        var shown = host.Run("wait 1;show;wait 11;show").Split("> show");
        Assert.Contains("Clock/ClockTime: 18", shown[1]);
        Assert.Contains("Clock/ClockIcon: [Sun]", shown[1]);
        Assert.Contains("Clock/ClockTime: 20", shown[2]);
        Assert.Contains("Clock/ClockIcon: [Moon]", shown[2]);
        // The main tool slot holds the start Cleaver (one, so no count), durability full.
        Assert.Contains("ToolButton/ToolIcon: [Cleaver]", shown[1]);
        // With full durability the bar line ends right after the bar, with no number.
        Assert.Contains("ToolButton/ToolDurability: [DurabilityBar]\n", shown[1].Replace("\r", ""));
        Assert.DoesNotContain("ToolButton/ToolCount", shown[1]);
        Assert.DoesNotContain("DevBuildNote", shown[1]);
        Assert.DoesNotContain("LoadingScreen", shown[1]);
        // The loading screen's tip, while a new device's failing sign-in keeps the start scene up.
        using var fresh = new HostRun();
        var loading = fresh.Run("wait 1;show", "--offline");
        // \S+ only requires some non-blank text after each tip label.
        Assert.Matches("LoadingScreen/TipName: \\S+", loading);
        Assert.Matches("LoadingScreen/TipDescription: \\S+", loading);
    }

    [Fact]
    public void DevOnlyNoteShowsInADeveloperBuild()
    {
        using var host = new HostRun();
        // A --dev launch shows the developer note on the HUD, which the default launch does not.
        Assert.Contains("Hud/DevBuildNote: Developer build", host.Run("wait 1;show", "--dev"));
    }

    [Fact]
    public void CloudsDriftAndAreReplaced()
    {
        Scene(() =>
        {
            var clouds = new GameObject("Clouds").AddComponent<CloudSpawner>();
            var box = new GameObject("CloudBox").transform;
            box.position = new Vector3(0, 60, 0);
            box.localScale = new Vector3(200, 10, 40);
            // One Cloud prefab, a 200 by 10 by 40 box at height 60, three clouds at start, a 2 s
            // interval, and _minTime and _maxTime of 4 and 8.
            Set(clouds, "_cloudPrefabs", new[] { EngineLoop.Prefab("Cloud") });
            Set(clouds, "_spawnInterval", 2f);
            Set(clouds, "_spawnBox", box);
            Set(clouds, "_initialCount", 3);
            Set(clouds, "_minTime", 4f);
            Set(clouds, "_maxTime", 8f);
        });
        // Unity gives instantiated copies the (Clone) suffix, so this finds only spawned clouds.
        List<GameObject> Clouds() => EngineLoop.Roots.Where(g => g.name == "Cloud(Clone)").ToList();
        var first = Clouds();
        Assert.Equal(3, first.Count);
        var z = first[0].transform.position.z;
        EngineLoop.Run(1);
        // After one second the first cloud has moved toward positive z.
        Assert.True(first[0].transform.position.z > z);
        EngineLoop.Run(9);
        // Destroyed Unity objects compare equal to null, so all three first clouds were destroyed
        // within ten more seconds.
        Assert.All(first, c => Assert.True(c == null));
        // New clouds have taken their place.
        Assert.NotEmpty(Clouds());
    }

    [Fact]
    public void CameraTakesItsLayerCullDistancesAndEffectsFollowTheInventory()
    {
        Camera cam = null;
        DOF dof = null;
        ColorCorrection colour = null;
        int animals = LayerMask.NameToLayer("Animals");
        Scene(() =>
        {
            var config = ScriptableObject.CreateInstance<CameraConfigDataHolder>();
            var layer = new SingleLayer();
            layer.Set(animals);
            // Only the Animals layer gets a cull distance, 80; every other layer stays at 0, which
            // Unity treats as the far clip plane.
            config.LayerSettings = new List<LayerCullDistance> { new LayerCullDistance { Layer = layer, Distance = 80f } };
            Set(new GameObject("GameController").AddComponent<GameController>(), "m_CameraConfigDataHolder", config);
            cam = new GameObject("Camera").AddComponent<Camera>();
            cam.gameObject.AddComponent<CameraConfigBehaviour>();
            dof = cam.gameObject.AddComponent<DOF>();
            colour = cam.gameObject.AddComponent<ColorCorrection>();
            var pause = new GameObject("Pause").AddComponent<PlayerPauseHandler>();
            Set(pause, "m_DOF", dof);
            Set(pause, "m_ColorCorrectionCurves", colour);
        });
        Assert.Equal(80f, cam.layerCullDistances[animals]);
        Assert.Equal(0f, cam.layerCullDistances[0]);

        // The pause handler was given the DOF and colour correction: opening the inventory turns
        // both on, and closing turns both off.
        var state = InventoryController.Instance.State;
        state.Set(InventoryState.Open);
        Assert.True(dof.enabled && colour.enabled);
        state.Set(InventoryState.Closed);
        Assert.False(dof.enabled || colour.enabled);
    }

    [Fact]
    public void AutocraftMinesTheTreeUntilItBreaksWhichRespawnsLater()
    {
        using var host = new HostRun();
        // Autocraft mines until the tree breaks. The player then goes to the tree and looks at it
        // before and after waiting 20 seconds.
        var shown = host.Run("wait 1;tap AutocraftButton;wait 6;show;goto Tree;look Tree;wait 20;look Tree").Split("> show");
        // PalmTree: 64 health (mineableConfig); the Cleaver hits for 14 (meleesConfig), wearing 5 of 100 per hit.
        Assert.Contains("[Mine] Tree hit for 14, health 50", shown[0]);
        // Autocraft switches itself off right after the breaking hit.
        Assert.Contains("[Mine] Tree hit for 14, health 0\n[Autocraft] off", shown[0].Replace("\r", ""));
        // Five hits take the tree from 64 through 50, 36, 22 and 8 to 0, and wear 5 x 5 = 25 of
        // 100 durability, which leaves the bar at 0.75.
        Assert.Contains("ToolButton/ToolDurability: [DurabilityBar] 0.75", shown[1]);
        var looks = shown[1].Split("> look Tree");
        // Right after breaking, the tree is not in view; after 20 seconds it is back.
        Assert.Contains("Looking at: nothing", looks[1]);
        Assert.Contains("Looking at: Tree", looks[2]);
    }

    [Fact]
    public void AnimalStatsFollowTheConfigAndAutocraftAttacksANearAnimal()
    {
        using var host = new HostRun();
        var path = Path.Combine(host.DataDir, "served.json");
        // Raises the TRex's maxHealth from 350 to 500 in the served config.
        File.WriteAllText(path, File.ReadAllText("Resources/GameState.json").Replace("\"name\":\"TRex\",\"maxHealth\":350.0", "\"name\":\"TRex\",\"maxHealth\":500.0"));
        // Under the bundled config, one hit of 14 takes 350 to 336.
        Assert.Contains("[Attack] TRex1 hit for 14, health 336", host.Run("wait 1;goto TRex1;wait 1;tap AutocraftButton;wait 1"));
        // A fetched config applies at the next load.
        host.Run("wait 2", "--serve-config", path);
        var next = host.Run("wait 1;goto TRex1;wait 1;tap AutocraftButton;wait 1");
        // Under the fetched config the same hit gives 500 - 14 = 486.
        Assert.Contains("[Attack] TRex1 hit for 14, health 486", next);
    }

    [Fact]
    public void ADeadAnimalLeavesTheLootOfItsConfig()
    {
        using var host = new HostRun();
        var path = Path.Combine(host.DataDir, "served.json");
        // With a maxHealth of 10, a single hit of 14 kills the TRex.
        File.WriteAllText(path, File.ReadAllText("Resources/GameState.json").Replace("\"name\":\"TRex\",\"maxHealth\":350.0", "\"name\":\"TRex\",\"maxHealth\":10.0"));
        host.Run("wait 2", "--serve-config", path);
        // After the kill, the TRexLoot is opened and the show lists its slots.
        var shown = host.Run("wait 1;goto TRex1;wait 1;tap AutocraftButton;wait 2;look TRexLoot;tap InteractButton;wait 0.2;show");
        Assert.Contains("[Attack] TRex1 hit for 14, health 0", shown);
        // RawMeat ×6 comes with chance 1 in the TRex's reward list.
        Assert.Contains("LootSlot0/Icon: [RawMeat]", shown);
        Assert.Contains("LootSlot0/Stack: 6", shown);
    }

    /// <summary>A player who has played before: the main tool slot holds tool, with the given kept values.</summary>
    private static HostRun Returning(object tool, params (string Key, string Value)[] kept)
    {
        var host = new HostRun();
        var prefs = kept.ToDictionary(k => k.Key, k => k.Value);
        // Marks the player as past the first launch.
        prefs["velnotia_is_first_time_in_game"] = "0";
        // The saved inventory holds only Tools, with tool as its single entry.
        prefs["velnotia_inventory"] = JsonConvert.SerializeObject(new { Tools = new[] { tool } });
        // The prefs are saved before the first Run, so the first launch already reads them.
        host.Save(prefs);
        return host;
    }

    [Fact]
    public void AnimalsAreSwitchedOffFarFromThePlayerAndOnAgainNear()
    {
        using var host = new HostRun();
        // Split at each goto: the visit to TRex1, the 15 seconds at Rock, and the return to
        // Lookout.
        var parts = host.Run("wait 1;goto TRex1;wait 1;goto Rock;wait 15;goto Lookout;wait 1").Split("> goto");
        Assert.Contains("[AIBrain] TRex1: goal KillPlayer", parts[1]);
        // 160 m away it is switched off: it neither thinks nor notices that the player has gone.
        Assert.DoesNotContain("[AIBrain] TRex1", parts[2]);
        // Back within 75 m it thinks again.
        Assert.Contains("[AIBrain] TRex1: goal SatisfyHunger", parts[3]);
    }

    [Fact]
    public void AutocraftStopsWhenTheToolBreaksAndWhenThePlayerDies()
    {
        // A worn Cleaver (two swings left); 50 health: three bites of the TRex (17 each) kill.
        using var host = Returning(new { itemName = "Cleaver", itemCount = 1, propertyNames = new[] { "Durability" }, propertyValues = new[] { 10f } },
            ("velnotia_player_health", "50"));
        // Split at each autocraft tap: parts[1] is the mining with the worn Cleaver, parts[2]
        // follows switching it off, and parts[3] is the bare-handed fight.
        var parts = host.Run("wait 1;tap AutocraftButton;wait 4;tap AutocraftButton;goto TRex1;wait 1;tap AutocraftButton;wait 3;stats").Split("> tap AutocraftButton");
        // Two hits of 14 take the tree from 64 to 36 and use up 10 durability at 5 a swing, so the
        // Cleaver breaks and autocraft stops.
        Assert.Contains("[Mine] Tree hit for 14, health 36\n[Tool] Cleaver broke\n[Autocraft] off", parts[1].Replace("\r", ""));
        // Bare-handed at the TRex it attacks until the TRex kills the player.
        Assert.Matches("\\[Attack\\] TRex1 hit for 6[^>]*\\[Autocraft\\] off", parts[3]);
        Assert.Contains("Health 0/100", parts[3]);
    }

    [Fact]
    public void ToolButtonShowsTheCountOfAStack()
    {
        // A saved main tool stack of five Stone shows its count on the tool button, which a single
        // Cleaver does not.
        using var host = Returning(new { itemName = "Stone", itemCount = 5 });
        var shown = host.Run("wait 1;show");
        Assert.Contains("ToolButton/ToolIcon: [Stone]", shown);
        Assert.Contains("ToolButton/ToolCount: 5", shown);
    }
}
