/*
 * Wires the character's runtime objects onto the scene that SceneInventory.Build makes. Build
 * reads SceneInventory.Gui and looks up Player, Character and CharacterCanvas by name, so
 * SceneInventory.Build must run first; otherwise Gui is still null. It builds the stat message
 * before the vitals that point at it, then the HUD stat views through StatView, and fills
 * serialized fields by name through Set. The equipment slot rules and Model's preview holders both
 * map a name to item categories written as "Name:Cat1,Cat2". Model loads the item database and
 * builds one hidden picture for each matching item, so a preview exists for every item before any
 * is equipped.
 */
using System.Linq;
using I2.Loc;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.UI;
using static SceneKit;

/// <summary>
/// The character's part of the game scene: the player's vitals, the HUD stats and vital warnings, the stat
/// message, the level progress and message toast, the character screen's slot rules, equipment handler,
/// nickname button, and the preview models (their pieces shown as pictures; dragged to turn them).
/// </summary>
public static class SceneCharacter
{
    public static void Build()
    {
        var gui = SceneInventory.Gui;
        // The stat message is built before the vitals because the vitals' m_StatsMessage field is
        // pointed at it. Its hunger and thirst icons are empty named sprites, not loaded art.
        var statsMessage = Go("StatsMessage", gui, typeof(CanvasGroup), typeof(Animator)).AddComponent<StatsMessageController>();
        Set(statsMessage, "m_Icon", Go("StatsMessageIcon", statsMessage.transform).AddComponent<Image>());
        Set(statsMessage, "m_Text", Label("StatsMessageText", statsMessage.transform));
        Set(statsMessage, "m_HungerIcon", new Sprite { name = "HungerIcon" });
        Set(statsMessage, "m_ThirstIcon", new Sprite { name = "ThirstIcon" });
        // "Player" is the object SceneInventory.Build creates; the vitals and the death handler
        // both go on that same object.
        var vitals = EngineLoop.Find("Player").AddComponent<PlayerVitals>();
        Set(vitals, "m_StatsMessage", statsMessage);
        vitals.gameObject.AddComponent<PlayerDeathHandler>();

        // HUD: name, level and vitals, the health bar, the low-vital warnings.
        var stats = Go("Stats", gui).AddComponent<CharacterStatsUIController>();
        Set(stats, "_nameLabel", Label("PlayerName", stats.transform));
        // Field and object names come from the stat name: "Health" gives a view named HealthStat,
        // with a label HealthStatValue, stored in _healthViewItem. A stat added to this array
        // needs a matching field on CharacterStatsUIController.
        foreach (var stat in new[] { "Level", "Health", "Stamina", "Thirst", "Hunger" })
            Set(stats, "_" + stat.ToLower() + "ViewItem", StatView(stat + "Stat", stats.transform));
        Set(stats, "_healthProgressBar", Go("HealthBar", stats.transform).AddComponent<Image>());
        var signs = Go("VitalSigns", gui).AddComponent<PlayerVitalSigns>();
        foreach (var sign in new[] { "Health", "Hunger", "Thirst" })
        {
            // Each warning starts inactive and is stored as a GameObject: "Hunger" gives
            // HungerWarning, with sprite HungerWarningIcon, in the field _hunger.
            var warning = Go(sign + "Warning", signs.transform).AddComponent<Image>();
            warning.sprite = new Sprite { name = sign + "WarningIcon" };
            warning.gameObject.SetActive(false);
            Set(signs, "_" + sign.ToLower(), warning.gameObject);
        }

        // Level label, "+N XP" popup and progress bar; the message toast.
        var level = Go("LevelProgress", gui, typeof(Canvas)).AddComponent<LevelProgressUIController>();
        var levelLabel = Go("LevelLabel", level.transform, typeof(Animator)).AddComponent<TMPro.TextMeshProUGUI>();
        Set(level, "_levelLocalize", levelLabel.gameObject.AddComponent<Localize>());
        // The XP popup reuses the stat view layout (an Animator plus a value label) and starts
        // hidden, as does the toast's message label below.
        var xpPopup = StatView("XpPopup", level.transform);
        xpPopup.gameObject.SetActive(false);
        Set(level, "_xpAddedText", xpPopup);
        Set(level, "_progressBar", Go("XpBar", level.transform).AddComponent<Image>());
        var toast = Go("MessageDisplayer", gui).AddComponent<MessageDisplayer>();
        var message = Label("Message", toast.transform);
        message.gameObject.SetActive(false);
        Set(toast, "m_Label", message);

        // Character screen: which items each slot takes, the equipment events, the nickname button.
        var character = EngineLoop.Find("Character").GetComponent<CharacterUIController>();
        var screen = EngineLoop.Find("CharacterCanvas").transform;
        foreach (var rule in new[] { "HeadEquipment:Head", "TorsoEquipment:Torso", "LegsEquipment:Legs", "FeetEquipment:Feet",
                     "MainTool:Tool,Weapon", "SecondTool:Tool,Weapon", "BagTool:Backpack" })
        {
            // Each rule is "object:categories". "MainTool:Tool,Weapon" splits into the object
            // MainTool and the categories Tool and Weapon. These are appended to the
            // RequiredCategories of the first Slot under that object, inactive children included.
            // Because they are appended, running Build twice would list each category twice.
            var parts = rule.Split(':');
            EngineLoop.Find(parts[0]).GetComponentInChildren<Slot>(true).RequiredCategories.List.AddRange(parts[1].Split(','));
        }
        // The equipment handler sits on the character screen's own object, with an AudioSource
        // added there for its equip sound.
        var handler = screen.gameObject.AddComponent<CharacterEquipmentHandler>();
        Set(handler, "m_AudioSource", screen.gameObject.AddComponent<AudioSource>());
        Set(handler, "m_EquipAudio", new SoundPlayer());
        var nickname = Btn("ChangeNameButton", screen, null, character.OnChangePlayerName);
        // The nickname button is the only behaviour handed to its CanvasDependantBehaviour, and
        // the button's label gets a CanvasDependantTextMeshPro.
        Set(nickname.gameObject.AddComponent<CanvasDependantBehaviour>(), "_behaviours", new MonoBehaviour[] { nickname });
        nickname.GetComponentInChildren<TMPro.TextMeshProUGUI>().gameObject.AddComponent<CanvasDependantTextMeshPro>();

        // SceneInventory.Build registers these same two paths with its PlayerModel prefabs; here
        // they are registered with the models Model builds.
        Resources.Register("MenuModels/PlayerModelMale", Model("PlayerModelMale"));
        Resources.Register("MenuModels/PlayerModelFemale", Model("PlayerModelFemale"));
    }

