/*
 * Runs a fuel-burning station that turns input items into a product over time and catches up on
 * the progress made while the game was away. Fuel, input and output each sit in their own item
 * holder. Every fuel or input change checks again whether a burn can run, then starts or stops the
 * C_Burn coroutine. Every 0.1 s that coroutine drains the current input's burn time and the fuel's
 * fuel time, adds one product per finished input and uses up stack items. IsBurning drives the
 * fire, sound, light and optional damage area. GetStorageData saves the holders with a UTC
 * timestamp; RestoreData must run before Start, which applies the elapsed seconds to the saved
 * stacks.
 */
using System;
using System.Collections;
using System.Linq;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;
using Velnotia.UI;
using UnityEngine;

namespace UltimateSurvival
{
    public class BurnableItemInteractable : ProgressInteractableObject, IInventoryTrigger, IRestorableItem<SmeltingStationDto>
    {
        /// <summary>
        /// Seconds per C_Burn tick, and also the amount taken off the burn and fuel times on each
        /// tick, so the burn speed depends on this one value.
        /// </summary>
        private const float UPDATE_INTERVAL = .1f;
        [Header("Fire")]
        [SerializeField]
        private ParticleSystem m_Fire;
        [SerializeField]
        [Range(1, 18)]
        private int m_LootContainerSize = 1;
        [SerializeField]
        private AudioSource m_FireSource;
        [SerializeField]
        [Range(0, 1)]
        private float m_FireVolume = 0.6f;
        [SerializeField]
        private Firelight m_FireLight;
        [Header("Damage (Optional)")]
        [SerializeField]
        private DamageArea m_DamageArea;

        [SerializeField]
        private string m_WorkstationName;

        public string WorkstationName => m_WorkstationName;

        /// <summary>
        /// Handle of the running C_Burn, kept so StopBurning can stop it; it is null while no burn
        /// runs.
        /// </summary>
        private Coroutine m_BurningHandler;
        /// <summary>
        /// Property values of the current input and fuel items, captured when a burn starts. C_Burn
        /// writes the shrinking times back through them, so the remaining times are stored on the
        /// items themselves and get saved with them.
        /// </summary>
        private ItemProperty.Value m_BurnTimeProperty;
        private ItemProperty.Value m_FuelTimeProperty;
        /// <summary>
        /// Product made from the current input, taken from the input's property named after
        /// m_WorkstationName; CanAddOutput compares against it.
        /// </summary>
        private ItemData _resultItemData;
        /// <summary>
        /// Saved state passed in by RestoreData and read once in Start.
        /// </summary>
        private SmeltingStationDto _restoreData;
        private WaitForSeconds m_UpdateInterval = new WaitForSeconds(UPDATE_INTERVAL);
        public Value<bool> IsBurning = new BoolValue(false);

        /// <summary>
        /// Names of the item properties that hold the seconds one fuel item lasts and the seconds
        /// one input item takes to burn.
        /// </summary>
        private string m_FuelProperyName = "Fuel Time";
        public string FuelPropertyName => m_FuelProperyName;
        private string m_InputProperyName = "Burn Time";
        public string InputPropertyName => m_InputProperyName;

        public ItemHolder FuelHolder { get; private set; }
        public ItemHolder InputHolder { get; private set; }
        public ItemHolder OutputHolder { get; private set; }

