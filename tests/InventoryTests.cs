using System.Linq;
using Xunit;

public class InventoryTests
{
    private static int Count(string shown, string line) => shown.Split('\n').Count(l => l.Trim() == line);

    [Fact]
    public void FirstLaunchGivesTheStartItemsOnceAndTheInventoryIsKept()
    {
        using var host = new HostRun();
        var first = host.Run("wait 1;tap InventoryButton;show");
        Assert.Contains("PocketSlot1/Icon: [StoneHatchet]", first);
        Assert.Contains("PocketSlot2/Stack: 5", first);
        Assert.Contains("PocketSlot2/Icon: [RawMeat]", first);
        Assert.Contains("PocketSlot3/Stack: 3", first);
        Assert.Contains("PocketSlot3/Icon: [WaterBottle]", first);
        Assert.Contains("MainToolSlot0/Icon: [Cleaver]", first);
        // Startup items (debugging) come first.
        Assert.Contains("PocketSlot0/Icon: [Stone]", first);

        host.Run("wait 1;tap InventoryButton;tap PocketSlot2;tap Split");
        var second = host.Run("wait 1;tap InventoryButton;show");
        Assert.Contains("PocketSlot2/Stack: 3", second);
        Assert.Contains("PocketSlot4/Stack: 2", second);
        Assert.Equal(1, Count(second, "MainToolSlot0/Icon: [Cleaver]"));
        Assert.DoesNotContain("[StoneHatchet]", second.Replace("PocketSlot1/Icon: [StoneHatchet]", ""));
    }

    [Fact]
    public void SplitUseDropAndRemoveActOnTheSelectedSlot()
    {
        using var host = new HostRun();
        var shown = host.Run("wait 1;tap InventoryButton;tap PocketSlot1;tap Split;tap PocketSlot3;tap Use;show;" +
                             "tap PocketSlot2;tap Drop;show;tap OkCancelWindowCancel;tap PocketSlot2;tap Remove;tap OkCancelWindowOk;show");
        var parts = shown.Split("> show");
        // A stack of one does not split; the water bottle drops by one when used.
        Assert.DoesNotContain("PocketSlot4", parts[1]);
        Assert.Contains("PocketSlot3/Stack: 2", parts[1]);
        Assert.Contains("OkCancelWindow/OkCancelWindowDesc: Drop this item?", parts[2]);
        Assert.Contains("PocketSlot2/Icon: [RawMeat]", parts[2]);
        Assert.DoesNotContain("PocketSlot2/Icon", parts[3]);
        Assert.DoesNotContain("OkCancelWindow", parts[3]);
    }

    [Fact]
    public void HoldingASlotShowsItsTooltipAndTheBackgroundClosesADialog()
    {
        using var host = new HostRun();
        var shown = host.Run("wait 1;tap InventoryButton;hold PocketSlot1 1;show;tap PocketSlot2;tap Drop;tap DialogBackground;show");
        var parts = shown.Split("> show");
        Assert.Contains("TooltipCanvas/TooltipTitle: Stone Hatchet", parts[1]);
        Assert.DoesNotContain("OkCancelWindow", parts[2]);
        Assert.Contains("PocketSlot2/Icon: [RawMeat]", parts[2]);
    }

    [Fact]
    public void LootShowsBesideTheInventoryAndTakeAllTakesOnlyWhatFits()
    {
        using var host = new HostRun();
        var shown = host.Run("wait 1;look LootBox;tap InteractButton;wait 0.2;show;drag LootSlot1 PocketSlot4;tap TakeAll;show");
        var parts = shown.Split("> show");
        Assert.Contains("LootSlot1/Icon: [Rope]", parts[1]);
        Assert.Contains("PocketSlot1/Icon: [StoneHatchet]", parts[1]);
        Assert.Contains("PocketSlot4/Icon: [Rope]", parts[2]);
        Assert.Contains("PocketSlot7/Icon: [Cloth]", parts[2]);
        Assert.Contains("PocketSlot0/Stack: 64", parts[2]);
        Assert.Contains("LootSlot4/Stack: 4", parts[2]);
        Assert.DoesNotContain("LootSlot0/Icon", parts[2]);
    }
}
