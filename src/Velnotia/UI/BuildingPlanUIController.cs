/*
 * Drives the building plan window with its three tabs: construction, furniture and demolition.
 * Start registers checks and listeners on the player's select-buildable and demolish activities
 * and on object placement, finds the three content panels among its children, and wires the tab
 * buttons. Opening the window clicks the building tab, and selecting a piece in a grid sets the
 * player's selected buildable. Demolition can start only while building selection is active, and
 * it swaps the build and demolish buttons. Close clears both selections, stops both activities and
 * then asks for the building plan to close.
 */
namespace Velnotia.UI
{
    using Building;
    using UltimateSurvival;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;
    using UnityLogger;

    /// <summary> Менеджер UI строительства.</summary>
    public class BuildingPlanUIController : AbstractUIController
    {
        private static ILog Log = LogManager.GetLogger("BuildingPlanUIController");

        /// <summary>
        /// Set by the first instance whose Awake runs; any duplicate removes its own component.
        /// </summary>
        public static BuildingPlanUIController I;

        [SerializeField] private Button _closeBtn;
        [SerializeField] private BuildingTabView _buildingTab;
        [SerializeField] private BuildingTabView _funitureTab;
        [SerializeField] private BuildingTabView _destroyTab;

        /// <summary>
        /// Exactly one of these two buttons is visible: the build button normally and the demolish
        /// button while demolition runs.
        /// </summary>
        [SerializeField] private MobileButton _Build;
        [SerializeField] private MobileButton _Demolish;

        private BuildingContentController _buildingContent;
        private FurnitureContentController _furnitureContent;
        private DestroyBuildingContentController _destroyContent;

        /// <summary>
        /// The demolition tab has no value here; PrepareView treats every value other than Building
        /// as Furniture.
        /// </summary>
        public enum Tab
        {
            Building,
            Furniture
        }

        private void Awake()
        {
            if (I != null && I != this)
            {
                Destroy(this);
                return;
            }

            I = this;
        }

        private void Start()
        {
            // Starting building selection opens this window via the start check, and stopping it
            // closes the window via the stop check.
            Player.SelectBuildable.AddStartTryer(TryStart_SelectBuildable);
            Player.SelectBuildable.AddStopTryer(TryStop_SelectBuildable);

            Player.DemolishBuildable.AddStartTryer(TryStart_DemolishBuildable);
            Player.DemolishBuildable.AddStopTryer(TryStop_DemolishBuildable);
            Player.DemolishBuildable.AddStartListener(On_DemolishStart);
            Player.DemolishBuildable.AddStopListener(On_DemolishStop);


            Player.PlaceObject.AddListener(OnPlacedObject);

            // The true argument also finds panels on inactive children, since the tabs hide all
            // but one of them.
            _buildingContent = GetComponentInChildren<BuildingContentController>(true);
            _buildingContent.OnPieceSelected += OnBuildingPieceSelected;
            // Builds the grids once without selecting anything, so the building grid's first full
            // rebuild happens here.
            _buildingContent.UpdateView(false);

            _furnitureContent = GetComponentInChildren<FurnitureContentController>(true);
            _furnitureContent.OnPieceSelected += OnFurnitureSelected;
            _furnitureContent.UpdateView(false);

            _destroyContent = GetComponentInChildren<DestroyBuildingContentController>(true);

            _buildingTab.Button.onClick.AddListener(OnBuildingTabClicked);
            _funitureTab.Button.onClick.AddListener(OnFurnitureTabClicked);
            _destroyTab.Button.onClick.AddListener(OnDestroyTabClicked);
        }

        public override void Open()
        {
            base.Open();
            _buildingTab.Button.Select();
            // Clicking the building tab programmatically shows that panel and selects its first
            // entry.
            _buildingTab.Button.onClick.Invoke();
        }
        public override void Close()
        {
            // Selections are cleared before the activities stop, and OpenBuildingPlan.Try(false)
            // comes last.
            OnClosed();

            Player.SelectedBuildable.Set(null);
            Player.DemolishRaycastObject.Set(null);

            Player.SelectBuildable.TryStop();
            Player.DemolishBuildable.TryStop();

            Player.OpenBuildingPlan.Try(false);
        }


        public void AddCloseListener(UnityAction callback)
        {
            _closeBtn.onClick.AddListener(callback);
        }

