/*
 * Builds the shop, the pack opener, and the settings and rate-us windows under SceneInventory.Gui,
 * so SceneInventory.Build must run first, and the store data in AppModel.GameState must already be
 * loaded. BuildShop makes one tab and one page per ShopCategory value and fills each page with
 * offer cards from that store data, picking the card kind from each item's reward. The Inbox page
 * gets an entry prefab whose InboxName component renames each entry after its id at run time.
 * Helpers build cards, grids, pack slots, badges and localized labels. The local Set takes name
 * and value pairs, so one call fills several serialized fields.
 */
using System;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Core;
using Velnotia.Core.IAP;
using Velnotia.Shop;
using Velnotia.UI;
using Velnotia.UI.Shop;
using Velnotia.UI.Shop.Offers;
using Velnotia.UI.Shop.Pack;
using static SceneKit;

/// <summary>
/// The shop (tabs, offers, the free video, the inbox), the pack opener, the coins label, the shop button's badge,
/// the settings and rate-us windows, under the GUI root. Offer cards are named Offer&lt;sku&gt; (OfferVideo: the free
/// video), tabs Tab&lt;category&gt;, inbox entries Inbox&lt;id&gt; with their button Inbox&lt;id&gt;Take.
/// </summary>
public static class SceneShop
{
    public static void Build()
    {
        Go("ShopController").AddComponent<ShopController>();
        BuildShop();
        BuildPackOpener();
        BuildSettings();
        BuildRateUs();
        // The coins label is a Button, and its MoneyLableController holds both the Coins text and
        // that button.
        var coins = Go("CoinsLabel", SceneInventory.Gui).AddComponent<Button>();
        Set(coins.gameObject.AddComponent<MoneyLableController>(), "_coins", Label("Coins", coins.transform), "_button", coins);
        // ShopButton is the HUD button SceneInventory.Build makes; its controller gets a badge
        // built under it.
        var shopButton = EngineLoop.Find("ShopButton");
        Set(shopButton.AddComponent<ShopButtonController>(), "_badge", Badge("ShopButtonBadge", shopButton.transform));
    }

