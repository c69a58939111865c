/*
 * Runs a workstation that turns an input item into another item over time, one product per recipe
 * duration. When an item lands in the input holder, the station reads a property named after
 * itself to find the result item and its recipe, then starts the Processing activity. A coroutine
 * advances the elapsed time until ProcessingFinished adds one product to the output, takes the
 * recipe's amount from the input and tries the next product. GetStorageData saves both holders,
 * the elapsed time and a UTC timestamp. RestoreData hands such a snapshot in before Start, which
 * then simulates the time passed while the station was unloaded.
 */
using UnityEngine;
using UltimateSurvival;
using System.Collections;
using Velnotia;
using System.Linq;
using Velnotia.UI;
using System.Collections.Generic;
using Velnotia.Dto;
using Velnotia.SaveStateSystem;
using Velnotia.SaveStateSystem.Dto;
using System;

namespace UltimateSurvival
{
    public class OneItemInteractable : ProgressInteractableObject, IInventoryTrigger, IRestorableItem<OneItemDto>
    {
        /// <summary>
        /// Seconds per coroutine step; each step adds exactly this to the elapsed time, so a 5
        /// second recipe takes 100 steps.
        /// </summary>
        private const float UPDATE_INTERVAL = 0.05f;

        /// <summary>
        /// Name of the input item's property whose string value names the item this station makes
        /// from it.
        /// </summary>
        [SerializeField]
        private string m_WorkstationName;

        /// <summary>
        /// Its start tryer launches the coroutine, and its stop listener resets progress and hides
        /// the processing objects.
        /// </summary>
        public Activity Processing = new Activity();
        public Message ProcessingFinished = new Message();

        /// <summary>
        /// Shown while processing and hidden when it stops.
        /// </summary>
        [SerializeField] private List<GameObject> _proccessingObjects = new List<GameObject>();

        private WaitForSeconds m_UpdateInterval;
        /// <summary>
        /// Snapshot from RestoreData, read only in Start and CalculateOutputTime, so it must be set
        /// before Start runs.
        /// </summary>
        private OneItemDto _restoreData;
        /// <summary>
        /// Seconds into the current product; C_Process continues from this value, so a restored
        /// remainder resumes a product partway.
        /// </summary>
        private float _elapsedTime;

        public ItemHolder InputHolder { get; private set; }
        public ItemHolder OutputHolder { get; private set; }

        //Recipe to create one output item
        private ItemData _resultItemData;
        private Recipe Recipe { get; set; }

        public string WorkstationName { get { return m_WorkstationName; } }

        protected override void Start()
        {
            base.Start();

            InputHolder = new ItemHolder();
            OutputHolder = new ItemHolder();

            InputHolder.Updated.AddListener(On_InputHolderUpdated);
            OutputHolder.Updated.AddListener(On_OutputHolderUpdated);

            Processing.AddStartTryer(TryStart_Processing);
            Processing.AddStartListener(OnStart_Processing);
            Processing.AddStopListener(OnStop_Processing);

            ProcessingFinished.AddListener(On_ProcessingFinished);

            m_UpdateInterval = new WaitForSeconds(UPDATE_INTERVAL);

            if (_restoreData != null)
            {
                if (_restoreData.OutputItem != null)
                {
                    MonoSingleton<InventoryController>.Instance.Database.FindItemByName(_restoreData.OutputItem.ItemName, out _resultItemData);
                }

                if (_restoreData.InputItem != null)
                {
                    // CalculateTime also sets _resultItemData from the input, replacing the value
                    // found from the output name.
                    var slotTime = CalculateTime(_restoreData.InputItem, _restoreData.elapsedTime, out _resultItemData);
                    var outputTime = CalculateOutputTime(_restoreData.elapsedTime);

                    var time = DateTime.UtcNow.Ticks;

                    //X Ticks - Y sec
                    var realworldTime = (time - _restoreData.BackupTime) / TimeSpan.TicksPerSecond;

                    // The simulation stops at whichever comes first: the input runs out, the
                    // output fills, or the real time ends. For example, 24, 9 and 100 seconds
                    // simulate 9.
                    var simulationTime = Math.Min(slotTime, Math.Min(outputTime, realworldTime));

                    var itemDtoCount = _restoreData.InputItem.ItemCount;
                    UpdateItemDtoCount(_restoreData.InputItem, slotTime, simulationTime);
                    // Input used up during the simulated span.
                    var resultItemCount = itemDtoCount - _restoreData.InputItem.ItemCount;

                    var outputItemCount = _restoreData.OutputItem == null ? 0 : _restoreData.OutputItem.ItemCount;
                    // Each product takes the recipe's amount of input. For example, 4 used with
                    // amount 2 and 18 already stored gives an output of 20.
                    var outputStackCount = (outputItemCount + resultItemCount / _resultItemData.MadableRecipe.RequiredItems[0].Amount);

                    // In this branch the output is rebuilt here rather than restored from its
                    // saved entry.
                    CollectionUtils.AddItem(_resultItemData, outputStackCount, OutputHolder, null);

                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                }
                else
                {
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.OutputItem, OutputHolder);
                    MonoSingleton<InventoryController>.Instance.Database.TryRestoreSlot(_restoreData.InputItem, InputHolder);
                }
            }
        }