    private static StatsViewItem StatView(string name, Transform parent)
    {
        // A stat view has an Animator and a StatsViewItem whose _label is a child named after it
        // plus "Value", e.g. LevelStat gives LevelStatValue.
        var view = Go(name, parent, typeof(Animator)).AddComponent<StatsViewItem>();
        Set(view, "_label", Label(name + "Value", view.transform));
        return view;
    }

    /// <summary>A player model: one preview holder per body part (and tool, backpack), a hidden piece per item.</summary>
    private static GameObject Model(string name)
    {
        var model = Go(name);
        model.AddComponent<CharacterEquipment>();
        // Turned by dragging it (its collider takes the drag), shown only while the character screen's canvas is.
        model.AddComponent<BoxCollider>();
        Set(model.AddComponent<UIElementRorator>(), "m_rotationSpeed", 1f);
        model.AddComponent<CanvasDependantGameObject>();
        // The item database is loaded while building, so it must be loadable from
        // GameController.ItemDatabasePath when this runs.
        var items = Resources.Load<ItemDatabase>(GameController.ItemDatabasePath).Items;
        foreach (var part in new[] { "Head:Head", "Torso:Torso", "Legs:Legs", "Feet:Feet", "Tool:Tool,Weapon", "Backpack:Backpack" })
        {
            // "Tool:Tool,Weapon" gives a holder object ToolPreview whose required categories are
            // Tool and Weapon.
            var parts = part.Split(':');
            var categories = parts[1].Split(',');
            var go = Go(parts[0] + "Preview", model.transform);
            EquipmentUIHolder holder;
            // Backpack gets a BackpackUIHolder. Torso and Legs get an UnderwearUIHolder plus an
            // extra picture, e.g. TorsoUnderwear, in m_Underwear. Every other part gets a plain
            // EquipmentUIHolder.
            if (parts[0] == "Backpack")
                holder = go.AddComponent<BackpackUIHolder>();
            else if (parts[0] == "Torso" || parts[0] == "Legs")
                Set(holder = go.AddComponent<UnderwearUIHolder>(), "m_Underwear", Piece(parts[0] + "Underwear", go.transform).gameObject);
            else
                holder = go.AddComponent<EquipmentUIHolder>();
            Set(holder, "m_requiredCategories", categories);
            // Each item whose Category is among the part's categories gets a hidden picture named
            // after it, tagged with an EquipmentUIPreviewElement holding that item name. An item
            // in no listed category gets no piece on any holder.
            foreach (var item in items.Where(x => categories.Contains(x.Category)))
            {
                var piece = Piece(item.Name, go.transform);
                Set(piece.gameObject.AddComponent<EquipmentUIPreviewElement>(), "m_itemName", item.Name);
                piece.gameObject.SetActive(false);
            }
        }
        return model;
    }

    private static Image Piece(string name, Transform parent)
    {
        var piece = Go(name, parent).AddComponent<Image>();
        // The sprite is an empty sprite named after the piece plus " model".
        piece.sprite = new Sprite { name = name + " model" };
        return piece;
    }
}
