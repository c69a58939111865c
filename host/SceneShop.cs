using System;
using System.Linq;
using System.Reflection;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Core.IAP;
using Velnotia.Shop;
using Velnotia.UI;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;
using Velnotia.UI.Shop.Pack;

/// <summary>
/// The shop (tabs, offers, the free video, the inbox), the pack opener, the coins label, the shop and settings
/// buttons, the settings and rate-us windows: built and wired as the game's scene holds them.
/// Offer cards are named Offer&lt;sku&gt; (OfferVideo for the free video), tabs Tab&lt;category&gt;, inbox entries
/// Inbox&lt;id&gt; with their button Inbox&lt;id&gt;Take.
/// </summary>
public static class SceneShop
{
    public static void Build()
    {
        new GameObject("SceneShopDeps").AddComponent<SceneShopDeps>();
        new GameObject("ShopController").AddComponent<ShopController>();
        BuildShop();
        BuildPackOpener();
        BuildSettings();
        BuildRateUs();
        var coins = Btn("CoinsLabel", null, null);
        Set(coins.gameObject.AddComponent<MoneyLableController>(), "_coins", Label("Coins", coins.transform), "_button", coins);
        var shopButton = Btn("ShopButton", null, () => PlayerInputUIController.I.OnOpenShop());
        Set(shopButton.gameObject.AddComponent<ShopButtonController>(), "_badge", Badge("ShopButtonBadge", shopButton.transform));
        Btn("SettingsButton", null, () => PlayerInputUIController.I.OnSettings());
    }

    private static void BuildShop()
    {
        var shop = Window<ShopUIController>("Shop", out var canvas);
        Label("ShopTitle", canvas, "ShopTitleKey");
        var processing = Label("ShopProcessing", canvas, "PurchaseProcessKey").gameObject;
        processing.SetActive(false);
        Set(shop, "_coins", Label("ShopCoins", canvas), "_topCoinsButton", Btn("ShopTopCoins", canvas, null), "_purchaseProcess", processing);
        Btn("ShopClose", canvas, shop.Close, "CancelKey");
        var tabs = Go("ShopTabs", canvas).AddComponent<ShopNavigationUIController>();
        Set(tabs, "_higlighter", Go("ShopHighlighter", tabs.transform));
        var pages = Go("ShopPages", canvas, typeof(ScrollRect)).AddComponent<ShopMainUIContainerController>();
        GameObject inboxPage = null;
        foreach (ShopCategory category in Enum.GetValues(typeof(ShopCategory)))
        {
            var tab = Btn("Tab" + category, tabs.transform, null, "Shop" + category + "Key").gameObject;
            Set(tab.AddComponent<NavigationCategoryItem>(), "_category", category, "_badgeController", Badge("Tab" + category + "Badge", tab.transform));
            var page = Go("Page" + category, pages.transform, typeof(CanvasGroup));
            if (category == ShopCategory.Inbox) inboxPage = page;
            Set(page.AddComponent<CategoryContent>(), "_category", category);
            if (category == ShopCategory.Best)
            {
                tab.AddComponent<BestItemCategoryItemViewDecorator>();
                var video = Offer<TimedVideoOffer>("OfferVideo", page.transform, IAPSKU.Money1);
                var timer = Go("OfferVideoTimerGroup", video.transform);
                Set(video, "_id", "FreeCoins", "_timerView", Label("OfferVideoTimer", timer.transform), "_timerGO", timer,
                    "_priceGO", video.GetComponentsInChildren<TextMeshProUGUI>().First(x => x.name == "OfferVideoPrice").gameObject);
            }
            foreach (var item in AppModel.GameState.StoreDto.Items.Where(x => x.GameSku.TrimEnd("0123456789".ToCharArray()) == category.ToString()))
            {
                var sku = (IAPSKU)Enum.Parse(typeof(IAPSKU), item.GameSku);
                var rewards = item.Reward.ResourceItems;
                if (item.Reward.IsResources && AppModel.GameState.PackConfig.IsPack(rewards[0].ItemName))
                    Grid(Offer<PackItemShopOffer>("Offer" + sku, page.transform, sku));
                else if (rewards.Count > 1)
                    Grid(Offer<ManyItemsShopOffer>("Offer" + sku, page.transform, sku));
                else
                {
                    var offer = Offer<OneItemShopOffer>("Offer" + sku, page.transform, sku);
                    Set(offer, "_counter", Label("Offer" + sku + "Count", offer.transform));
                }
            }
        }
        var inbox = inboxPage.AddComponent<InboxItemUIController>();
        var prefab = EngineLoop.Prefab("InboxItem", typeof(RectTransform));
        var take = Btn("InboxItemTake", prefab.transform, null, "TakeKey");
        var full = Label("InboxItemFull", prefab.transform, "InventoryFullKey").gameObject;
        full.AddComponent<Animator>();
        Set(prefab.AddComponent<InboxItemView>(), "_icon", Go("InboxItemIcon", prefab.transform).AddComponent<Image>(),
            "_count", Label("InboxItemCount", prefab.transform), "_description", Label("InboxItemDesc", prefab.transform),
            "_inventoryFull", full, "_button", take, "_buttonLocalize", take.GetComponentInChildren<Localize>());
        prefab.AddComponent<InboxName>();
        Set(inbox, "_inboxItemPrefab", prefab, "_inboxEmptyLabel", Label("InboxEmpty", inboxPage.transform, "InboxEmptyKey"));
    }