        /// <summary>
        /// Seconds to turn the whole input stack into products, minus the current product's elapsed
        /// time. Null input or a failed lookup gives 0 and a null result. For example, 10 input,
        /// amount 2, duration 5, elapsed 1 gives (5 - 1) * 5 + 5 - 1 = 24.
        /// </summary>
        private float CalculateTime(ItemDto itemDto, float elapsedTime, out ItemData resItemData)
        {
            float required = 0;
            resItemData = null;

            ItemData itemData;
            if (itemDto != null && MonoSingleton<InventoryController>.Instance.Database.FindItemByName(itemDto.ItemName, out itemData))
            {
                // Single throws unless exactly one property has the workstation's name.
                var prop = itemData.PropertyValues.Single(x => x.Name == m_WorkstationName);

                if (prop != null)
                {
                    ItemData madeItemDataTarget;
                    if (MonoSingleton<InventoryController>.Instance.Database.FindItemByName(prop.String, out madeItemDataTarget) && madeItemDataTarget.IsMadable)
                    {
                        resItemData = madeItemDataTarget;
                        required = (itemDto.ItemCount / madeItemDataTarget.MadableRecipe.RequiredItems[0].Amount - 1) * madeItemDataTarget.MadableRecipe.Duration + madeItemDataTarget.MadableRecipe.Duration - elapsedTime;
                    }
                }
            }
            return required;
        }

        /// <summary>
        /// Reads _restoreData and _resultItemData, so it only works during restore.
        /// </summary>
        private float CalculateOutputTime(float elapsedTime)
        {
            var stackCountToFull = _resultItemData.StackSize - (_restoreData.OutputItem == null ? 0 : _restoreData.OutputItem.ItemCount);

            // Time until the output stack is full, one craft per output item. For example, stack
            // size 20 with 18 stored, duration 5, elapsed 1 gives (2 - 1) * 5 + 5 - 1 = 9 seconds.
            return (stackCountToFull - 1) * _resultItemData.MadableRecipe.Duration + _resultItemData.MadableRecipe.Duration - elapsedTime;
        }

        private void UpdateItemDtoCount(ItemDto itemDto, float slotTime, float simulationTime)
        {
            var duration = _resultItemData.MadableRecipe.Duration;

            // Input time still left after the simulated span. Whole durations are the products still
            // to make, and a partial one is rounded up; each takes the recipe's amount of input, and
            // input too short for a product stays. For example, 12 left with duration 5 gives div 2,
            // mod 2, 3 products to make, and restored progress of (1 - 0.4) * 5 = 3.
            var expected = slotTime - simulationTime;

            // The int casts drop fractional seconds before the division.
            var div = (int)expected / (int)duration;
            var mod = (int)expected % (int)duration;

            var amount = _resultItemData.MadableRecipe.RequiredItems[0].Amount;
            // Leftover input too small for one product (count % amount) is kept.
            itemDto.ItemCount = div * amount + itemDto.ItemCount % amount;

            float remainedProgress = 0;
            if (mod != 0)
            {
                itemDto.ItemCount += amount;
                remainedProgress = (1 - (expected / duration - div)) * duration;
            }


            _elapsedTime = remainedProgress;
        }

