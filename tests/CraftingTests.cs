using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

public class CraftingTests
{
    /// <summary>
    /// A player who has played before: the pocket holds "Name:count[:durability]" items, with the given kept
    /// values (learn points, coins).
    /// </summary>
    private static HostRun Player(string pocket, int learnPoints = 0, int coins = 100)
    {
        var host = new HostRun();
        var items = pocket.Split(' ').Select(x => x.Split(':')).Select(p => new
        {
            itemName = p[0],
            itemCount = int.Parse(p[1]),
            propertyNames = p.Length > 2 ? new[] { "Durability" } : new string[0],
            propertyValues = p.Length > 2 ? new[] { float.Parse(p[2]) } : new float[0],
        });
        var prefs = new Dictionary<string, string>
        {
            ["velnotia_is_first_time_in_game"] = "0",
            ["velnotia_inventory"] = JsonConvert.SerializeObject(new { Pocket = items }),
            ["velnotia_Learn_points"] = learnPoints.ToString(),
            ["velnotia_player_coins"] = coins.ToString(),
        };
        host.Save(prefs);
        return host;
    }

    /// <summary>What each show printed (up to the next command).</summary>
    private static string[] Shows(string output) => output.Split("> show").Skip(1).Select(x => x.Split("\n> ")[0]).ToArray();

    [Fact]
    public void CraftingLocksLearnsAndCraftsOnItsTimer()
    {
        using var host = Player("Log:4 Stone:4", learnPoints: 1);
        var shown = Shows(host.Run("wait 1;tap CraftingButton;tap BlueprintAxe;show;tap BlueprintStoneHatchet;tap LearnButton;" +
            "tap BlueprintWoodenSpear;tap LearnButton;show;tap BlueprintStoneHatchet;tap CraftButton;tap InventoryButton;wait 1;show;" +
            "wait 4.5;tap CraftButton;show"));
        // Too low a level: the lock and the level required, neither button.
        Assert.Contains("Details/LevelRequired: Level 3 required", shown[0]);
        Assert.Contains("Details/Locked: [Locked]", shown[0]);
        Assert.DoesNotContain("CraftButton", shown[0]);
        Assert.DoesNotContain("LearnButton", shown[0]);
        // The one learn point went to the hatchet: the spear can't be learned.
        Assert.Contains("Details/Notification: Not enough learn points", shown[1]);
        Assert.Contains("LearnButton/LearnPrice: 1", shown[1]);
        // Crafting: the ingredients left at once, the hatchet is not there before its 5 s.
        Assert.Contains("Ingredient0/Count: 2/2", shown[2]);
        Assert.Contains("Ingredient1/Count: <color=\"red\">1</color>/3", shown[2]);
        Assert.Contains("PocketSlot1/Icon: [Stone]", shown[2]);
        Assert.DoesNotContain("PocketSlot2/Icon", shown[2]);
        // It arrived; a second craft lacks stones and is refused.
        Assert.Contains("PocketSlot2/Icon: [StoneHatchet]", shown[3]);
        Assert.Contains("Details/Notification: Not enough resources", shown[3]);
    }

    [Fact]
    public void SkippingACraftSpendsCoinsAndFinishesAtOnceOrOpensTheShop()
    {
        using var host = Player("Log:4 Stone:6", learnPoints: 1, coins: 10);
        var shown = Shows(host.Run("wait 1;tap CraftingButton;tap BlueprintStoneHatchet;tap LearnButton;tap CraftButton;show;tap CraftSkip;" +
            "tap InventoryButton;show;tap CraftButton;tap CraftSkip;show"));
        Assert.Contains("CraftSkip/CraftSkipPrice: 8", shown[0]);
        Assert.Contains("PocketSlot2/Icon: [StoneHatchet]", shown[1]);
        Assert.Contains("CoinsLabel/Coins: 2", shown[1]);
        Assert.DoesNotContain("CraftSkip", shown[1]);
        // Two coins are too few: the shop opens on its coins page and the craft goes on.
        Assert.Contains("OfferMoney1/OfferMoney1Title: 50 Coins", shown[2]);
        Assert.Contains("ShopCanvas/ShopCoins: 2", shown[2]);
        Assert.Contains("CraftSkip/CraftSkipPrice: 8", shown[2]);
        Assert.DoesNotContain("PocketSlot3/Icon: [StoneHatchet]", shown[2]);
    }

