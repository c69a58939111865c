/*
 * Builds the crafting screen and four workstations, each a world object with a screen of its own.
 * They sit on the GUI root and on named objects that SceneInventory.Build makes, so that method
 * must run first. Build calls Crafting for the crafting screen, sets up the player's interaction
 * view and the Interact key, and builds the recipes dialog with its row prefab. It then places
 * each station with Station and builds its screen with Progress or Panel. Progress gives the
 * station screens a shared layout: a progress image, a timer, a skip button from Skip and a close
 * button. Fields are filled by name through Set, so each string must match a serialized field on
 * its component.
 */
using TMPro;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using Velnotia.UI.Notification;
using static SceneKit;

/// <summary>
/// Crafting and the workstations: the crafting screen, one of each station in the world (a cooking
/// pot, a campfire, an anvil, a construction site) with their screens, and the recipes dialog.
/// </summary>
public static class SceneCrafting
{
    public static void Build()
    {
        // Gui is the static root that SceneInventory.Build assigns; it is null if that method has
        // not run.
        var gui = SceneInventory.Gui;
        Crafting(gui);

        // The player's interaction, looking through the world camera (the player's eyes); the HUD's interact
        // button holds the "Interact" key.
        var gc = EngineLoop.Find("GameController").GetComponent<GameController>();
        // WorldCamera is read from the GameController here, so its m_WorldCamera must already be
        // set, as SceneInventory.Build does.
        Set(EngineLoop.Find("Player").AddComponent<InteractionHandler>(), "m_View", gc.WorldCamera.transform);
        InputButton("Interact", KeyCode.E);
        var interact = Go("InteractButton", EngineLoop.Find("Hud").transform).AddComponent<MobileButton>();
        interact.Name = "Interact";
        interact.IsAddKeyUp = true;

        // The recipes list of the stations, a window of the dialog service.
        var recipes = Go("RecipesWindow", EngineLoop.Find("DialogsCanvas").transform, typeof(RectTransform), typeof(Animator), typeof(CanvasGroup)).AddComponent<ScrollableNotificationWindow>();
        recipes.GetComponent<CanvasGroup>().blocksRaycasts = false; // the animator's closed state
        Set(recipes, "_titleLabel", Label("RecipesTitle", recipes.transform));
        Set(recipes, "_descriptionLabel", Label("RecipesDesc", recipes.transform));
        Set(recipes, "_okBtn", Btn("RecipesOk", recipes.transform, "OkKey"));
        var content = Go("RecipesContent", recipes.transform);
        Set(recipes, "_content", content);
        // The row is built once, as the "Recipe" prefab, and handed to the window as _viewPrefab.
        // Each part is named after its field without the underscore: "_inputImage" makes
        // inputImage and "_outputName" makes outputName.
        var row = EngineLoop.Prefab("Recipe").AddComponent<RecipeItemUIController>();
        foreach (var f in new[] { "_inputImage", "_outputImage" })
            Set(row, f, Go(f.Substring(1), row.transform).AddComponent<Image>());
        foreach (var f in new[] { "_inputCount", "_outputCount", "_outputName" })
            Set(row, f, Label(f.Substring(1), row.transform));
        Set(recipes, "_viewPrefab", row.gameObject);

        // The cooking pot and its screen.
        var pot = Station<OneItemInteractable>("CookingPot", new Vector3(0, 0, 2));
        Set(pot, "m_WorkstationName", "CookingPot");
        var steam = Go("CookingPotSteam", pot.transform);
        // The steam starts inactive and is the only entry in the pot's _proccessingObjects list.
        steam.SetActive(false);
        Set(pot, "_proccessingObjects", new System.Collections.Generic.List<GameObject> { steam });
        var potUi = Progress<OneItemInteractableUIController>("CookingPotWindow", gui, out var potCanvas);
        Set(potUi, "_title", Label("CookingPotTitle", potCanvas));
        // Each container is renamed right after it is made, so the pot's containers end up named
        // Input and Result. The campfire's and anvil's are renamed the same way, while their
        // Container arguments stay distinct.
        Container("PotInput", potCanvas).name = "Input";
        Container("PotResult", potCanvas).name = "Result";
        // The recipes button calls the pot screen's OpenRecipesBtnAction; the campfire's calls
        // OnBtnAction instead.
        Btn("CookingPotRecipes", potCanvas, null, potUi.OpenRecipesBtnAction);

        // The campfire and its screen.
        var fire = Station<BurnableItemInteractable>("Campfire", new Vector3(2, 0, 0));
        Set(fire, "m_WorkstationName", "Campfire");
        // The campfire's flames, light and damage area are child objects, while its AudioSource
        // sits on the campfire object itself.
        Set(fire, "m_Fire", Go("CampfireFlames", fire.transform).AddComponent<ParticleSystem>());
        Set(fire, "m_FireSource", fire.gameObject.AddComponent<AudioSource>());
        Set(fire, "m_FireLight", Go("CampfireLight", fire.transform).AddComponent<Firelight>());
        Set(fire, "m_DamageArea", Go("CampfireDamage", fire.transform).AddComponent<DamageArea>());
        var fireUi = Progress<BurnableItemInteractableUIController>("CampfireWindow", gui, out var fireCanvas);
        Set(fireUi, "_title", Label("CampfireTitle", fireCanvas));
        Container("CampfireInput", fireCanvas).name = "Input";
        Container("CampfireFuel", fireCanvas).name = "Fuel";
        // Unlike Input and Fuel, the output container keeps the name it was given and is handed to
        // the controller as m_LootContainer.
        Set(fireUi, "m_LootContainer", Container("CampfireOutput", fireCanvas));
        Btn("CampfireRecipes", fireCanvas, null, fireUi.OnBtnAction);

        // The anvil and its screen.
        Station<Anvil>("Anvil", new Vector3(-2, 0, 2));
        var anvilUi = Progress<AnvilUIController>("AnvilWindow", gui, out var anvilCanvas);
        Container("AnvilInput", anvilCanvas).name = "Input";
        Container("AnvilResult", anvilCanvas).name = "Result";
        Set(anvilUi, "m_RequiredItemsText", Label("AnvilRequired", anvilCanvas));
        Set(anvilUi, "m_RepairButton", Btn("RepairButton", anvilCanvas, "RepairKey"));

        // The construction site and its screen.
        var site = Station<ConstructableItem>("ConstructionSite", new Vector3(0, 0, -2));
        Set(site, "m_sprite", new Sprite { name = "ConstructionSite" });
        // The site asks for 5 Log and 3 Stone, each given as a ConstructableSlotInfo built by
        // Required.
        Set(site, "m_requiredItems", new[] { Required("Log", 5), Required("Stone", 3) });
        // This uses Panel rather than Progress, so the construction screen gets no progress bar,
        // timer, skip or close button from this code.
        var siteUi = Panel<ConstructableUIController>("ConstructionWindow", gui, out var siteCanvas);
        var siteSlots = Go("Construction", siteCanvas).AddComponent<ItemContainer>();
        Set(siteSlots, "m_Name", "Construction");
        // A single slot is built under the container named Construction. It holds the icon, the
        // count, the required material image, the hint overlay and the preview.
        var slot = Go("Slot", siteSlots.transform, typeof(RectTransform)).AddComponent<SlotForConstructable>();
        Set(slot, "m_Icon", Go("Icon", slot.transform).AddComponent<Image>());
        Set(slot, "m_StackDisplayer", Label("Count", slot.transform));
        Set(slot, "_requiredObjectImage", Go("Material", slot.transform).AddComponent<Image>());
        Set(slot, "_hintOverlay", Go("Hint", slot.transform).AddComponent<Image>());
        Set(slot, "_preview", Go("Preview", slot.transform).AddComponent<Image>());
        Set(siteUi, "_itemContainer", siteSlots);
        Set(siteUi, "_constructableImage", Go("SiteImage", siteCanvas).AddComponent<Image>());
    }

