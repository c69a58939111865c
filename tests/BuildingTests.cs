using Xunit;

public class BuildingTests
{
    private const string Green = "[Frame] RGBA(0.000, 1.000, 0.000, 0.500)";
    private const string Red = "[Frame] RGBA(1.000, 0.000, 0.000, 0.500)";

    [Fact]
    public void BuildingPlanPlacesWhatIsPaidForRefusesWhatIsShortAndDemolishes()
    {
        using var host = new HostRun();
        var parts = host.Run("wait 1;tap BuildButton;show;tap PlaceButton;wait 0.2;tap PlaceButton;show;" +
                             "tap DestroyTab;wait 0.2;show;tap DemolishButton;wait 0.2;show;tap BuildingPlanClose;show").Split("> show");
        // The start's 4 stones pay for a foundation; no logs for a wall.
        Assert.Contains("FoundationItem/MaterialFrame: " + Green, parts[1]);
        Assert.Contains("WallItem/MaterialFrame: " + Red, parts[1]);
        Assert.DoesNotContain("Not enough materials", parts[1]);
        // The action and navigation buttons are off while the plan is open, and on again after.
        Assert.DoesNotContain("JumpButton", parts[1]);
        Assert.DoesNotContain("InventoryButton", parts[1]);
        Assert.Contains("JumpButton/JumpButtonText: Jump", parts[5]);
        Assert.Contains("InventoryButton", parts[5]);
        Assert.DoesNotContain("PlaceButton", parts[5]);
        // The stones are spent on the first; the second is refused.
        Assert.Contains("FoundationItem/MaterialFrame: " + Red, parts[2]);
        Assert.Contains("Not enough materials", parts[2]);
        Assert.Contains("DemolishTarget/DemolishTargetName: Foundation", parts[3]);
        Assert.Contains("DemolishButton/DemolishButtonText: Demolish", parts[3]);
        Assert.DoesNotContain("PlaceButton", parts[3]);
        Assert.DoesNotContain("DemolishTargetName", parts[4]);
        Assert.Contains("Look at a building", parts[4]);
    }

    [Fact]
    public void AFirstStartBuildsTheInitialBuildingsAndARestartWhatWasPlaced()
    {
        using var host = new HostRun();
        Assert.Contains("Buildings restored: Shelter", host.Run("wait 1;tap BuildButton;tap PlaceButton;wait 0.5"));
        Assert.Contains("Buildings restored: Foundation Shelter", host.Run("wait 1"));
    }
}