    [Fact]
    public void CookingPotMakesOneProductPerRecipeAndRefusesOtherItems()
    {
        using var host = Player("Berry:7 Stone:4");
        var shown = Shows(host.Run("wait 1;look CookingPot;tap InteractButton;drag PocketSlot1 PotInputSlot0;drag PocketSlot0 PotInputSlot0;" +
            "wait 2;show;wait 10;show;wait 22;show"));
        // The stone was refused; 3 berries make a tea every 8 s (ticks of 0.05 s, frames of 1/30 s) while the timer counts down.
        Assert.Contains("PocketSlot1/Icon: [Stone]", shown[0]);
        Assert.Contains("PotInputSlot0/Stack: 7", shown[0]);
        Assert.Contains("CookingPotWindowCanvas/CookingPotWindowTimer: 00:06", shown[0]);
        Assert.Contains("PotInputSlot0/Stack: 4", shown[1]);
        Assert.Contains("PotResultSlot0/Icon: [BerryTea]", shown[1]);
        // Two teas; the last berry is too few for a third and stays.
        Assert.Contains("PotResultSlot0/Stack: 2", shown[2]);
        Assert.Contains("PotInputSlot0/Icon: [Berry]", shown[2]);
        Assert.DoesNotContain("Timer", shown[2]);
    }

    /// <summary>A saved item: "Name", count and, for a station's input or fuel, its time left.</summary>
    private static object Item(string name, int count, string property = null, float left = 0) => new
    {
        itemName = name, itemCount = count, propertyNames = property == null ? new string[0] : new[] { property },
        propertyValues = property == null ? new float[0] : new[] { left },
    };

    /// <summary>Stations built earlier (at 2, 0, 2 unless given a position), saved as the buildings' keeper saves them.</summary>
    private static void Stations(HostRun host, int secondsAgo, object[] pots, object[] fires)
    {
        JObject Placed(object station)
        {
            var json = JObject.FromObject(new { position = new { X = 2, Y = 0, Z = 2 }, rotation = new { X = 0, Y = 0, Z = 0 },
                BackupTime = System.DateTime.UtcNow.AddSeconds(-secondsAgo).Ticks });
            json.Merge(JObject.FromObject(station));
            return json;
        }
        var none = new { dataList = new object[0] };
        File.WriteAllText(Path.Combine(host.DataDir, "buildings.json"), JsonConvert.SerializeObject(new { dataList = new[] { new
        {
            BuildingsHolder = none, StorageBoxesHolder = none, ConstructableItemInteractableHolder = none,
            OneItemInteractableHolder = new { dataList = pots.Select(Placed) }, BurnableItemInteractableHolder = new { dataList = fires.Select(Placed) },
        } } }));
    }

    [Fact]
    public void CookingPotCatchesUpTheTimeSpentAway()
    {
        // A clay pot (a cooking pot built earlier) saved 10 s ago with 6 berries in it.
        using var host = Player("Log:1");
        Stations(host, 10, new[] { new { objName = "ClayPot", InputItem = Item("Berry", 6), elapsedTime = 0f } }, new object[0]);
        var output = host.Run("wait 0.5;look ClayPot;tap InteractButton;show;wait 9;show");
        var shown = Shows(output);
        // One tea (8 s) was made while away; the next 3 berries are under way.
        Assert.Contains("PotResultSlot0/Icon: [BerryTea]", shown[0]);
        Assert.DoesNotContain("PotResultSlot0/Stack", shown[0]);
        Assert.Contains("PotInputSlot0/Stack: 3", shown[0]);
        Assert.Contains("CookingPotWindowCanvas/CookingPotWindowTimer: 00:0", shown[0]);
        // They make the second tea and leave the input empty.
        Assert.Contains("PotResultSlot0/Stack: 2", shown[1]);
        Assert.DoesNotContain("PotInputSlot0/Icon", shown[1]);
        Assert.DoesNotContain("EXCEPTION", output);

        // Saved 30 s ago with room for one more tea: only the 3 berries of that tea were used.
        using var full = Player("Log:1");
        Stations(full, 30, new[] { new { objName = "ClayPot", InputItem = Item("Berry", 9), OutputItem = Item("BerryTea", 9), elapsedTime = 0f } }, new object[0]);
        shown = Shows(full.Run("wait 0.5;look ClayPot;tap InteractButton;show"));
        Assert.Contains("PotResultSlot0/Stack: 10", shown[0]);
        Assert.Contains("PotInputSlot0/Stack: 6", shown[0]);
    }

