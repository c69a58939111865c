/*
 * End-to-end checks of building. Each test scripts a HostRun with semicolon-separated commands
 * (wait, give, tap, look, drag, show) and asserts on the text it prints. Splitting that text at ">
 * show" puts the output of the n-th show in parts[n], while parts[0] holds what came before the
 * first show. When a test calls Run a second time on the same host, it acts as a restart, and its
 * output is checked for the "Buildings restored" line and for the saved contents.
 */
using Xunit;

public class BuildingTests
{
    /// <summary>
    /// The printed material-frame colour: green half-alpha marks a plan item whose materials are
    /// held, red marks one that is short.
    /// </summary>
    private const string Green = "[Frame] RGBA(0.000, 1.000, 0.000, 0.500)";
    private const string Red = "[Frame] RGBA(1.000, 0.000, 0.000, 0.500)";

    [Fact]
    public void BuildingPlanPlacesWhatIsPaidForRefusesWhatIsShortAndDemolishes()
    {
        using var host = new HostRun();
        // The first PlaceButton tap spends the 4 stones. The second comes after 0.2 s and finds
        // none, so the second show (parts[2]) turns red and reports the shortage.
        var parts = host.Run("wait 1;give Stone 4;give StorageBox;tap BuildButton;show;tap PlaceButton;wait 0.2;tap PlaceButton;show;" +
                             "tap FurnitureTab;show;tap StorageBoxItem;tap PlaceButton;wait 0.2;show;tap DestroyTab;wait 0.2;show;" +
                             "tap DemolishButton;wait 0.2;show;tap BuildingPlanClose;tap InventoryButton;show").Split("> show");
        // The 4 stones given pay for a foundation; no logs for a wall.
        Assert.Contains("FoundationItem/MaterialFrame: " + Green, parts[1]);
        Assert.Contains("WallItem/MaterialFrame: " + Red, parts[1]);
        Assert.DoesNotContain("Not enough materials", parts[1]);
        // The action and navigation buttons are off while the plan is open.
        Assert.DoesNotContain("ToolButton", parts[1]);
        Assert.DoesNotContain("InventoryButton", parts[1]);
        // The stones are spent on the first foundation; the second is refused.
        Assert.Contains("FoundationItem/MaterialFrame: " + Red, parts[2]);
        Assert.Contains("Not enough materials", parts[2]);
        // Furniture lists the placeable items held; the storage box placed, none is left.
        Assert.Contains("StorageBoxItem/Name: Storage Box", parts[3]);
        Assert.Contains("NoFurniture/NoFurnitureText: Nothing to place", parts[4]);
        // Demolish shows the piece looked at (the box, placed in front of the foundation) and removes it.
        Assert.Contains("DemolishTarget/DemolishTargetName: Storage Box", parts[5]);
        // This is parts[5], taken after DestroyTab. It holds the demolish controls instead of
        // PlaceButton.
        Assert.Contains("DemolishButton/DemolishButtonText: Demolish", parts[5]);
        Assert.DoesNotContain("PlaceButton", parts[5]);
        // After DemolishButton removes the box, the foundation behind it becomes the piece looked
        // at.
        Assert.Contains("DemolishTarget/DemolishTargetName: Foundation", parts[6]);
        // Closed: the buttons are back; the stones and the box left the inventory.
        Assert.Contains("ToolButton/ToolIcon: [Cleaver]", parts[7]);
        Assert.DoesNotContain("[Stone]", parts[7]);
        Assert.DoesNotContain("[StorageBox]", parts[7]);
        // The starting hatchet stays in the first pocket slot, so only the spent and placed items
        // have gone.
        Assert.Contains("PocketSlot0/Icon: [StoneHatchet]", parts[7]);
    }

    [Fact]
    public void PlacedPiecesAndTheContentsOfBoxStationsAndSiteAreBackAfterARestart()
    {
        using var host = new HostRun();
        // Each placed piece is stocked from a numbered pocket slot by a drag into its own slot,
        // and the shelter's construction slot gets one as well.
        host.Run("wait 1;give StorageBox;give Furnace;give Stone 2;tap BuildButton;tap ClayPotItem;look BuildSpotNE;tap PlaceButton;wait 0.2;" +
                 "tap FurnitureTab;tap StorageBoxItem;look BuildSpotNW;tap PlaceButton;wait 0.2;tap FurnaceItem;look BuildSpotSE;tap PlaceButton;" +
                 "wait 0.2;tap BuildingPlanClose;give Berry 3;give MetalOre 2;give Coal;give Log 5;" +
                 "look StorageBox;tap InteractButton;drag PocketSlot1 LootSlot0;tap InventoryClose;" +
                 "look ClayPot;tap InteractButton;drag PocketSlot3 PotInputSlot0;tap InventoryClose;" +
                 "look Furnace;tap InteractButton;drag PocketSlot4 CampfireInputSlot0;drag PocketSlot5 CampfireFuelSlot0;tap InventoryClose;" +
                 "look Shelter;tap InteractButton;drag PocketSlot6 ConstructionSlot0;tap InventoryClose");
        // This second Run is the restart. It reopens each of the four pieces in turn, so parts[1]
        // through parts[4] follow the order of box, pot, furnace and shelter.
        var output = host.Run("wait 1;look StorageBox;tap InteractButton;show;tap InventoryClose;look ClayPot;tap InteractButton;show;tap InventoryClose;" +
                              "look Furnace;tap InteractButton;show;tap InventoryClose;look Shelter;tap InteractButton;show");
        Assert.Contains("Buildings restored: StorageBox ClayPot Furnace Shelter", output);
        var parts = output.Split("> show");
        Assert.Contains("LootSlot0/Icon: [RawMeat]", parts[1]);
        Assert.Contains("LootSlot0/Stack: 5", parts[1]);
        // The pot's three berries make one tea: all three are still there, not one per tea.
        Assert.Contains("PotInputSlot0/Stack: 3", parts[2]);
        Assert.Contains("CampfireWindowCanvas/CampfireTitle: Furnace", parts[3]);
        Assert.Contains("CampfireInputSlot0/Stack: 2", parts[3]);
        Assert.Contains("CampfireFuelSlot0/Icon: [Coal]", parts[3]);
        // 5/5 shows that the five logs dragged into the shelter's construction slot survived the
        // restart.
        Assert.Contains("ConstructionSlot0/Count: 5/5", parts[4]);
    }

    [Fact]
    public void AFirstStartBuildsTheInitialBuildingsAndARestartWhatWasPlaced()
    {
        using var host = new HostRun();
        // The shelter comes from the first start alone. The foundation placed in this run is only
        // listed once the next Run restores it.
        Assert.Contains("Buildings restored: Shelter", host.Run("wait 1;give Stone 4;tap BuildButton;tap PlaceButton;wait 0.5"));
        Assert.Contains("Buildings restored: Foundation Shelter", host.Run("wait 1"));
    }

    [Fact]
    public void ACampfireItemIsBuiltFromTheInventoryAsAWorkingCampfire()
    {
        using var host = new HostRun();
        // Tapping PocketSlot3 selects the given campfire, and Build opens the placement plan with
        // it.
        var output = host.Run("wait 1;give Campfire;tap InventoryButton;tap PocketSlot3;tap Build;look BuildSpotSE;tap PlaceButton;wait 0.3;" +
                              "tap BuildingPlanClose;look BuildSpotSE;tap InteractButton;show");
        Assert.Contains("CampfireWindowCanvas/CampfireTitle: Campfire", output);
        // The placed campfire is saved like any other building and is restored on the next Run.
        Assert.Contains("Buildings restored: Campfire", host.Run("wait 1"));
    }
}
