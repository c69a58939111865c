/*
 * Builds the objects every other part of the scene depends on, so it must run first. These are the
 * Player, with its event handler and stats, and the GameController, pointing at that player and a
 * world camera. It also makes the GUI canvas, whose transform is kept in the static Gui for the
 * other Build methods. Under Gui it makes the HUD buttons, then each window through Panel, which
 * returns the controller and its canvas so the window's parts go under it. Window gives the dialog
 * kinds a shared layout. Build ends with the inventory keepers, a startup item list for
 * development builds only and a loot box filled with fixed stacks.
 */
using TMPro;
using UltimateSurvival;
using UltimateSurvival.Debugging;
using UltimateSurvival.GUISystem;
using Velnotia;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using Velnotia.UI.Notification;
using static SceneKit;

/// <summary>
/// The game scene's core: the player, the game controller, the GUI root with the HUD buttons, the inventory,
/// character containers, loot panel, dialog service and tooltip, and the inventory's keepers.
/// </summary>
public static class SceneInventory
{
    /// <summary>
    /// Only Build sets this. SceneCharacter, SceneCrafting and SceneShop read it, so it stays null
    /// until Build has run.
    /// </summary>
    public static Transform Gui;

    public static void Build()
    {
        var player = Go("Player").AddComponent<PlayerEventHandler>();
        player.gameObject.AddComponent<PlayerStats>();
        var gc = Go("GameController").AddComponent<GameController>();
        // The GameController's local player is the same PlayerEventHandler that the GUI controller
        // gets below.
        Set(gc, "m_LocalPlayer", player);
        Set(gc, "m_WorldCamera", Go("WorldCamera").AddComponent<Camera>());
        Go("InventoryController").AddComponent<InventoryController>();

        var gui = Go("GUI", null, typeof(RectTransform), typeof(Canvas));
        Gui = gui.transform;
        var guiController = gui.AddComponent<GUIController>();
        Set(guiController, "m_Canvas", gui.GetComponent<Canvas>());
        Set(guiController, "m_Player", player);
        gui.AddComponent<WindowsUIConroller>();

        // The HUD's main buttons.
        var hud = Go("Hud", Gui).AddComponent<PlayerInputUIController>();
        // Other parts look these buttons up by name: SceneCrafting finds CraftingButton and
        // SceneShop finds ShopButton.
        Btn("InventoryButton", hud.transform, null, hud.OnOpenInventory);
        Btn("CraftingButton", hud.transform, null, hud.OnOpenCrafting);
        Btn("ShopButton", hud.transform, null, hud.OnOpenShop);
        Btn("BuildButton", hud.transform, null, hud.OnOpenBuildable);
        Btn("SettingsButton", hud.transform, null, hud.OnSettings);

        // Inventory: Pocket and Bag containers, the bag stub, close button, bottom action group.
        var inv = Panel<InventoryUIController>("Inventory", Gui, out var invCanvas);
        // The pocket and the bag each get a size of 8.
        Set(inv, "_pocketSize", 8);
        Set(inv, "_bagSize", 8);
        Container("Pocket", invCanvas);
        Container("Bag", invCanvas);
        Set(inv, "_bagStubView", Go("BagStub", invCanvas));
        Set(inv, "_closeBtn", Btn("InventoryClose", invCanvas));
        var bottom = Go("BottomGroup", invCanvas).AddComponent<InventoryBottomGroupUIController>();
        // Field names follow the button name: "Split" gives a button Split stored in _splitBtn.
        foreach (var b in new[] { "Use", "Split", "Drop", "Remove", "Build" })
            Set(bottom, "_" + b.ToLower() + "Btn", Btn(b, bottom.transform));
        Set(bottom.gameObject.AddComponent<DisableAtStart>(), "m_Objects", new[] { bottom.gameObject }); // its Awake wires the buttons
        Set(inv, "_bottomGroup", bottom);

        // Character: equipment and tool containers, the model holder (models from Resources).
        Resources.Register("MenuModels/PlayerModelMale", EngineLoop.Prefab("PlayerModelMale"));
        Resources.Register("MenuModels/PlayerModelFemale", EngineLoop.Prefab("PlayerModelFemale"));
        var character = Panel<CharacterUIController>("Character", Gui, out var chCanvas);
        // There is one container per equipment and tool slot, named with spaces, e.g. "Main Tool".
        foreach (var n in new[] { "Head Equipment", "Torso Equipment", "Legs Equipment", "Feet Equipment", "Main Tool", "Second Tool", "Bag Tool", "Pocket Tool" })
            Container(n, chCanvas);
        Set(character, "_character", Go("CharacterModel", chCanvas).AddComponent<CharacterModelUIHolder>());

        // Loot panel.
        var lootPanel = Panel<LootUIController>("LootPanel", Gui, out var lootCanvas);
        Set(lootPanel, "_itemContainer", Container("Loot", lootCanvas));
        Set(lootPanel, "_name", Label("LootName", lootCanvas));
        Set(lootPanel, "_takeAllBtn", Btn("TakeAll", lootCanvas, "TakeKey"));

        // Dialog service: the background button and one window of each kind.
        var dialogs = Panel<NotificationWindowUIController>("Dialogs", Gui, out var dlgCanvas);
        Set(dialogs, "_bgBackBtn", Btn("DialogBackground", dlgCanvas));
        Window<OkNotificationWindow>("OkWindow", dlgCanvas);
        Window<OkCancelNotificationWindow>("OkCancelWindow", dlgCanvas);
        var input = Window<TextInputNotificationWindow>("TextInputWindow", dlgCanvas);
        Set(input, "_inputField", Go("TextInputField", input.transform).AddComponent<TMP_InputField>());
        var icon = Window<IconNotificationWindow>("IconWindow", dlgCanvas);
        Set(icon, "_image", Go("IconImage", icon.transform).AddComponent<Image>());
        var image = Window<OkWithImageNotificationWindow>("ImageWindow", dlgCanvas);
        Set(image, "_countText", Label("ImageWindowCount", image.transform));
        Set(image, "_okTextProperty", Label("ImageWindowOkText", image.transform));
        Set(image, "_image", Go("ImageWindowImage", image.transform).AddComponent<Image>());

        // Tooltip.
        var tip = Panel<ItemInspectorUIController>("Tooltip", Gui, out var tipCanvas);
        // The tooltip's canvas gets a RectTransform added here, and the tooltip's waitTime is set
        // to 0.5.
        tipCanvas.gameObject.AddComponent<RectTransform>();
        Set(tip, "waitTime", 0.5f);
        Set(tip, "_title", Label("TooltipTitle", tipCanvas));
        Set(tip, "_description", Label("TooltipDesc", tipCanvas));

        Go("InventoryStorage").AddComponent<InventoryStorage>();
        Go("StartConfig").AddComponent<StartConfigController>();
        if (Debug.isDebugBuild) // a debugging aid: developer builds only
        {
            // In a development build the startup list holds a single entry: 4 Stone.
            var startup = Go("StartupItems").AddComponent<StartupItems>();
            var list = new ReorderableItemToAddList();
            var item = new StartupItems.ItemToAdd();
            Set(item, "m_Name", "Stone");
            Set(item, "m_Count", 4);
            list.List.Add(item);
            Set(startup, "m_InventoryItems", list);
        }

        // The loot box stands at (-3,0,-3) with a BoxCollider and a capacity of 6. It starts with
        // five stacks of SimpleItemDto name and count pairs: Log 30, Rope 2, Plank 64, Cloth 64,
        // Stone 64.
        var lootBox = Go("LootBox", null, typeof(BoxCollider)).AddComponent<LootObject>();
        lootBox.transform.position = new Vector3(-3, 0, -3);
        Set(lootBox, "m_Name", "Loot");
        Set(lootBox, "m_Capacity", 6);
        var loot = new System.Collections.Generic.List<Velnotia.Dto.SimpleItemDto>();
        foreach (var (name, count) in new[] { ("Log", 30), ("Rope", 2), ("Plank", 64), ("Cloth", 64), ("Stone", 64) })
            loot.Add(new Velnotia.Dto.SimpleItemDto { ItemName = name, ItemCount = count });
        Set(lootBox, "m_Items", loot);
    }

    private static T Window<T>(string name, Transform parent) where T : OkNotificationWindow
    {
        // Every dialog window has a RectTransform, an Animator and a CanvasGroup, plus a title, a
        // description and an OK button named after it: OkWindow gives OkWindowTitle, OkWindowDesc
        // and OkWindowOk.
        var go = Go(name, parent, typeof(RectTransform), typeof(Animator), typeof(CanvasGroup));
        var window = go.AddComponent<T>();
        go.GetComponent<CanvasGroup>().blocksRaycasts = false; // the animator's closed state
        Set(window, "_titleLabel", Label(name + "Title", go.transform));
        Set(window, "_descriptionLabel", Label(name + "Desc", go.transform));
        Set(window, "_okBtn", Btn(name + "Ok", go.transform, "OkKey"));
        // The cancel button is added only when the window is an OkCancelNotificationWindow, which
        // includes any subclass of it.
        if (window is OkCancelNotificationWindow) Set(window, "_cancelButton", Btn(name + "Cancel", go.transform, "CancelKey"));
        return window;
    }
}