        protected override void Start()
        {
            base.Start();
            FuelHolder = new ItemHolder();
            InputHolder = new ItemHolder();
            OutputHolder = new ItemHolder();

            FuelHolder.Updated.AddListener(On_HolderUpdated);
            InputHolder.Updated.AddListener(On_HolderUpdated);

            IsBurning.AddChangeListener(OnChanged_IsBurning);
            // Forces the change listener to run even though the value is already false, so the
            // fire, sound, light and damage area begin switched off.
            IsBurning.SetAndForceUpdate(false);

            if (_restoreData != null)
            {
                if (_restoreData.LootItem != null)
                {
                    // A saved loot stack decides the product type; without one, the product is
                    // looked up from the input further down.
                    MonoSingleton<InventoryController>.Instance.Database.FindItemByName(_restoreData.LootItem.ItemName, out _resultItemData);
                }
                //if fuel and start items are not null
                if (_restoreData.FuelItem != null && _restoreData.InputItem != null)
                {
                    ItemData inputItemData, fuelItemData;
                    //first try to calculate number of fuels used
                    var fuelSpendTime = CalculateTime(_restoreData.FuelItem, out fuelItemData, m_FuelProperyName);
                    var inputSpendTime = CalculateTime(_restoreData.InputItem, out inputItemData, m_InputProperyName);
                    if (_resultItemData == null)
                    {
                        // The input item's property named after the workstation holds the
                        // product's item name; Single requires exactly one property with that
                        // name.
                        var resultProperty = inputItemData.PropertyValues.Single(x => x.Name == m_WorkstationName);
                        MonoSingleton<InventoryController>.Instance.Database.FindItemByName(resultProperty.String, out _resultItemData);
                    }
                    //logic if output stack is full
                    var inputOutputTime = CalculateOutputTime(inputItemData, _restoreData.InputItem);
                    //get disconnect spend time
                    var spendTime = (DateTime.UtcNow.Ticks - _restoreData.BackupTime)/TimeSpan.TicksPerSecond;

                    // Offline burning goes on until the fuel, the input or the output room runs
                    // out, or until the elapsed time ends, whichever comes first.
                    var timeTOCalculate = Math.Min(Math.Min(fuelSpendTime, inputSpendTime), Math.Min(inputOutputTime, spendTime));
                    var backupItemCount = _restoreData.InputItem.ItemCount;
                    UpdateItemDtoCount(_restoreData.InputItem, inputItemData, m_InputProperyName, inputSpendTime, timeTOCalculate);
                    UpdateItemDtoCount(_restoreData.FuelItem, fuelItemData, m_FuelProperyName, fuelSpendTime, timeTOCalculate);
                    // A partly burnt input still counts as one item, so the count only drops for
                    // inputs that finished, and the difference equals the number of products made.
                    var usedItemCount = backupItemCount - _restoreData.InputItem.ItemCount;
                    var lootCount = _restoreData.LootItem == null ? 0 : _restoreData.LootItem.ItemCount;
                    // One product per input item used, as C_Burn makes them, added on top of the
                    // saved loot.
                    var newItemCount = lootCount + usedItemCount;
                    //Add new items
                    CollectionUtils.AddItem(_resultItemData, newItemCount, OutputHolder);
                    //Restore Items
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.FuelItem, FuelHolder);
                }
                else
                {
                    // Without both fuel and input nothing could have burned, so the slots come
                    // back exactly as saved.
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.LootItem, OutputHolder);
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.FuelItem, FuelHolder);
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                }
            }
        }

        /// <summary>
        /// Seconds of burning until the output stack is full. With stack size 20 and 5 already
        /// saved, 15 inputs fit (one product each): 14 full burn times plus the current partial
        /// time. A full output, or a loot of another item than the input's product, takes none.
        /// </summary>
        private float CalculateOutputTime(ItemData inputItemData, ItemDto itemDto)
        {
            if (_resultItemData.Name != inputItemData.PropertyValues.Single(x => x.Name == m_WorkstationName).String)
                return 0;
            //item stack size minus loot(real stack size without cached (output item data is not created yet))
            var smeltStackSize = _resultItemData.StackSize - (_restoreData.LootItem == null ? 0 : _restoreData.LootItem.ItemCount);
            var fullInputPropertyValue = inputItemData.PropertyValues.Single(x => x.Name == m_InputProperyName);
            // Math.Max keeps the result at zero when the output is already full, because there (0
            // - 1) times the burn time plus the partial time is zero or less.
            return Math.Max(0, (smeltStackSize - 1) * fullInputPropertyValue.Float.Current + itemDto.GetPropertyValueByName(m_InputProperyName));
        }

        private void UpdateItemDtoCount(ItemDto itemDto, ItemData itemData, string propertyName, float slotTime, float simulationTime)
        {
            var propertyData = itemData.PropertyValues.Single(x => x.Name == propertyName);
            var propertyFloat = propertyData.Float;
            // Seconds of work left in this stack once the simulated time is taken off.
            var restSimulationTime = slotTime - simulationTime;

            // With a full time of 10 and 24.5 s left: 2 whole items, remainder 4.5, so the count
            // becomes 3 and the slot time becomes Default * 0.45. With nothing left the count
            // becomes 0.
            var currentItemCount = (int) (restSimulationTime/propertyFloat.Current);
            var currentBurnTime = restSimulationTime%propertyFloat.Current;
            itemDto.ItemCount = currentItemCount;
            float currentSlotTime = propertyFloat.Default;
            if (currentBurnTime != 0)
            {
                itemDto.ItemCount++;
                currentSlotTime *= (restSimulationTime/propertyFloat.Current) - currentItemCount;
            }

            // Writes the new slot time into the dto's parallel name and value lists, at the entry
            // whose name matches.
            for (int i = 0; i < itemDto.propertyNames.Count; i++)
                if (itemDto.propertyNames[i] == propertyName)
                    itemDto.propertyValues[i] = currentSlotTime;
        }

        /// <summary>
        /// Total seconds a saved stack can still work: every item except one at the full time, plus
        /// the time left on the current item. It also hands back the item's database entry to the
        /// caller.
        /// </summary>
        private float CalculateTime(ItemDto itemDto, out ItemData resultItemData, string propertyName)
        {
            MonoSingleton<InventoryController>.Instance.Database.FindItemByName(itemDto.ItemName, out resultItemData);
            var propertyData = resultItemData.PropertyValues.Single(x => x.Name == propertyName);
            return (itemDto.ItemCount - 1) * propertyData.Float.Current + itemDto.GetPropertyValueByName(propertyName);
        }

        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            WindowsUIConroller.I.OpenBurnableItem(this);
        }

        protected override void On_SkipSuccessed(int amount)
        {
            base.On_SkipSuccessed(amount);
            // Setting the current burn time to zero makes the next C_Burn tick finish the current
            // input item straight away.
            var property = m_BurnTimeProperty.Float;
            property.Current = 0;
            m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, property);
        }

        private void On_HolderUpdated(ItemHolder holder)
        {
            //Find smelt item to show
            if (InputHolder.HasItem)
                MonoSingleton<GameController>.Instance.ItemDatabase.FindItemByName(InputHolder.CurrentItem.GetPropertyValue(m_WorkstationName).String, out _resultItemData);
            else
                _resultItemData = null;

            // cannotSmelt ends up true when fuel or input is missing, or when a property check or the
            // output-space check fails. A running burn is then stopped.
            var cannotSmelt = false;
            if (FuelHolder.HasItem && InputHolder.HasItem)
            {
                if (FuelHolder.CurrentItem.HasProperty(m_FuelProperyName) && InputHolder.CurrentItem.HasProperty(m_InputProperyName) && InputHolder.CurrentItem.HasProperty(m_WorkstationName) && CanAddOutput())
                {
                    // A burn that is already running keeps the properties it captured; only a new
                    // burn captures the current fuel and input values.
                    if (!IsBurning.Get())
                    {
                        m_FuelTimeProperty = FuelHolder.CurrentItem.GetPropertyValue(m_FuelProperyName);
                        m_BurnTimeProperty = InputHolder.CurrentItem.GetPropertyValue(m_InputProperyName);
                        IsBurning.Set(true);
                        m_BurningHandler = StartCoroutine(C_Burn());
                    }
                }
                else
                {
                    cannotSmelt = true;
                }
            }
            else
            {
                cannotSmelt = true;
            }
            if (IsBurning.Get() && cannotSmelt)
                StopBurning();
        }

        private void OnChanged_IsBurning()
        {
            if (IsBurning.Get())
            {
                m_Fire.Play(withChildren: true);
                // Fades the fire sound up to m_FireVolume over 3 s; stopping fades it down to
                // silence over the same time.
                GameController.Audio.LerpVolumeOverTime(m_FireSource, m_FireVolume, 3f);

                if (m_DamageArea)
                    m_DamageArea.Active = true;
            }
            else
            {
                m_Fire.Stop(withChildren: true);
                GameController.Audio.LerpVolumeOverTime(m_FireSource, 0f, 3f);

                if (m_DamageArea)
                    m_DamageArea.Active = false;

                // Resets the progress and remaining time shown for the interaction once the fire
                // goes out.
                Progress.Set(0);
                TimeToFinish.Set(0);
            }

            m_FireLight.Toggle(IsBurning.Get());
        }

        private IEnumerator C_Burn()
        {
            while (true)
            {
                // The wait comes before the first step, so a burn changes nothing during its first
                // 0.1 s.
                yield return m_UpdateInterval;
                if (!FuelHolder.CurrentItem || !InputHolder.CurrentItem)
                {
                    StopBurning();
                    break;
                }
                var burnTime = m_BurnTimeProperty.Float;
                burnTime.Current -= UPDATE_INTERVAL;
                m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, burnTime);
                // Progress rises from 0 to 1 as the current input's remaining time falls from its
                // full value to zero.
                Progress.Set(1 - burnTime.Ratio);
                TimeToFinish.Set(burnTime.Current);
                if (burnTime.Current <= 0)
                {
                    // The product is added before the stack is checked, so the last input item
                    // also produces one.
                    CollectionUtils.AddItem(_resultItemData, 1, OutputHolder);
                    // The last input item is removed by clearing the holder, and the loop ends
                    // before the fuel is drained on that tick.
                    if (InputHolder.CurrentItem.CurrentInStack == 1)
                    {
                        InputHolder.SetItem(null);
                        StopBurning();
                        break;
                    }
                    // The next input item starts again at the full burn time.
                    burnTime.Current = burnTime.Default;
                    m_BurnTimeProperty.SetValue(ItemProperty.Type.Float, burnTime);
                    InputHolder.CurrentItem.CurrentInStack--;
                }
               
                var fuelTime = m_FuelTimeProperty.Float;
                fuelTime.Current -= UPDATE_INTERVAL;
                m_FuelTimeProperty.SetValue(ItemProperty.Type.Float, fuelTime);
                if (fuelTime.Current <= 0)
                {
                    // The last fuel item is removed by clearing the holder, which ends the burn;
                    // otherwise the next fuel item starts at the full fuel time.
                    if (FuelHolder.CurrentItem.CurrentInStack == 1)
                    {
                        FuelHolder.SetItem(null);
                        StopBurning();
                        break;
                    }

                    fuelTime.Current = fuelTime.Default;
                    m_FuelTimeProperty.SetValue(ItemProperty.Type.Float, fuelTime);
                    FuelHolder.CurrentItem.CurrentInStack--;
                }
            }
        }

        /// <summary>
        /// Drops the captured properties and the product, then stops the coroutine. Setting
        /// IsBurning to false turns the fire, sound, light and damage area off through
        /// OnChanged_IsBurning.
        /// </summary>
        private void StopBurning()
        {
            m_FuelTimeProperty = null;
            m_BurnTimeProperty = null;
            _resultItemData = null;
            IsBurning.Set(false);
            if (m_BurningHandler != null)
                StopCoroutine(m_BurningHandler);
            m_BurningHandler = null;
        }

        /// <summary>
        /// Method sets data for future analyz in Start function 
        /// </summary>
        /// <param name="data"></param>
        public void RestoreData(SmeltingStationDto data)
        {
            _restoreData = data;
        }

        /// <summary>
        /// Method gets dto from current item for serialize it in the future
        /// </summary>
        /// <returns></returns>
        public SmeltingStationDto GetStorageData(BuildablePieceDto buildable)
        {
            // Output is saved as a plain item entry, while fuel and input keep their properties,
            // which hold the remaining times that Start needs.
            SimpleItemDto outputItemDto = null;
            if (OutputHolder.HasItem)
                outputItemDto = new SimpleItemDto(OutputHolder.CurrentItem);
            ItemDto fuelItemDto = null;
            if (FuelHolder.HasItem)
                fuelItemDto = ItemDto.CreateFromItemHolder(FuelHolder);
            ItemDto inputItemDto = null;
            if (InputHolder.HasItem)
                inputItemDto = ItemDto.CreateFromItemHolder(InputHolder);

            // The UTC timestamp becomes BackupTime, from which Start measures how long the game
            // was away.
            return new SmeltingStationDto(buildable.objName, buildable.position, buildable.rotation, fuelItemDto, inputItemDto, outputItemDto, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// The output has room when it is empty, or when it holds the same product and is below
        /// that product's stack size.
        /// </summary>
        private bool CanAddOutput()
        {
            return !OutputHolder.HasItem ||
                   (_resultItemData.Name == OutputHolder.CurrentItem.Name && OutputHolder.CurrentItem.CurrentInStack < _resultItemData.StackSize);
        }
    }
}