    private static void BuildPackOpener()
    {
        var opener = Window<PackOpenerUIController>("PackOpener", out var canvas);
        var common = Go("PackCommon", canvas);
        for (var i = 0; i < 4; i++) Slot("PackCommon" + i, common.transform);
        var rewards = Go("PackRewards", canvas).AddComponent<RewardItemsController>();
        for (var i = 0; i < 4; i++) Slot("PackReward" + i, rewards.transform).gameObject.SetActive(false);
        Set(opener, "_title", Label("PackTitle", canvas), "_description", Label("PackDesc", canvas), "_counter", Label("PackCount", canvas),
            "_image", Go("PackImage", canvas).AddComponent<Image>(), "_openButton", Btn("PackOpen", canvas, null, "OpenKey"),
            "_buyButton", Btn("PackBuy", canvas, null, "BuyMoreKey"), "_commonParent", common, "_rareSlot", Slot("PackRare", canvas),
            "_veryRareSlot", Slot("PackVeryRare", canvas), "_extremelyRareSlot", Slot("PackExtremelyRare", canvas), "_rewardController", rewards);
        Btn("PackClose", canvas, opener.Close, "CancelKey");
    }

    private static void BuildSettings()
    {
        var settings = Window<SettingsUIController>("Settings", out var canvas);
        Label("SettingsTitle", canvas, "SettingsTitleKey");
        Label("SettingsLanguageLabel", canvas, "LanguageKey");
        var language = Go("SettingsLanguage", canvas).AddComponent<TMP_Dropdown>();
        language.AddOptions(new[] { "English", "Русский", "Українська", "Español", "Deutsch", "Português", "Italiano", "Français" }.ToList());
        language.onValueChanged.AddListener(_ => settings.OnDropdownValueChanged());
        Label("SettingsSensitivityLabel", canvas, "SensitivityKey");
        var sensitivity = Go("SettingsSensitivity", canvas).AddComponent<Slider>();
        sensitivity.minValue = 0.1f;
        sensitivity.maxValue = 2f;
        Set(settings, "_language", language, "m_Sensitivity", sensitivity, "_moreApps", Btn("SettingsMoreApps", canvas, null, "MoreAppsKey").gameObject);
        Btn("SettingsConsent", canvas, settings.OnConcentAction, "ConsentKey");
        Btn("SettingsPrivacy", canvas, settings.OnPrivacyAction, "PrivacyKey");
        Btn("SettingsFacebook", canvas, settings.OnFacebookAction, "FacebookKey");
        Btn("SettingsVk", canvas, settings.OnVkAction, "VkKey");
        Btn("SettingsEmail", canvas, settings.OnEmailAction, "EmailKey");
        Btn("SettingsRateUs", canvas, settings.OnRateUsAction, "RateUsKey");
        Btn("SettingsClose", canvas, settings.Close, "OkKey");
    }