    [Fact]
    public void CampfireBurnsInputAndFuelUntilTheFuelIsGone()
    {
        using var host = Player("RawMeat:3 Log:1 Berry:1");
        var shown = Shows(host.Run("wait 1;look Campfire;tap InteractButton;drag PocketSlot2 CampfireInputSlot0;drag PocketSlot0 CampfireInputSlot0;" +
            "drag PocketSlot1 CampfireFuelSlot0;wait 11;show;wait 20;show"));
        Assert.Contains("PocketSlot2/Icon: [Berry]", shown[0]);
        Assert.Contains("CampfireOutputSlot0/Icon: [CookedMeat]", shown[0]);
        Assert.Contains("CampfireInputSlot0/Stack: 2", shown[0]);
        // The log burns 20 s: two pieces cooked, the third waits for fuel.
        Assert.Contains("CampfireOutputSlot0/Stack: 2", shown[1]);
        Assert.Contains("CampfireInputSlot0/Icon: [RawMeat]", shown[1]);
        Assert.DoesNotContain("CampfireFuelSlot0/Icon", shown[1]);
        Assert.DoesNotContain("Timer", shown[1]);
    }

    [Fact]
    public void CampfireStopsOnAFullOutputAndSkipsForCoins()
    {
        using var full = Player("RawMeat:2 Log:1 CookedMeat:19");
        var shown = Shows(full.Run("wait 1;look Campfire;tap InteractButton;drag PocketSlot2 CampfireOutputSlot0;drag PocketSlot0 CampfireInputSlot0;" +
            "drag PocketSlot1 CampfireFuelSlot0;wait 15;show"))[0];
        Assert.Contains("CampfireOutputSlot0/Stack: 20", shown);
        Assert.Contains("CampfireInputSlot0/Icon: [RawMeat]", shown);
        Assert.DoesNotContain("Timer", shown);

        // The skip (8 of the 9 coins) finishes the piece at once; the next one burns on.
        using var skip = Player("RawMeat:2 Log:1", coins: 9);
        shown = Shows(skip.Run("wait 1;look Campfire;tap InteractButton;drag PocketSlot0 CampfireInputSlot0;drag PocketSlot1 CampfireFuelSlot0;" +
            "wait 1;tap CampfireWindowSkip;wait 0.5;show"))[0];
        Assert.Contains("CampfireOutputSlot0/Icon: [CookedMeat]", shown);
        Assert.Contains("CampfireWindowCanvas/CampfireWindowTimer: 00:09", shown);
    }

    [Fact]
    public void CampfireAndFurnaceCatchUpNothingIntoAFullOutputOrAnotherProduct()
    {
        // Saved a minute ago: a campfire with a full output, a meat 4 s from cooked and a log 5 s from burnt; a furnace
        // holding sulfur, given metal ore and coal.
        using var host = Player("Stone:1");
        Stations(host, 60, new object[0], new object[]
        {
            new { objName = "Campfire", position = new { X = 2.1f, Y = 0, Z = 2.1f }, InputItem = Item("RawMeat", 2, "Burn Time", 4),
                FuelItem = Item("Log", 1, "Fuel Time", 5), LootItem = new { itemName = "CookedMeat", itemCount = 20 } },
            new { objName = "Furnace", position = new { X = 2.1f, Y = 0, Z = -2.1f }, InputItem = Item("MetalOre", 3, "Burn Time", 15),
                FuelItem = Item("Coal", 1, "Fuel Time", 40), LootItem = new { itemName = "Sulfur", itemCount = 1 } },
        });
        var shown = Shows(host.Run("wait 0.5;look Furnace;tap InteractButton;show;tap InventoryClose;look BuildSpotNE;tap InteractButton;" +
            "drag CampfireOutputSlot0 PocketSlot1;drag CampfireFuelSlot0 PocketSlot2;drag PocketSlot2 CampfireFuelSlot0;wait 0.5;show"));
        // The ore is not turned into sulfur, as it isn't while the game runs.
        Assert.Contains("CampfireOutputSlot0/Icon: [Sulfur]", shown[0]);
        Assert.DoesNotContain("CampfireOutputSlot0/Stack", shown[0]);
        Assert.Contains("CampfireInputSlot0/Stack: 3", shown[0]);
        // With the cooked meat taken, the meat cooks on from its 4 s left.
        Assert.Contains("CampfireWindowCanvas/CampfireWindowTimer: 00:03", shown[1]);
    }

