/*
 * Drives the game through HostRun command scripts and checks the UI lines that each show prints
 * for the inventory. It covers the first-launch start items, the extra items of a developer build,
 * actions on a selected slot, tooltips, loot take-all, handing a placeable item to the building
 * plan, the nickname input and two notification dialogs. One HostRun keeps its saved state between
 * its Run calls, which lets later runs check what earlier launches kept. Outputs are cut at each
 * echoed "> show", and each part runs up to the next one.
 */
using System.Linq;
using UnityEngine;
using Velnotia.UI.Notification;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Counts the lines that, once trimmed, equal the given line exactly; a line that only contains
    /// it is not counted.
    /// </summary>
    private static int Count(string shown, string line) => shown.Split('\n').Count(l => l.Trim() == line);

    /// <summary>The slot lines a show printed, in order.</summary>
    private static string[] Slots(string shown) => shown.Split('\n').Select(l => l.Trim()).Where(l => l.Contains("Slot")).ToArray();

    [Fact]
    public void FirstLaunchGivesTheStartItemsOnceAndTheInventoryIsKept()
    {
        using var host = new HostRun();
        var first = host.Run("wait 1;tap InventoryButton;show");
        Assert.Contains("PocketSlot0/Icon: [StoneHatchet]", first);
        Assert.Contains("PocketSlot1/Stack: 5", first);
        Assert.Contains("PocketSlot1/Icon: [RawMeat]", first);
        Assert.Contains("PocketSlot2/Stack: 3", first);
        Assert.Contains("PocketSlot2/Icon: [WaterBottle]", first);
        Assert.Contains("MainToolSlot0/Icon: [Cleaver]", first);
        // A store build has no debugging startup items.
        Assert.DoesNotContain(Slots(first), l => l.EndsWith("[Stone]"));
        // With no fourth pocket slot line, exactly the three start items are in the pockets.
        Assert.DoesNotContain("PocketSlot3", first);

        // The second launch adds nothing: the same slots, the same counts.
        var second = host.Run("wait 1;tap InventoryButton;show;tap PocketSlot1;tap Split");
        // The second output is also cut before its first tap after the show, so the split does not
        // reach the compared slot lines.
        Assert.Equal(Slots(first.Split("> show")[1]), Slots(second.Split("> show")[1].Split("\n> tap")[0]));
        var third = host.Run("wait 1;tap InventoryButton;show");
        Assert.Contains("PocketSlot1/Stack: 3", third);
        Assert.Contains("PocketSlot3/Stack: 2", third);
        // Count needs the whole trimmed line, so a result of one means the Cleaver was not given
        // twice.
        Assert.Equal(1, Count(third, "MainToolSlot0/Icon: [Cleaver]"));
        // After the single expected hatchet line is removed, no other hatchet is left anywhere, so
        // the start items were not granted again.
        Assert.DoesNotContain("[StoneHatchet]", third.Replace("PocketSlot0/Icon: [StoneHatchet]", ""));
        Assert.DoesNotContain("[Stone]", third);
    }

    [Fact]
    public void ADeveloperBuildAddsTheStartupItemsFirst()
    {
        using var host = new HostRun();
        // The --dev argument gives a four-stack of Stone that takes PocketSlot0, which moves the
        // three start items one slot down.
        var shown = host.Run("wait 1;tap InventoryButton;show", "--dev");
        Assert.Contains("PocketSlot0/Icon: [Stone]", shown);
        Assert.Contains("PocketSlot0/Stack: 4", shown);
        Assert.Contains("PocketSlot1/Icon: [StoneHatchet]", shown);
        Assert.Contains("PocketSlot2/Icon: [RawMeat]", shown);
        Assert.Contains("PocketSlot3/Icon: [WaterBottle]", shown);
    }

    [Fact]
    public void SplitUseDropAndRemoveActOnTheSelectedSlot()
    {
        using var host = new HostRun();
        // Splitting PocketSlot0 works on the single hatchet. Using PocketSlot2 works on the three
        // water bottles. Drop is cancelled and Remove is confirmed on PocketSlot1.
        var shown = host.Run("wait 30;tap InventoryButton;tap PocketSlot0;tap Split;stats;tap PocketSlot2;tap Use;stats;show;" +
                             "tap PocketSlot1;tap Drop;show;tap OkCancelWindowCancel;tap PocketSlot1;tap Remove;tap OkCancelWindowOk;show");
        // parts[0] holds both stats lines, parts[1] the state after use, parts[2] the drop
        // question and parts[3] the state after the removal was confirmed.
        var parts = shown.Split("> show");
        // A stack of one does not split; the water bottle drops by one when used and quenches the thirst.
        var thirst = System.Text.RegularExpressions.Regex.Matches(parts[0], "Thirst ([0-9.]+)").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        // The message lists every thirst value read if the check fails.
        Assert.True(thirst[0] < 98.5f && thirst[1] > thirst[0] + 1f, string.Join(" ", thirst));
        // With no PocketSlot3, the single hatchet produced no new stack.
        Assert.DoesNotContain("PocketSlot3", parts[1]);
        // Using one bottle takes the stack from three to two.
        Assert.Contains("PocketSlot2/Stack: 2", parts[1]);
        Assert.Contains("OkCancelWindow/OkCancelWindowDesc: Drop this item?", parts[2]);
        // Drop only asks at this point, so the meat is still in PocketSlot1 while the question is
        // up.
        Assert.Contains("PocketSlot1/Icon: [RawMeat]", parts[2]);
        // Once Remove is confirmed, the slot shows no icon and the dialog is gone.
        Assert.DoesNotContain("PocketSlot1/Icon", parts[3]);
        Assert.DoesNotContain("OkCancelWindow", parts[3]);
    }

    [Fact]
    public void HoldingASlotShowsItsTooltipAndTheBackgroundClosesADialog()
    {
        using var host = new HostRun();
        // Holding PocketSlot0 for one second raises the hatchet's tooltip. The later Drop opens
        // the question, and tapping DialogBackground dismisses it.
        var shown = host.Run("wait 1;tap InventoryButton;hold PocketSlot0 1;show;tap PocketSlot1;tap Drop;tap DialogBackground;show");
        var parts = shown.Split("> show");
        Assert.Contains("TooltipCanvas/TooltipTitle: Stone Hatchet", parts[1]);
        Assert.DoesNotContain("OkCancelWindow", parts[2]);
        // The raw meat is still in PocketSlot1, so closing through the background did not drop it.
        Assert.Contains("PocketSlot1/Icon: [RawMeat]", parts[2]);
    }

    [Fact]
    public void LootShowsBesideTheInventoryAndTakeAllTakesOnlyWhatFits()
    {
        using var host = new HostRun();
        // The four given Stone sit in PocketSlot3 after the three start items. The rope is dragged
        // into the named PocketSlot4, and TakeAll then moves what fits.
        var shown = host.Run("wait 1;give Stone 4;look LootBox;tap InteractButton;wait 0.2;show;drag LootSlot1 PocketSlot4;tap TakeAll;show");
        var parts = shown.Split("> show");
        Assert.Contains("LootSlot1/Icon: [Rope]", parts[1]);
        Assert.Contains("PocketSlot0/Icon: [StoneHatchet]", parts[1]);
        Assert.Contains("PocketSlot4/Icon: [Rope]", parts[2]);
        Assert.Contains("PocketSlot7/Icon: [Cloth]", parts[2]);
        // The given stones grew to a full stack of 64, and four stay behind in LootSlot4 because
        // they did not fit.
        Assert.Contains("PocketSlot3/Stack: 64", parts[2]);
        Assert.Contains("LootSlot4/Stack: 4", parts[2]);
        // LootSlot0 shows no icon, so its item was taken.
        Assert.DoesNotContain("LootSlot0/Icon", parts[2]);
    }

    [Fact]
    public void BuildingFromAPlaceableItemHandsOverToTheBuildingPlan()
    {
        using var host = new HostRun();
        // The StorageBox lands in PocketSlot3 after the start items, and Build turns it into the
        // building plan with a Place button.
        var shown = host.Run("wait 1;give StorageBox;tap InventoryButton;tap PocketSlot3;tap Build;wait 0.2;show");
        Assert.Contains("StorageBoxItem/Name: Storage Box", shown);
        Assert.Contains("PlaceButton/PlaceButtonText: Place", shown);
        // No pocket slot appears in the last show, so the inventory screen closed when building
        // began.
        Assert.DoesNotContain("PocketSlot", shown.Split("> show")[1]);
    }

    [Fact]
    public void TakeAllIsDisabledOnAnEmptyLootAndAFullPocketLeavesTheRestToTheBag()
    {
        using var host = new HostRun();
        // The Backpack is given into PocketSlot3 and dragged to BagToolSlot0, which makes BagSlot
        // lines appear. The inventory is then closed before the loot box is opened.
        var shown = host.Run("wait 1;give Backpack;tap InventoryButton;drag PocketSlot3 BagToolSlot0;tap InventoryClose;" +
                             "look LootBox;tap InteractButton;wait 0.2;show;tap TakeAll;give Log 1000;give Log 1;show");
        var parts = shown.Split("> show");
        // Removing \r and matching the newline makes the label exactly Take, with no disabled
        // suffix, while the loot still holds items.
        Assert.Contains("TakeAll/TakeAllText: Take\n", parts[1].Replace("\r", ""));
        Assert.Contains("TakeAll/TakeAllText: Take (disabled)", parts[2]);
        Assert.DoesNotContain("LootSlot0/Icon", parts[2]);
        // The loot's logs (30) grow to a full stack, the bag takes eight more; the full inventory then takes none.
        Assert.Contains("Added 546 Log", shown);
        Assert.Contains("Added 0 Log", shown);
        // The bag's BagSlot7 ends as a full stack of 64.
        Assert.Contains("BagSlot7/Stack: 64", parts[2]);
    }

    [Fact]
    public void TheNicknameInputCancelsOrCutsTheNameAndTheRestrictionDialogClosesOnOk()
    {
        using var host = new HostRun();
        // The first name is typed and then cancelled, so it is not kept. The long name is
        // confirmed, and a second tap on ChangeNameButton brings up an OkWindow that OkWindowOk
        // closes.
        var shown = host.Run("tap InventoryButton;tap ChangeNameButton;type TextInputField Bob;tap TextInputWindowCancel;show;" +
                             "tap ChangeNameButton;type TextInputField Bartholomew_the_Great;tap TextInputWindowOk;tap ChangeNameButton;tap OkWindowOk;show");
        var parts = shown.Split("> show");
        Assert.DoesNotContain("TextInputWindow/", parts[1]);
        Assert.DoesNotContain("PlayerName: Bob", parts[1]);
        // The trailing newline makes the shown name exactly Bartholomew_the: 15 characters are
        // kept of the 21 typed.
        Assert.Contains("Stats/PlayerName: Bartholomew_the\n", parts[2].Replace("\r", ""));
        Assert.DoesNotContain("OkWindow/", parts[2]);
    }

    /// <summary>No screen of the game opens the icon or the image dialog yet: they are opened as a caller would, in the test's scene.</summary>
    [Fact]
    public void IconAndImageDialogsShowTheirPictureAnswerTheirCallbacksAndClose()
    {
        ShopTests.InScene(run =>
        {
            // Each callback appends a word, so the final string records which callbacks ran and in
            // what order.
            var answers = "";
            var dialogs = NotificationWindowUIController.I;
            // Each callback closes its own window through CloseCurrentWindow, and the second show
            // of each run checks that the window is gone.
            dialogs.OpenIcon("Reward", "A gift", new Sprite { name = "Gift" }, () => { answers += "ok "; dialogs.CloseCurrentWindow(); });
            var icon = run("show;tap IconWindowOk;show").Split("> show");
            // Cancel is tapped and the buy callback is not, so answers ends with only ok and
            // cancel.
            dialogs.OpenOkWithButtonImage("Buy", "For coins", new Sprite { name = "Coin" }, 50, () => answers += "buy ", () => { answers += "cancel "; dialogs.CloseCurrentWindow(); }, "Buy");
            var image = run("show;tap ImageWindowCancel;show").Split("> show");
            Assert.Contains("IconWindow/IconWindowDesc: A gift", icon[1]);
            Assert.Contains("IconWindow/IconImage: [Gift]", icon[1]);
            Assert.DoesNotContain("IconWindow/", icon[2]);
            Assert.Contains("ImageWindow/ImageWindowImage: [Coin]", image[1]);
            Assert.Contains("ImageWindow/ImageWindowCount: 50", image[1]);
            Assert.Contains("ImageWindow/ImageWindowOkText: Buy", image[1]);
            Assert.DoesNotContain("ImageWindow/", image[2]);
            Assert.Equal("ok cancel ", answers);
        });
    }
}