    private static void BuildShop()
    {
        var shop = Panel<ShopUIController>("Shop", SceneInventory.Gui, out var canvas);
        Text("ShopTitle", canvas, "ShopTitleKey");
        // The processing label starts inactive and is handed to the shop as _purchaseProcess.
        var processing = Text("ShopProcessing", canvas, "PurchaseProcessKey").gameObject;
        processing.SetActive(false);
        Set(shop, "_coins", Label("ShopCoins", canvas), "_topCoinsButton", Go("ShopTopCoins", canvas).AddComponent<Button>(), "_purchaseProcess", processing);
        Btn("ShopClose", canvas, "CancelKey", shop.Close);
        var tabs = Go("ShopTabs", canvas).AddComponent<ShopNavigationUIController>();
        Set(tabs, "_higlighter", Go("ShopHighlighter", tabs.transform));
        var pages = Go("ShopPages", canvas, typeof(ScrollRect)).AddComponent<ShopMainUIContainerController>();
        GameObject inboxPage = null;
        // Every ShopCategory value yields a tab, Tab<category>, localized with the term
        // Shop<category>Key and given its own badge. It also yields a page, Page<category>, whose
        // CategoryContent holds the same value, so adding an enum value adds a tab and a page.
        foreach (ShopCategory category in Enum.GetValues(typeof(ShopCategory)))
        {
            var tab = Btn("Tab" + category, tabs.transform, "Shop" + category + "Key").gameObject;
            Set(tab.AddComponent<NavigationCategoryItem>(), "_category", category, "_badgeController", Badge("Tab" + category + "Badge", tab.transform));
            var page = Go("Page" + category, pages.transform, typeof(RectTransform), typeof(CanvasGroup));
            Set(page.AddComponent<CategoryContent>(), "_category", category);
            // inboxPage is assigned only when the loop meets ShopCategory.Inbox, and the inbox
            // controller at the end of this method needs it.
            if (category == ShopCategory.Inbox) inboxPage = page;
            if (category == ShopCategory.Best)
            {
                tab.AddComponent<BestItemCategoryItemViewDecorator>();
                // The free-video card takes IAPSKU.Money1 as its sku. Its _priceGO is found among
                // the card's labels by the name OfferVideoPrice, which is the price label Offer
                // creates, so First always finds it.
                var video = Offer<TimedVideoOffer>("OfferVideo", page.transform, IAPSKU.Money1);
                var timer = Go("OfferVideoTimerGroup", video.transform);
                Set(video, "_id", "FreeCoins", "_timerView", Label("OfferVideoTimer", timer.transform), "_timerGO", timer,
                    "_priceGO", video.GetComponentsInChildren<TextMeshProUGUI>().First(x => x.name == "OfferVideoPrice").gameObject);
            }
            // An item belongs to a page when its GameSku, with trailing digits removed, equals the
            // category name: a sku "Best2" trims to "Best". A sku without trailing digits must
            // equal the name exactly.
            foreach (var item in AppModel.GameState.StoreDto.Items.Where(x => x.GameSku.TrimEnd("0123456789".ToCharArray()) == category.ToString()))
            {
                // Enum.Parse throws if GameSku is not an IAPSKU name, so every listed store item
                // must have one.
                var sku = (IAPSKU)Enum.Parse(typeof(IAPSKU), item.GameSku);
                var rewards = item.Reward.ResourceItems;
                // A resources reward whose first item is a pack becomes a pack card with a grid.
                // Any other reward with more than one item becomes a many-items card with a grid,
                // and a single item gets a one-item card with a count label. PackItemShopOffer is
                // passed to Grid, so it is a ManyItemsShopOffer.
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
        // The inbox page lists the entries, each made from the entry prefab.
        var prefab = EngineLoop.Prefab("InboxItem", typeof(RectTransform));
        var take = Btn("InboxItemTake", prefab.transform, "TakeKey");
        var full = Text("InboxItemFull", prefab.transform, "InventoryFullKey").gameObject;
        full.AddComponent<Animator>();
        full.AddComponent<CanvasGroup>().alpha = 0f; // the animator's hidden state
        Set(prefab.AddComponent<InboxItemView>(), "_icon", Go("InboxItemIcon", prefab.transform).AddComponent<Image>(),
            "_count", Label("InboxItemCount", prefab.transform), "_description", Label("InboxItemDesc", prefab.transform),
            "_inventoryFull", full, "_button", take, "_buttonLocalize", take.GetComponentInChildren<Localize>());
        prefab.AddComponent<InboxName>();
        Set(inboxPage.AddComponent<InboxItemUIController>(), "_inboxItemPrefab", prefab, "_inboxEmptyLabel", Text("InboxEmpty", inboxPage.transform, "InboxEmptyKey"));
    }

    private static void BuildPackOpener()
    {
        var opener = Panel<PackOpenerUIController>("PackOpener", SceneInventory.Gui, out var canvas);
        var common = Go("PackCommon", canvas);
        // Four common slots, PackCommon0 to PackCommon3, go under PackCommon, which the opener
        // gets as _commonParent. Four reward slots are built hidden under the reward controller.
        for (var i = 0; i < 4; i++) Slot("PackCommon" + i, common.transform);
        var rewards = Go("PackRewards", canvas).AddComponent<RewardItemsController>();
        for (var i = 0; i < 4; i++) Slot("PackReward" + i, rewards.transform).gameObject.SetActive(false);
        Set(opener, "_title", Label("PackTitle", canvas), "_description", Label("PackDesc", canvas), "_counter", Label("PackCount", canvas),
            "_image", Go("PackImage", canvas).AddComponent<Image>(), "_openButton", Btn("PackOpen", canvas, "OpenKey"),
            "_buyButton", Btn("PackBuy", canvas, "BuyMoreKey"), "_commonParent", common, "_rareSlot", Slot("PackRare", canvas),
            "_veryRareSlot", Slot("PackVeryRare", canvas), "_extremelyRareSlot", Slot("PackExtremelyRare", canvas), "_rewardController", rewards);
        Btn("PackClose", canvas, "CancelKey", opener.Close);
    }

    private static void BuildSettings()
    {
        var settings = Panel<SettingsUIController>("Settings", SceneInventory.Gui, out var canvas);
        Text("SettingsTitle", canvas, "SettingsTitleKey");
        Text("SettingsLanguageLabel", canvas, "LanguageKey");
        var language = Go("SettingsLanguage", canvas).AddComponent<TMP_Dropdown>();
        // The dropdown's option indexes follow this order of the eight languages.
        language.AddOptions(new[] { "English", "Русский", "Українська", "Español", "Deutsch", "Português", "Italiano", "Français" }.ToList());
        // The listener ignores the index it is passed and calls OnDropdownValueChanged with no
        // argument.
        language.onValueChanged.AddPersistentListener(_ => settings.OnDropdownValueChanged());
        Text("SettingsSensitivityLabel", canvas, "SensitivityKey");
        var sensitivity = Go("SettingsSensitivity", canvas).AddComponent<Slider>();
        // The sensitivity slider ranges from 0.1 to 2.
        sensitivity.minValue = 0.1f;
        sensitivity.maxValue = 2f;
        Set(settings, "_language", language, "m_Sensitivity", sensitivity, "_moreApps", Btn("SettingsMoreApps", canvas, "MoreAppsKey").gameObject);
        Btn("SettingsConsent", canvas, "ConsentKey", settings.OnConcentAction);
        Btn("SettingsPrivacy", canvas, "PrivacyKey", settings.OnPrivacyAction);
        Btn("SettingsFacebook", canvas, "FacebookKey", settings.OnFacebookAction);
        Btn("SettingsVk", canvas, "VkKey", settings.OnVkAction);
        Btn("SettingsEmail", canvas, "EmailKey", settings.OnEmailAction);
        Btn("SettingsRateUs", canvas, "RateUsKey", settings.OnRateUsAction);
        Btn("SettingsClose", canvas, "OkKey", settings.Close);
    }

    private static void BuildRateUs()
    {
        var rateUs = Panel<RateUsUIController>("RateUs", SceneInventory.Gui, out var canvas);
        Text("RateUsTitle", canvas, "RateUsTitleKey");
        Text("RateUsDesc", canvas, "RateUsDescKey");
        Set(rateUs, "m_RateBtn", Btn("RateUsRate", canvas, "RateKey"), "m_CancelBtn", Btn("RateUsCancel", canvas, "LaterKey"));
    }

    /// <summary>An offer card: its button, localized title and description, icon and price.</summary>
    private static T Offer<T>(string name, Transform parent, IAPSKU sku) where T : BasicShopOffer
    {
        // Each card is a Button whose title and description labels get an empty term, and only
        // their Localize components are handed on. "OfferMoney1" makes OfferMoney1Title,
        // OfferMoney1Desc, OfferMoney1Icon and OfferMoney1Price.
        var card = Go(name, parent, typeof(RectTransform), typeof(Button));
        var offer = card.AddComponent<T>();
        Set(offer, "sku", sku, "_titleLocalize", Text(name + "Title", card.transform, "").GetComponent<Localize>(),
            "_descriptionLocalize", Text(name + "Desc", card.transform, "").GetComponent<Localize>(),
            "_icon", Go(name + "Icon", card.transform).AddComponent<Image>(), "_priceText", Label(name + "Price", card.transform));
        return offer;
    }

    /// <summary>A card's item grid: four cells, and a "+N" cell that takes the last one's place.</summary>
    private static void Grid(ManyItemsShopOffer offer)
    {
        // The four cells go under the grid, and last ends up as the fourth one, Grid3. The "+N"
        // cell is a hidden sibling of the grid, placed under the card itself.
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
        // The image sits on the cell's own object, with a count label child named after the cell
        // plus "Count".
        var cell = Go(name, parent).AddComponent<GridElementController>();
        return Set(cell, "_image", cell.gameObject.AddComponent<Image>(), "_counter", Label(name + "Count", cell.transform));
    }

    private static PackSlot Slot(string name, Transform parent)
    {
        // Each pack slot has an Animator, and an icon and count label named after it: PackRare
        // gives PackRareIcon and PackRareCount.
        var slot = Go(name, parent, typeof(RectTransform), typeof(Animator)).AddComponent<PackSlot>();
        return Set(slot, "_image", Go(name + "Icon", slot.transform).AddComponent<Image>(), "_text", Label(name + "Count", slot.transform));
    }

    private static BadgeController Badge(string name, Transform parent)
    {
        var badge = Go(name, parent).AddComponent<BadgeController>();
        return Set(badge, "_number", Label(name + "Count", badge.transform));
    }

    /// <summary>A label localized by I2 (an empty term: the code sets it).</summary>
    private static TextMeshProUGUI Text(string name, Transform parent, string term)
    {
        var label = Label(name, parent);
        // The term is set at once, even when it is empty.
        label.gameObject.AddComponent<Localize>().SetTerm(term);
        return label;
    }

    /// <summary>Sets several serialized fields: name, value, name, value...</summary>
    private static T Set<T>(T target, params object[] fields)
    {
        // Pairs are read at i and i+1, so the array needs an even length and a string at every
        // even index. An odd length throws IndexOutOfRangeException on the last pair, and a name
        // that is not a string throws InvalidCastException. Calls such as Set(badge, "_number",
        // label) in this class resolve here, because class members are found before SceneKit's
        // static import.
        for (var i = 0; i < fields.Length; i += 2) SceneKit.Set(target, (string)fields[i], fields[i + 1]);
        return target;
    }

    /// <summary>Host only: names an inbox entry and its parts after its id (Inbox3, Inbox3Take...), so each can be tapped.</summary>
    private class InboxName : MonoBehaviour
    {
        private void Update()
        {
            // This runs every frame, but once the entry has been renamed, the early return leaves
            // only the lookup and a string compare. With Id 3 the entry becomes Inbox3, and its
            // parts InboxItemTake and InboxItemIcon become Inbox3Take and Inbox3Icon.
            var id = "Inbox" + GetComponent<InboxItemView>().Id;
            if (name == id) return;
            name = id;
            // GetComponentsInChildren includes inactive children and the entry itself; the entry's
            // new name holds no "InboxItem", so it stays as just set.
            foreach (var t in GetComponentsInChildren<Transform>(true)) t.name = t.name.Replace("InboxItem", id);
        }
    }
}