    [Fact]
    public void AnvilRepairsADamagedItemWithItsMaterials()
    {
        using var host = Player("StoneHatchet:1:40 Log:3 Torch:1:60 Stone:4");
        var shown = Shows(host.Run("wait 1;look Anvil;tap InteractButton;show;drag PocketSlot2 AnvilInputSlot0;show;drag AnvilInputSlot0 PocketSlot2;" +
            "drag PocketSlot0 AnvilInputSlot0;show;tap RepairButton;wait 6;show;drag AnvilResultSlot0 AnvilInputSlot0;show"));
        Assert.Contains("AnvilWindowCanvas/AnvilRequired: Place an item to repair", shown[0]);
        Assert.Contains("AnvilWindowCanvas/AnvilRequired: Repair not needed", shown[1]);
        // 60 % worn: 60 % of the recipe (2 logs, 3 stones), rounded up.
        Assert.Contains("<color=#FFEB04FF>Log x 2</color>", shown[2]);
        Assert.Contains("<color=#FFEB04FF>Stone x 2</color>", shown[2]);
        Assert.Contains("AnvilResultSlot0/Icon: [StoneHatchet]", shown[3]);
        Assert.Contains("PocketSlot1/Icon: [Log]", shown[3]);
        Assert.Contains("PocketSlot3/Stack: 2", shown[3]);
        Assert.Contains("AnvilWindowCanvas/AnvilRequired: Repair not needed", shown[4]);
    }

    [Fact]
    public void AnvilRefusesARepairWithoutEnoughMaterials()
    {
        using var host = Player("StoneHatchet:1:40 Log:1 Stone:4");
        var shown = Shows(host.Run("wait 1;look Anvil;tap InteractButton;drag PocketSlot0 AnvilInputSlot0;tap RepairButton;wait 6;show"));
        Assert.Contains("<color=#FF0000FF>Log x 2</color>", shown[0]);
        Assert.Contains("AnvilInputSlot0/Icon: [StoneHatchet]", shown[0]);
        Assert.DoesNotContain("AnvilResultSlot0/Icon", shown[0]);
        Assert.Contains("PocketSlot2/Stack: 4", shown[0]);
    }

    [Fact]
    public void ConstructionSiteTakesItsMaterialsUpToTheAmountAndIsBuilt()
    {
        using var host = Player("Log:7 Berry:2 Stone:4");
        var output = host.Run("wait 1;look ConstructionSite;tap InteractButton;show;drag PocketSlot1 ConstructionSlot0;drag PocketSlot0 ConstructionSlot1;" +
            "drag PocketSlot0 ConstructionSlot0;show;drag PocketSlot2 ConstructionSlot1;tap InventoryClose;look ConstructionSite");
        var shown = Shows(output);
        Assert.Contains("ConstructionSlot0/Count: 0/5", shown[0]);
        Assert.Contains("ConstructionSlot1/Material: [Stone]", shown[0]);
        // Berries and logs were refused where they don't belong; 5 of the 7 logs went in.
        Assert.Contains("ConstructionSlot0/Count: 5/5", shown[1]);
        Assert.Contains("ConstructionSlot1/Count: 0/3", shown[1]);
        Assert.Contains("PocketSlot0/Stack: 2", shown[1]);
        Assert.Contains("PocketSlot1/Stack: 2", shown[1]);
        // Built: the site is no longer something to interact with.
        Assert.EndsWith("Looking at: nothing", output.Split("\n> quit")[0].Trim());
    }

    [Fact]
    public void ARecipeJustLearnedLeavesTheCraftingBadge()
    {
        using var host = Player("Log:1", learnPoints: 2);
        var shown = Shows(host.Run("wait 1;show;tap CraftingButton;tap BlueprintStoneHatchet;tap LearnButton;show"));
        Assert.Contains("CraftingBadge/Count: 7", shown[0]);
        Assert.Contains("CraftingBadge/Count: 6", shown[1]);
    }
}
