using System.Collections.Generic;
using System.Linq;
using TMPro;
using UltimateSurvival;
using UltimateSurvival.Building;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.SaveStateSystem;
using Velnotia.UI;
using Velnotia.UI.Building;
using static SceneKit;

/// <summary>
/// Building: the player's building placer, the building plan screen (tabs, piece lists, place and demolish
/// buttons, demolish target panel), the HUD's navigation and action buttons, the buildable database with its
/// piece prefabs, and the buildings' keeper.
/// </summary>
public static class SceneBuilding
{
    public static void Build()
    {
        var gc = EngineLoop.Find("GameController").GetComponent<GameController>();
        InputButton("Place", KeyCode.Mouse0);
        InputButton("Demolish", KeyCode.Mouse1);

        // The player's building, and free spots in reach to build at (the player looks toward one).
        EngineLoop.Find("Player").AddComponent<BuildingPlacer>();
        foreach (var (spot, x, z) in new[] { ("BuildSpotNE", 2.1f, 2.1f), ("BuildSpotNW", -2.1f, 2.1f), ("BuildSpotSE", 2.1f, -2.1f) })
            Go(spot).transform.position = new Vector3(x, 0, z);

        Set(gc, "m_BuildableDatabase", Database());
        Go("BuildingsStorage").AddComponent<BuildingsStorage>();

        // The HUD: its buttons are the navigation buttons, its touch buttons the in-game action buttons.
        EngineLoop.Find("Hud").AddComponent<NavigationButtonsUIController>();
        EngineLoop.Find("Hud").AddComponent<GameActionsUIController>();

        // The building plan screen.
        var plan = Panel<BuildingPlanUIController>("BuildingPlan", SceneInventory.Gui, out var canvas);
        Set(plan, "_closeBtn", Btn("BuildingPlanClose", canvas, null, plan.Close));
        Set(plan, "_buildingTab", Go("BuildingTab", canvas, typeof(Button), typeof(BuildingTabView)).GetComponent<BuildingTabView>());
        Set(plan, "_funitureTab", Go("FurnitureTab", canvas, typeof(Button), typeof(BuildingTabView)).GetComponent<BuildingTabView>());
        Set(plan, "_destroyTab", Go("DestroyTab", canvas, typeof(Button), typeof(BuildingTabView)).GetComponent<BuildingTabView>());
        Set(plan, "_Build", Touch("PlaceButton", canvas, "Place"));
        var demolish = Touch("DemolishButton", canvas, "Demolish");
        demolish.gameObject.SetActive(false);
        Set(plan, "_Demolish", demolish);

        Content<BuildingContentController, BuildingItemView>("BuildingContent", canvas);
        var furniture = Content<FurnitureContentController, FurnitureItemView>("FurnitureContent", canvas);
        var empty = Go("NoFurniture", furniture.transform);
        Label("NoFurnitureText", empty.transform, "Nothing to place");
        Set(furniture, "_emptyContent", empty);

        var destroy = Go("DestroyContent", canvas).AddComponent<DestroyBuildingContentController>();
        destroy.gameObject.SetActive(false);
        var target = Go("DemolishTarget", destroy.transform);
        target.SetActive(false);
        Set(destroy, "_content", target);
        Set(destroy, "_BuildingContentImg", Go("DemolishTargetIcon", target.transform).AddComponent<Image>());
        Set(destroy, "_BuildingContentLbl", Label("DemolishTargetName", target.transform));
        var noTarget = Go("NoDemolishTarget", destroy.transform);
        Label("NoDemolishTargetText", noTarget.transform, "Look at a building");
        Set(destroy, "_emptyContent", noTarget);
    }

    /// <summary>A list of pieces: its grid, and the prefab of one entry.</summary>
    private static T Content<T, TView>(string name, Transform canvas) where T : AbstractBuildableContentController where TView : BuildableItemView
    {
        var content = Go(name, canvas).AddComponent<T>();
        content.gameObject.SetActive(false);
        Set(content, "_content", Go(name + "Grid", content.transform));
        var view = EngineLoop.Prefab(typeof(TView).Name, typeof(Button), typeof(TView), typeof(ItemViewButton));
        Set(view.GetComponent<TView>(), "_name", Label("Name", view.transform));
        Set(view.GetComponent<TView>(), "_image", Go("Picture", view.transform).AddComponent<Image>());
        if (view.GetComponent<TView>() is BuildingItemView)
        {
            var required = view.AddComponent<RequiredBuildingItem>();
            Set(required, "_image", Go("MaterialIcon", view.transform).AddComponent<Image>());
            var frame = Go("MaterialFrame", view.transform).AddComponent<Image>();
            frame.sprite = new Sprite { name = "Frame" };
            Set(required, "_frame", frame);
            Set(required, "_count", Label("MaterialCount", view.transform));
            Set(view.GetComponent<TView>(), "_requiredItem", required);
        }
        Set(content, "_itemViewPrefab", view);
        return content;
    }