        /// <summary>
        /// Opens this station's window in the UI.
        /// </summary>
        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            WindowsUIConroller.I.OpenOneItemMadable(this);
        }

        public void RestoreData(OneItemDto data)
        {
            _restoreData = data;
        }


        /// <summary>
        /// Needs the holders created in Start. Start reads the ticks back as BackupTime to measure
        /// the time offline.
        /// </summary>
        public OneItemDto GetStorageData(BuildablePieceDto buildable)
        {
            var output = OutputHolder.HasItem
                ? ItemDto.CreateFromItemHolder(OutputHolder)
                : null;

            var input = InputHolder.HasItem
                ? ItemDto.CreateFromItemHolder(InputHolder)
                : null;

            return new OneItemDto(buildable.objName, buildable.position,
                buildable.rotation,
                input, output, _elapsedTime, DateTime.UtcNow.Ticks);
        }

        protected override void On_SkipSuccessed(int amount)
        {
            base.On_SkipSuccessed(amount);

            // With the elapsed time at full duration, C_Process leaves its loop on the next step,
            // so the current product finishes at once.
            _elapsedTime = this.Recipe.Duration;
        }

        /// <summary>
        /// Registered as the activity's start tryer, and also called directly after each product to
        /// chain the next one.
        /// </summary>
        private bool TryStart_Processing()
        {
            // No input, or too few left for one more product: the rest stays in the input.
            if (!InputHolder.HasItem || InputHolder.CurrentItem.CurrentInStack < Recipe.RequiredItems[0].Amount) { Processing.ForceStop(); return false; }
            if (!CanAddOutput()) { return false; }

            StartCoroutine(C_Process());
            return true;
        }

        private void OnStop_Processing()
        {
            // Stops the running C_Process along with any other coroutine on this component.
            StopAllCoroutines();
            Progress.Set(0);
            _elapsedTime = 0;
            _proccessingObjects.ForEach(x => x.SetActive(false));
        }

        private void OnStart_Processing()
        {
            _proccessingObjects.ForEach(x => x.SetActive(true));
        }

        /// <summary>
        /// Resets the elapsed time first so that the next product starts from zero.
        /// </summary>
        protected virtual void On_ProcessingFinished()
        {
            _elapsedTime = 0;

            int added;
            OutputHolder.TryAddItem(_resultItemData, 1, out added);

            InputHolder.RemoveFromStack(this.Recipe.RequiredItems[0].Amount);

            // The output space check in CanAddOutput stops processing once the output stack is
            // full.
            TryStart_Processing();
        }

        private void On_OutputHolderUpdated(ItemHolder holder)
        {
            if (!holder.HasItem)
            { }
        }

        private void On_InputHolderUpdated(ItemHolder holder)
        {
            if(holder.HasItem)
            {
                // The input item's workstation property names the result, which supplies the
                // recipe used by TryStart_Processing and C_Process.
                GameController.Instance.ItemDatabase.FindItemByName(holder.CurrentItem.GetPropertyValue(m_WorkstationName).String, out _resultItemData);
                Recipe = _resultItemData.MadableRecipe;
                Processing.TryStart();
            }
            else
            {
                Processing.ForceStop();
                _resultItemData = null;
            }
        }

        private bool CanAddOutput()
        {
            // The output accepts a product when it is empty, or when it holds the same item and is
            // below its stack size.
            if (OutputHolder.CurrentItem == null || (_resultItemData.Name == OutputHolder.CurrentItem.Name && OutputHolder.CurrentItem.CurrentInStack < _resultItemData.StackSize))
            {
                return true;
            }
            Processing.ForceStop();

            return false;
        }

        IEnumerator C_Process()
        {
            // The duration is read once, when the coroutine starts.
            var requiredTime = this.Recipe.Duration;

            while (_elapsedTime < requiredTime)
            {
                yield return m_UpdateInterval;

                _elapsedTime += UPDATE_INTERVAL;
                // On the last step the elapsed time can pass the duration by up to one interval.
                TimeToFinish.Set(requiredTime - _elapsedTime);
                Progress.Set(_elapsedTime / requiredTime);
            }
            Progress.Set(0);
            // Sending runs On_ProcessingFinished, which may start this coroutine again.
            ProcessingFinished.Send();
        }
    }
}
