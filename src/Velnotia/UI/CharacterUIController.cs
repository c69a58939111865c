/*
 * Drives the character screen: it gathers every item container under this object, gives each of
 * eight named equipment and tool containers a one-holder list, and shows a preview model of the
 * player. Awake builds the model and the holders before anything else, so the name-based container
 * properties resolve when Start and later callers use them. Start forwards pointer-up and refresh
 * events of three tool containers to the inventory controller. The subscribe methods link pointer
 * and drag events from both inventory and character containers to the slot hinting here. Whatever
 * the main tool slot ends up holding is equipped at once, and a separate dialog renames the player
 * under a 30-day cooldown.
 */
using static Velnotia.Core.AppModel;
using Velnotia.Localization;
using Velnotia.Storage;
using Velnotia.UI.Notification;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival;
using UltimateSurvival.GUISystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityLogger;

namespace Velnotia.UI
{
    public class CharacterUIController : AbstractUIController
    {
        /// <summary>
        /// Shared by all instances; the static constructor names it and gives its output a magenta
        /// colour.
        /// </summary>
        private static ILog Log;

        /// <summary>
        /// Set to the first instance that runs Awake; every later duplicate removes itself before
        /// touching this field.
        /// </summary>
        public static CharacterUIController I;

        static CharacterUIController()
        {
            Log = LogManager.GetLogger("CharacterUIController");
            Log.Color = Color.magenta;
        }

        /// <summary>
        /// Every ItemContainer found under this object, inactive ones included, filled once in
        /// InitHolders; the named properties below search it by container Name on each access.
        /// </summary>
        private readonly List<ItemContainer> _containers = new List<ItemContainer>();
        /// <summary>
        /// The four clothing holders in head, torso, legs, feet order, one per container; the same
        /// objects are set up in those containers.
        /// </summary>
        private readonly List<ItemHolder> _clothHolders = new List<ItemHolder>();
        /// <summary>
        /// The four tool holders in main tool, second tool, bag, pocket order, one per container,
        /// shared with those containers the same way.
        /// </summary>
        private readonly List<ItemHolder> _toolsHolders = new List<ItemHolder>();

        [SerializeField]
        private CharacterModelUIHolder _character;

        /// <summary>
        /// The item in the slot last pressed on any subscribed container; it is overwritten on each
        /// pointer-down and otherwise never cleared, and OnBeginDrag reads it to decide which slots
        /// to hint.
        /// </summary>
        private SavableItem _selectedItem;

        private void Awake()
        {
            // A duplicate destroys only this component, not its GameObject, and returns before
            // building a second model or second holder set.
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }
            I = this;

            // The model is built first, and InitHolders must run here because every container
            // property searches _containers, which stays empty until then.
            ConfigureCharacter();
            InitHolders();
        }

        /// <summary>
        /// Wires the main tool, second tool and pocket containers to the inventory controller's
        /// pointer-up and refresh handlers; the bag container gets no such wiring here. The yield
        /// only makes the coroutine end one frame later.
        /// </summary>
        private IEnumerator Start()
        {
            MainTool.Slot_PointerUp +=  InventoryUIController.I.InventorySlotPointerUp;
            SecondTool.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;
            Pocket.Slot_PointerUp += InventoryUIController.I.InventorySlotPointerUp;

            MainTool.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            SecondTool.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            Pocket.Slot_Refreshed.AddListener(InventoryUIController.I.InventorySlotRefresh);
            yield return null;
        }

        public override void Open()
        {
            base.Open();
            // The preview model is active only while this screen is open, and Close hides it
            // again.
            _character.gameObject.SetActive(true);
        }

        public override void Close()
        {
            base.Close();
            _character.gameObject.SetActive(false);
        }