    private static void BuildRateUs()
    {
        var rateUs = Window<RateUsUIController>("RateUs", out var canvas);
        Label("RateUsTitle", canvas, "RateUsTitleKey");
        Label("RateUsDesc", canvas, "RateUsDescKey");
        Set(rateUs, "m_RateBtn", Btn("RateUsRate", canvas, null, "RateKey"), "m_CancelBtn", Btn("RateUsCancel", canvas, null, "LaterKey"));
    }

    /// <summary>An offer card: its button, localized title and description, icon and price.</summary>
    private static T Offer<T>(string name, Transform parent, IAPSKU sku) where T : BasicShopOffer
    {
        var card = Go(name, parent, typeof(Button));
        var offer = card.AddComponent<T>();
        Set(offer, "sku", sku, "_titleLocalize", Label(name + "Title", card.transform, "").GetComponent<Localize>(),
            "_descriptionLocalize", Label(name + "Desc", card.transform, "").GetComponent<Localize>(),
            "_icon", Go(name + "Icon", card.transform).AddComponent<Image>(), "_priceText", Label(name + "Price", card.transform));
        return offer;
    }

    /// <summary>A card's item grid: four cells and a "+N" cell in place of the last one.</summary>
    private static void Grid(ManyItemsShopOffer offer)
    {
        var grid = Go(offer.name + "Grid", offer.transform).AddComponent<GridController>();
        GridElementController last = null;
        for (var i = 0; i < 4; i++) last = Cell(offer.name + "Grid" + i, grid.transform);
        var more = Cell(offer.name + "GridMore", offer.transform);
        more.gameObject.SetActive(false);
        Set(grid, "_numberedElement", more, "_lastElement", last);
        Set(offer, "_gridController", grid);
    }

    private static GridElementController Cell(string name, Transform parent)
    {
        var cell = Go(name, parent).AddComponent<GridElementController>();
        Set(cell, "_image", cell.gameObject.AddComponent<Image>(), "_counter", Label(name + "Count", cell.transform));
        return cell;
    }

    private static PackSlot Slot(string name, Transform parent)
    {
        var slot = Go(name, parent, typeof(Animator)).AddComponent<PackSlot>();
        Set(slot, "_image", Go(name + "Icon", slot.transform).AddComponent<Image>(), "_text", Label(name + "Count", slot.transform));
        return slot;
    }

    private static BadgeController Badge(string name, Transform parent)
    {
        var badge = Go(name, parent).AddComponent<BadgeController>();
        Set(badge, "_number", Label(name + "Count", badge.transform));
        return badge;
    }

    /// <summary>A window: the controller on the root, its content under a Canvas that is off until it opens.</summary>
    private static T Window<T>(string name, out Transform canvas) where T : Component
    {
        var window = new GameObject(name).AddComponent<T>();
        var c = Go(name + "Canvas", window.transform, typeof(Canvas), typeof(GraphicRaycaster)).GetComponent<Canvas>();
        c.enabled = false;
        canvas = c.transform;
        return window;
    }

    private static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A text; with a term, localized by I2 (an empty term: the code sets it).</summary>
    private static TextMeshProUGUI Label(string name, Transform parent, string term = null)
    {
        var label = Go(name, parent).AddComponent<TextMeshProUGUI>();
        if (term != null) label.gameObject.AddComponent<Localize>().SetTerm(term);
        return label;
    }

    private static Button Btn(string name, Transform parent, UnityAction onClick, string term = null)
    {
        var button = Go(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        if (term != null) Label(name + "Text", button.transform, term);
        return button;
    }

    /// <summary>Sets serialized fields by name, as the scene file does: name, value, name, value...</summary>
    private static void Set(object target, params object[] fields)
    {
        for (var i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            for (var t = target.GetType(); field == null && t != null; t = t.BaseType)
                field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            field.SetValue(target, fields[i + 1]);
        }
    }

    /// <summary>Host only: names an inbox entry and its parts after its id (Inbox3, Inbox3Take...), so each can be tapped.</summary>
    private class InboxName : MonoBehaviour
    {
        private void Update()
        {
            var id = "Inbox" + GetComponent<InboxItemView>().Id;
            if (name == id) return;
            name = id;
            foreach (var t in GetComponentsInChildren<Transform>(true)) t.name = t.name.Replace("InboxItem", id);
        }
    }
}