    /// <summary>A touch button that holds a named input button while pressed and reports its release.</summary>
    private static MobileButton Touch(string name, Transform parent, string input)
    {
        var button = Go(name, parent).AddComponent<MobileButton>();
        Label(name + "Text", button.transform, input);
        button.Name = input;
        button.IsAddKeyUp = true;
        return button;
    }

    /// <summary>
    /// The buildable database: building pieces (foundation, wall, a cooking pot, a shelter's construction site)
    /// and furniture placed from the item of the same name (storage box, furnace, campfire).
    /// </summary>
    private static BuildableDatabase Database()
    {
        var pieces = new List<BuildableDatabase.BuildableDto>
        {
            Piece("Foundation", false, ("Stone", 4)),
            Piece("Wall", false, ("Log", 4)),
            Piece("ClayPot", false, ("Stone", 2)),
            Piece("Shelter", false, ("Log", 2)),
            Piece("StorageBox", true, ("StorageBox", 1)),
            Piece("Furnace", true, ("Furnace", 1)),
            Piece("Campfire", true, ("Campfire", 1)),
        };
        var pot = pieces[2].BuildableObject.gameObject.AddComponent<OneItemInteractable>();
        Set(pot, "m_WorkstationName", "CookingPot");
        var site = pieces[3].BuildableObject.gameObject.AddComponent<ConstructableItem>();
        Set(site, "m_sprite", new Sprite { name = "Shelter" });
        Set(site, "m_requiredItems", new[] { Slot("Log", 5), Slot("Stone", 3) });
        var box = pieces[4].BuildableObject.gameObject.AddComponent<LootObject>();
        Set(box, "m_Name", "StorageBox");
        foreach (var fire in pieces.Skip(5))
        {
            var station = fire.BuildableObject.gameObject.AddComponent<BurnableItemInteractable>();
            Set(station, "m_WorkstationName", fire.Name);
            Set(station, "m_Fire", Go(fire.Name + "Flames", station.transform).AddComponent<ParticleSystem>());
            Set(station, "m_FireSource", station.gameObject.AddComponent<AudioSource>());
            Set(station, "m_FireLight", Go(fire.Name + "Light", station.transform).AddComponent<Firelight>());
            Set(station, "m_DamageArea", Go(fire.Name + "Damage", station.transform).AddComponent<DamageArea>());
        }

        var database = ScriptableObject.CreateInstance<BuildableDatabase>();
        Set(database, "m_buildableDtos", pieces.ToArray());
        return database;
    }

    /// <summary>A piece prefab (collider, entity, demolish overlap) and its database entry.</summary>
    private static BuildableDatabase.BuildableDto Piece(string name, bool furniture, (string name, int amount) required)
    {
        var prefab = EngineLoop.Prefab(name, typeof(BoxCollider), typeof(EntityEventHandler));
        var piece = prefab.AddComponent<BuildingPiece>();
        Set(piece, "m_Name", name);
        Set(piece, "m_RequiredItems", new[] { Set(Set(new RequiredItem(), "m_Name", required.name), "m_Amount", required.amount) });
        Set(prefab.AddComponent<BuildableOverlap>(), "m_EnableOutline", false);
        var dto = new BuildableDatabase.BuildableDto();
        Set(dto, "m_isCraftable", furniture);
        Set(dto, "m_name", name);
        Set(dto, "m_icon", new Sprite { name = name });
        return Set(dto, "m_buildableObject", piece);
    }

    private static ConstructableSlotInfo Slot(string name, int amount)
    {
        return Set(Set(new ConstructableSlotInfo(), "m_name", name), "m_amount", amount);
    }

    /// <summary>
    /// On the entry prefab: its button calls the entry (the listener the prefab sets on itself), and each copy is
    /// named after the piece it shows (e.g. WallItem), for the host's taps.
    /// </summary>
    private class ItemViewButton : MonoBehaviour
    {
        private void Awake()
        {
            GetComponent<Button>().onClick.AddPersistentListener(GetComponent<BuildableItemView>().OnItemClicked);
        }

        private void Update()
        {
            var view = GetComponent<BuildableItemView>();
            if (view.ItemDto != null) name = view.ItemDto.Name + "Item";
        }
    }
}