    /// <summary>The crafting screen: categories, the blueprint slot, the details panel, skip and close buttons.</summary>
    private static void Crafting(Transform gui)
    {
        var crafting = Panel<CraftingUIController>("Crafting", gui, out var canvas);
        // The HUD's crafting button shows how many recipes can be learned now.
        var craftingButton = EngineLoop.Find("CraftingButton");
        var badge = Go("CraftingBadge", craftingButton.transform).AddComponent<BadgeController>();
        Set(badge, "_number", Label("Count", badge.transform));
        Set(craftingButton.AddComponent<CraftingButtonController>(), "_badge", badge);
        // Each tuple is a display name plus space-separated item categories: ("Clothes", "Head
        // Torso Legs Feet") makes CategoryClothes, which covers four categories.
        foreach (var (name, categories) in new[] { ("Tools", "Tool Weapon"), ("Resources", "Resource"), ("Buildings", "Placeable Backpack"), ("Clothes", "Head Torso Legs Feet") })
        {
            var category = Go("Category" + name, canvas).AddComponent<CraftingCategory>();
            var list = new ReorderableStringList();
            list.List.AddRange(categories.Split(' '));
            Set(category, "m_CorrespondingCategories", list);
            Set(category, "m_DisplayName", name);
        }
        // Only one blueprint slot is built, under Blueprints, and it goes to the controller as
        // _blueprintTemplate. Its selection, learn and locked pictures start hidden.
        var blueprint = Go("Blueprint", Go("Blueprints", canvas).transform, typeof(RectTransform)).AddComponent<BlueprintSlot>();
        Set(blueprint, "_image", Go("Icon", blueprint.transform).AddComponent<Image>());
        Set(blueprint, "_nameText", Label("Name", blueprint.transform));
        Set(blueprint, "_higlight", Picture("Selected", blueprint.transform, false));
        Set(blueprint, "_learnSign", Picture("LearnSign", blueprint.transform, false));
        Set(blueprint, "_lockedBg", Picture("Locked", blueprint.transform, false));
        Set(crafting, "_blueprintTemplate", blueprint);

        var details = Go("Details", canvas).AddComponent<CraftingDetailsUIController>();
        Set(details, "_image", Go("Icon", details.transform).AddComponent<Image>());
        Set(details, "_name", Label("Name", details.transform));
        Set(details, "_description", Label("Description", details.transform));
        // The craft and learn buttons call the crafting controller's actions, not the details
        // panel's.
        var craft = Btn("CraftButton", details.transform, "CraftKey", crafting.CraftBtnAction);
        Set(details, "_craftBtn", craft);
        // The craft highlight is a hidden child of the craft button itself.
        Set(details, "_craftingBtnHighlight", Picture("CanCraft", craft.transform, false).gameObject);
        var learn = Btn("LearnButton", details.transform, "LearnKey", crafting.LearnBtnAction);
        Set(details, "_learnBtn", learn);
        Set(details, "_pointsPrice", Label("LearnPrice", learn.transform));
        var note = Label("Notification", details.transform);
        // The notification label gets an Animator of its own.
        note.gameObject.AddComponent<Animator>();
        Set(details, "_notificator", note);
        var bar = Go("CraftProgress", details.transform).AddComponent<ProgressBar>();
        Set(bar, "_bg", Go("Background", bar.transform).AddComponent<Image>());
        Set(bar, "_progress", Go("Fill", bar.transform).AddComponent<Image>());
        Set(details, "_progressBar", bar);
        Set(details, "_levelReq", Label("LevelRequired", details.transform));
        Set(details, "_locked", Picture("Locked", details.transform, false));
        // Six ingredient slots, Ingredient0 to Ingredient5, are made under the details panel; no
        // field is set to them here.
        for (int i = 0; i < 6; i++)
        {
            var required = Go("Ingredient" + i, details.transform, typeof(RectTransform)).AddComponent<RequiredItemSlot>();
            Set(required, "_image", Go("Icon", required.transform).AddComponent<Image>());
            Set(required, "_text", Label("Count", required.transform));
        }
        Set(crafting, "_details", details);
        // The crafting skip button starts inactive.
        var skip = Skip("CraftSkip", canvas);
        skip.gameObject.SetActive(false);
        Set(crafting, "_skipButton", skip);
        // The lambda reads WindowsUIConroller.I when the button is clicked, not at build time.
        Btn("CraftingClose", canvas, null, () => WindowsUIConroller.I.CloseCrafting());
    }