        public void RemoveAllCloseListeners()
        {
            this._closeBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Подготовка контента.
        /// </summary>
        /// <param name="category">Вкладка.</param>
        /// <param name="piece">Выбираемый объект.</param>
        public void PrepareView(Tab category, UltimateSurvival.Building.BuildingPiece piece)
        {
            if (category == Tab.Building)
            {
                // The tab click selects the first entry, and the explicit selection on the next
                // lines then replaces it with the requested piece.
                this._buildingTab.Button.Select();
                this._buildingTab.Button.onClick.Invoke();
                this.OnBuildingPieceSelected(piece);
            }
            else
            {
                // The grid is refreshed before the tab click, and in this branch piece must not be
                // null because its Name is read.
                this._furnitureContent.UpdateView(false);
                this._funitureTab.Button.Select();
                this._funitureTab.Button.onClick.Invoke();
                this.OnFurnitureSelected(piece);
                // Selecting the matching view raises the grid's selection callback, which sets the
                // selected buildable again from the database entry of that name.
                this._furnitureContent.SelectItemView(piece.Name);
            }
        }

        /// <summary>
        /// Открытие UI крафтинга.
        /// </summary>
        public void OnOpenCrafting()
        {
            WindowsUIConroller.I.OpenCrafting();
        }
        /// <summary>Открыть таб мебели.</summary>
        private void OnFurnitureTabClicked()
        {
            // Leaving the demolition tab stops demolition, which restores the build button.
            Player.DemolishBuildable.TryStop();
            _buildingContent.gameObject.SetActive(false);
            _destroyContent.gameObject.SetActive(false);
            _furnitureContent.gameObject.SetActive(true);
            _furnitureContent.UpdateView(true);
        }
        /// <summary>Нажата вкладка удалить.</summary>
        private void OnDestroyTabClicked()
        {
            _buildingContent.gameObject.SetActive(false);
            _furnitureContent.gameObject.SetActive(false);
            _destroyContent.gameObject.SetActive(true);
            // UpdateView(true) on this empty grid reports a null piece, but this controller does
            // not listen to that panel's selection.
            _destroyContent.UpdateView(true);
            // Called after the panel is shown; it succeeds only while building selection is
            // active, and starting clears the selected buildable.
            Player.DemolishBuildable.TryStart();
        }
        /// <summary>Открыть таб строительства.</summary>
        private void OnBuildingTabClicked()
        {
            Player.DemolishBuildable.TryStop();
            _buildingContent.gameObject.SetActive(true);
            _destroyContent.gameObject.SetActive(false);
            _furnitureContent.gameObject.SetActive(false);
            _buildingContent.UpdateView(true);

        }
        /// <summary>Закрыт UI.</summary>
        private void OnClosed()
        {
            _buildingContent.gameObject.SetActive(false);
            _furnitureContent.gameObject.SetActive(false);
        }
        /// <summary>Выбрана мебель.</summary>
        /// <param name="piece">Выбранная мебель.</param>
        private void OnFurnitureSelected(UltimateSurvival.Building.BuildingPiece piece)
        {
            Player.SelectedBuildable.Set(piece);
        }
        /// <summary>Выбрано строение.</summary>
        /// <param name="piece">Выбранное строение.</param>
        private void OnBuildingPieceSelected(UltimateSurvival.Building.BuildingPiece piece)
        {
            Player.SelectedBuildable.Set(piece);
        }

        /// <summary>Был построен объект.</summary>
        private void OnPlacedObject()
        {
            _buildingContent.UpdateView(false);
            // Placing an object can use up a placeable item, so the furniture grid is rebuilt, and
            // its first entry is selected again only when that panel is showing.
            _furnitureContent.UpdateView(_furnitureContent.gameObject.active);
        }
        private bool TryStart_SelectBuildable()
        {
            // Building selection needs the inventory closed and an equipped item with the "Allows
            // Building" property; if any check fails the start is refused and the window stays
            // shut.
            if (!InventoryController.Instance.IsClosed)
            {
                return false;
            }
            if (!Player.EquippedItem.Get())
            {
                return false;
            }
            if (!Player.EquippedItem.Get().HasProperty("Allows Building"))
            {
                return false;
            }
            // Opening the window is a side effect of an allowed start.
            this.Open();
            return true;
        }
        private bool TryStop_SelectBuildable()
        {
            // Calls the base Close instead of this class's override, because the override itself
            // calls SelectBuildable.TryStop.
            base.Close();
            return true;
        }
        private bool TryStart_DemolishBuildable()
        {
            if (!Player.SelectBuildable.Active)
            {
                return false;
            }
            return true;
        }
        private bool TryStop_DemolishBuildable()
        {
            return true;
        }


        private void On_DemolishStart()
        {
            // The old demolition target and the selected buildable are both cleared when
            // demolition starts.
            Player.DemolishRaycastObject.Set(null);
            _Demolish.gameObject.SetActive(true);
            _Build.gameObject.SetActive(false);
            Player.SelectedBuildable.Set(null);
        }
        private void On_DemolishStop()
        {
            _Demolish.gameObject.SetActive(false);
            _Build.gameObject.SetActive(true);
        }
    }
}
