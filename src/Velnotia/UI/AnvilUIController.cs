/*
 * Runs the anvil repair window. It binds the input and result item containers to the open anvil's
 * holders, starts a repair from a button, and lists the repair materials, colouring each line by
 * whether the player has enough. Awake keeps a single instance, caches both colours as hex strings
 * and wires the button. OpenSpecific runs on each opening with the anvil held by the base class.
 * The material text is rebuilt when the anvil's readiness value changes, reading the anvil's
 * required-item entries and the input item's recipe by the same index.
 */
namespace Velnotia.UI
{
    using Core;
    using Localization;
    using System.Text;
    using TMPro;
    using UltimateSurvival;
    using UltimateSurvival.GUISystem;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityLogger;
    using static UltimateSurvival.Anvil;
    /// <inheritdoc />
    public class AnvilUIController : SkipableProgressUIController<Anvil>
    {
        private static ILog Log = LogManager.GetLogger("AnvilUIController");

        /// <summary>
        /// Set by the first instance whose Awake runs; any later instance removes its own component
        /// instead of replacing it.
        /// </summary>
        public static AnvilUIController I;

        /// <summary>Текст требуемых предметов.</summary>
        [SerializeField] private TextMeshProUGUI m_RequiredItemsText;
        /// <summary>Цвет текста, когда ресурсов достаточно для крафта.</summary>
        [SerializeField] private Color m_HasEnoughColor = Color.yellow;
        /// <summary>Цвет текста, когда ресурсов не достаточно для крафта.</summary>
        [SerializeField] private Color m_NotEnoughColor = Color.red;
        /// <summary>Кнопка ремонта.</summary>
        [SerializeField] private Button m_RepairButton;

        /// <summary>Контейнер инвентаря.</summary>
        private ItemContainer m_InventoryContainer;
        /// <summary>Контейнер входного предмета.</summary>
        private ItemContainer m_InputContainer;
        /// <summary>Контейнер выходного предмета.</summary>
        private ItemContainer m_ResultContainer;

        /// <summary>Цвет в hex, когда ресурсов достаточно.</summary>
        private string m_EnoughHex;
        /// <summary>Цвет в hex, когда ресурсов не достаточно.</summary>
        private string m_NotEnoughHex;

        /// <inheritdoc />
        protected override void Awake()
        {
            if (I != null && I != this)
            {
                // Destroy(this) removes only this component, not its GameObject; the return skips
                // the rest of Awake, so the duplicate never wires the button.
                Destroy(this);
                return;
            }
            I = this;

            // Base setup runs only for the surviving instance.
            base.Awake();

            // ToHtmlStringRGBA gives eight hex digits with alpha, so Color.red becomes
            // "#FF0000FF", which TextMeshPro accepts in a color tag.
            m_EnoughHex = "#" + ColorUtility.ToHtmlStringRGBA(m_HasEnoughColor);
            m_NotEnoughHex = "#" + ColorUtility.ToHtmlStringRGBA(m_NotEnoughColor);

            // Child objects named "Input" and "Result", each carrying an ItemContainer, must exist
            // under this window.
            m_InputContainer = transform.FindDeepChild("Input").GetComponent<ItemContainer>();
            m_ResultContainer = transform.FindDeepChild("Result").GetComponent<ItemContainer>();

            m_RepairButton.onClick.AddListener(On_ButtonClicked);
        }

        /// <summary>Нажата кнопка ремонта.</summary>
        private void On_ButtonClicked()
        {
            // Unity's object truth test is false both when no anvil is set and when it has been
            // destroyed, so the click then does nothing.
            if (m_CurrentItem)
            {
                m_CurrentItem.Repairing.TryStart();
            }
        }
        /// <inheritdoc />
        protected override void OpenSpecific()
        {
            m_InputContainer.Setup(m_CurrentItem.InputHolder);
            m_ResultContainer.Setup(m_CurrentItem.ResultHolder);

            // The list text only refreshes when readiness changes, not when inventory counts
            // change. Removed first so reopening the same anvil listens once.
            m_CurrentItem.InputItemReadyForRepair.RemoveChangeListener(OnChanged_InputItemIsReadyForRepair);
            m_CurrentItem.InputItemReadyForRepair.AddChangeListener(OnChanged_InputItemIsReadyForRepair);
        }

        /// <inheritdoc />
        protected override int GetSkipPrice()
        {
            return AppModel.GameState.InGameConfig.PriceToSkipCrafting;
        }

        /// <summary>Изменена готовность предмета к ремонту.</summary>
        private void OnChanged_InputItemIsReadyForRepair()
        {
            UpdateRequiredItemsList();
        }

        /// <summary>Обновление списка требуемых предметов.</summary>
        private void UpdateRequiredItemsList()
        {
            // There are three outcomes: no anvil or an empty input slot asks the player to place
            // an item, a not-ready item shows the no-repair text, and a ready item lists its
            // materials.
            if (m_CurrentItem && m_InputContainer.Slots[0].HasItem)
            {
                if (!m_CurrentItem.InputItemReadyForRepair.Get())
                {
                    m_RequiredItemsText.text = Localizer.Localize("RepairNotNeededKey");
                }
                else
                {
                    m_RequiredItemsText.text = string.Empty;
                    var item = m_CurrentItem.InputItem;
                    // The localized header comes first, followed by one coloured line for each
                    // required material.
                    var sb = new StringBuilder(Localizer.Localize("RequireKey"));
                    for (int i = 0; i < m_CurrentItem.RequiredItems.Length; i++)
                    {
                        var requiredItem = m_CurrentItem.RequiredItems[i];
                        var hex = requiredItem.HasEnough() ? m_EnoughHex : m_NotEnoughHex;
                        // The display name comes from the input item's recipe at the same index i,
                        // so both arrays must line up; an entry needing 3 while the player lacks
                        // enough appends "<color=#FF0000FF>name x 3</color>" with the default red.
                        sb.AppendFormat("<color={0}>{1} x {2}</color> \n", hex, item.Recipe.RequiredItems[i].Name, requiredItem.Needs);
                    }
                    m_RequiredItemsText.text = sb.ToString();
                }
            }
            else
            {
                m_RequiredItemsText.text = Localizer.Localize("PlaceItemKey");
            }
        }
    }
}