        /// <summary>
        /// Opens a text dialog for a new player name, or, while RpgData.NextTimeChangeName is still
        /// in the future, an OK message with the days left instead.
        /// </summary>
        public void OnChangePlayerName()
        {
            if (RpgData.NextTimeChangeName > DateTime.UtcNow)
            {
                string title = Localizer.Localize("ChangeNickNameTitleKey");
                string desc = Localizer.Localize("ChangeNickNameRestrictionKey");
                TimeSpan timeLeft = RpgData.NextTimeChangeName - DateTime.UtcNow;
                // TimeSpan.Days truncates, so with 2 days 23 hours left the message shows 2, and
                // with under one day left it shows 0.
                desc = string.Format(desc, timeLeft.Days);

                NotificationWindowUIController.I.OpenOk(
                    title,
                    desc,
                    onOkAction:() => 
                    {
                        NotificationWindowUIController.I.CloseCurrentWindow();
                    });

                return;
            }

            var data = LocalizerUtils.GetTitleAndDesc("ChangeNickName");
            // The dialog starts with the current name as its text; every button path below closes
            // the window through the notification controller.
            NotificationWindowUIController.I.OpenTextInput(
                data.Title,
                data.Desc, 
                RpgData.Name.Get(),                       
                15,
                onConfirmNewName: newName => 
                {
                    //При первом входе игрока имя - пустая строка, чтобы сработало ввывести окно и заставить игрока ввести имя
                    if (!string.IsNullOrEmpty(newName) && !newName.Equals(RpgData.Name.Get()))
                    {
                        RpgData.Name.Set(newName);
                        // The cooldown runs from now, whenever the previous deadline was.
                        RpgData.NextTimeChangeName = DateTime.UtcNow + TimeSpan.FromDays(30);
                    }

                    // The window closes whether or not the name changed, so confirming an empty or
                    // unchanged name sets no new cooldown.
                    NotificationWindowUIController.I.CloseCurrentWindow();
                },
                onCancel: () =>
                {
                    NotificationWindowUIController.I.CloseCurrentWindow();
                });
        }

        /// <summary>
        /// Adds the pointer-down and drag handlers to every inventory container and every character
        /// container; each call adds them again, so calls must alternate with
        /// UnsubscribeForInventorySlots or one event runs a handler several times.
        /// </summary>
        public void SubscribeForInventorySlots()
        {
            InventoryUIController.I.ItemContainers.ForEach(x =>
            {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });
            _containers.ForEach(x =>
            {
                x.Slot_PointerDown += OnPointerDown;
                x.Slot_BeginDrag += OnBeginDrag;
                x.Slot_EndDrag += OnEndDrag;
            });
        }

        /// <summary>
        /// Method group delegates compare equal, so these removals drop exactly the handlers the
        /// subscribe method added; the lambdas added in InitHolders stay attached.
        /// </summary>
        public void UnsubscribeForInventorySlots()
        {
            InventoryUIController.I.ItemContainers.ForEach(x =>
            {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });
            _containers.ForEach(x =>
            {
                x.Slot_PointerDown -= OnPointerDown;
                x.Slot_BeginDrag -= OnBeginDrag;
                x.Slot_EndDrag -= OnEndDrag;
            });
        }

        /// <summary>
        /// Returns the first container whose Name equals the argument, or null when none matches;
        /// unlike the properties below, a miss logs nothing.
        /// </summary>
        public ItemContainer GetContainerByName(string name)
        {
            return _containers.FirstOrDefault(x => x.Name.Equals(name));
        }

        /// <summary>
        /// Asks the player's equip action to take the tool and returns its result, which does not
        /// depend on updateUI. With updateUI the main tool slot also changes: a null tool, or one
        /// named BuildingPlan or BareHands, empties the slot while the equip request itself still
        /// gets that tool.
        /// </summary>
        public bool UpdateMainTool(SavableItem tool, bool updateUI = true)
        {
            var result = Player.ChangeEquippedItem.Try(tool, true);
            if (updateUI)
            {
                var item = tool?.Name == "BuildingPlan" ||
                           tool?.Name == "BareHands"
                    ? null
                    : tool;
                // Only the first holder is set; InitHolders gives this container exactly one.
                MainTool.ItemHolders[0].SetItem(item);
            }
            return result;
        }