    /// <summary>A world object the player looks at and interacts with (a collider around it).</summary>
    private static T Station<T>(string name, Vector3 position) where T : Component
    {
        // The object has no parent and gets its BoxCollider as it is made, before the T component
        // is added.
        var go = Go(name, null, typeof(BoxCollider));
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>A station screen: progress bar, timer, skip button (its price) and close button.</summary>
    private static T Progress<T>(string name, Transform gui, out Transform canvas) where T : AbstractUIController
    {
        // Panel returns the controller and hands back its canvas through the out parameter. Every
        // later part goes under that canvas and is named from the window: CookingPotWindow gives
        // CookingPotWindowProgress, CookingPotWindowTimer, CookingPotWindowSkip and
        // CookingPotWindowClose.
        var window = Panel<T>(name, gui, out canvas);
        Set(window, "m_ProgressBar", Go(name + "Progress", canvas).AddComponent<Image>());
        Set(window, "m_timer", Label(name + "Timer", canvas));
        Set(window, "m_SkipButton", Skip(name + "Skip", canvas));
        // Every station screen closes through InventoryUIController.I.CloseBtnAction, which the
        // lambda reads at click time.
        Btn(name + "Close", canvas, null, () => InventoryUIController.I.CloseBtnAction());
        return window;
    }

    private static SkipButtonController Skip(string name, Transform parent)
    {
        // The skip controller sits on the button's own object, and its price label is named after
        // it plus "Price", e.g. CraftSkipPrice.
        var skip = Btn(name, parent).gameObject.AddComponent<SkipButtonController>();
        Set(skip, "_amount", Label(name + "Price", skip.transform));
        return skip;
    }

    /// <summary>A picture with art of its own name, shown or hidden.</summary>
    private static Image Picture(string name, Transform parent, bool active)
    {
        var image = Go(name, parent).AddComponent<Image>();
        // The sprite is an empty sprite that carries the picture's name.
        image.sprite = new Sprite { name = name };
        image.gameObject.SetActive(active);
        return image;
    }

    private static ConstructableSlotInfo Required(string name, int amount)
    {
        // Set returns its target, so both fields are set in turn on the same object:
        // Required("Log", 5) returns a ConstructableSlotInfo with m_name Log and m_amount 5.
        return Set(Set(new ConstructableSlotInfo(), "m_name", name), "m_amount", amount);
    }
}