        /// <summary>
        /// Each slot property repeats this lookup: a linear search by Name on every access, and
        /// when nothing matches it logs an error naming the container and returns null.
        /// </summary>
        public ItemContainer Head
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Head Equipment"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Head Equipment</b>");
                }
                return container;
            }
        }

        public ItemContainer Torso
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Torso Equipment"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Torso Equipment</b>");
                }
                return container;
            }
        }

        public ItemContainer Legs
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Legs Equipment"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Legs Equipment</b>");
                }
                return container;
            }
        }

        public ItemContainer Feet
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Feet Equipment"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Feet Equipment</b>");
                }
                return container;
            }
        }


        public ItemContainer MainTool
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Main Tool"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Main Tool</b>");
                }
                return container;
            }
        }

        public ItemContainer SecondTool
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Second Tool"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Second Tool</b>");
                }
                return container;
            }
        }

        public ItemContainer Bag
        {
            get
            {
                // The bag container is matched by the name Bag Tool.
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Bag Tool"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Bag Tool</b>");
                }
                return container;
            }
        }

        public ItemContainer Pocket
        {
            get
            {
                var container = _containers.FirstOrDefault(x => x.Name.Equals("Pocket Tool"));
                if (container == null)
                {
                    Log.Err("Can't find container <b>Pocket Tool</b>");
                }
                return container;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller's changes reach this controller's own
        /// holder list.
        /// </summary>
        public List<ItemHolder> ClothHolders
        {
            get { return _clothHolders; }
        }
        
        public List<ItemHolder> ToolsHolders
        {
            get { return _toolsHolders; }
        }

        /// <summary>
        /// Collects the containers, then creates one fresh single-holder list per named container,
        /// adding the same holder objects to the cloth or tool list before passing them to that
        /// container's Setup. Each Setup goes through a property, so a container absent from the
        /// hierarchy shows up as a logged error.
        /// </summary>
        private void InitHolders()
        {
            // The true argument also collects containers on inactive children, so the lookups work
            // while the screen is hidden.
            GetComponentsInChildren(true, _containers);

            var head = InventoryUtils.CreateListOfHolders(1);
            var torso = InventoryUtils.CreateListOfHolders(1);
            var legs = InventoryUtils.CreateListOfHolders(1);
            var feet = InventoryUtils.CreateListOfHolders(1);

            _clothHolders.AddRange(head);
            _clothHolders.AddRange(torso);
            _clothHolders.AddRange(legs);
            _clothHolders.AddRange(feet);

            Head.Setup(head);
            Torso.Setup(torso);
            Legs.Setup(legs);
            Feet.Setup(feet);


            var mainTool = InventoryUtils.CreateListOfHolders(1);
            var secondTool = InventoryUtils.CreateListOfHolders(1);
            var bag = InventoryUtils.CreateListOfHolders(1);
            var pocket = InventoryUtils.CreateListOfHolders(1);

            _toolsHolders.AddRange(mainTool);
            _toolsHolders.AddRange(secondTool);
            _toolsHolders.AddRange(bag);
            _toolsHolders.AddRange(pocket);

            MainTool.Setup(mainTool);
            SecondTool.Setup(secondTool);
            Bag.Setup(bag);
            Pocket.Setup(pocket);

            // Dragging an item onto the main tool slot, or the tool out of it, equips what the slot
            // then holds right away. updateUI is false because the slot already shows it.
            MainTool.Slots[0].SlotUnderDragged.AddListener(slot =>
            {
                UpdateMainTool(slot.CurrentItem, false);
            });
            // Both main-tool listeners are lambdas, so UnsubscribeForInventorySlots never removes
            // them; they stay for the controller's lifetime.
            MainTool.Slot_EndDrag += (data, slot, collection) => UpdateMainTool(slot.CurrentItem, false);
        }

        /// <summary>
        /// Picks the male or female preview prefab from RpgData.IsPlayerMale, instantiates a copy
        /// and hands it to the model holder; the choice is made once, in Awake, and is not
        /// revisited.
        /// </summary>
        private void ConfigureCharacter()
        {
            var modelPath = RpgData.IsPlayerMale
                ? "MenuModels/PlayerModelMale"
                : "MenuModels/PlayerModelFemale";
            GameObject model = Instantiate(Core.AppModel.ResourceManager.Load<GameObject>(modelPath, false));
            _character.Init(model);
        }
        
        private void OnPointerDown(PointerEventData data, Slot slot)
        {
            _selectedItem = slot.CurrentItem;
        }

        /// <summary>
        /// Hints every slot of every character container according to whether it accepts the last
        /// pressed item; with no selected item no slot is hinted. Inventory slots raise this event
        /// but are never hinted here.
        /// </summary>
        private void OnBeginDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            for (int c = 0; c < _containers.Count; c++)
            {
                for (int s = 0; s < _containers[c].Slots.Count; s++)
                {
                    if (_selectedItem != null)
                    {
                        _containers[c].Slots[s].Hint(_containers[c].Slots[s].AllowsItem(_selectedItem));
                    }
                }
            }
        }

        /// <summary>
        /// Clears the hint on all character slots whenever any subscribed drag ends, whether or not
        /// that drag hinted anything.
        /// </summary>
        private void OnEndDrag(PointerEventData data, Slot slot, ItemContainer collection)
        {
            for (int c = 0; c < _containers.Count; c++)
            {
                for (int s = 0; s < _containers[c].Slots.Count; s++)
                {
                    _containers[c].Slots[s].Hint(false);
                }
            }
        }
    }
}
