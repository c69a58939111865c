// Stand-in for UltimateSurvival (survival framework): the player's autocraft, walking and tool-use members, MineableObject, and PlayerToolUse (walking, mining, attacking, tool wear, the autocraft button)
using System.Linq;
using UnityEngine;
using Velnotia.Core;
using Velnotia.UI;

namespace UltimateSurvival
{
    public partial class PlayerEventHandler
    {
        public Activity Autocraft = new Activity();
        public Value<InteractableObject> AutocraftObject = new Value<InteractableObject>(null);
        public Value<HitBox> AutocraftEnemy = new Value<HitBox>(null);
        /// <summary>Viewport offset of the autocraft target from the screen centre; the view turns by its x.</summary>
        public Value<Vector2> AutocraftObjectShift = new Value<Vector2>(Vector2.zero);
        /// <summary>Picks the resource to gather (with a tool in hand); fails when none is and no enemy is targeted.</summary>
        public Attempt UpdateAutocraftObject = new Attempt();
        public Value<bool> ViewLocked = new Value<bool>(false);
        /// <summary>Joystick input: (0, 1) walks forward.</summary>
        public Value<Vector2> MovementInput = new Value<Vector2>(Vector2.zero);
        public Attempt MineOnce = new Attempt();
        public Attempt AttackOnce = new Attempt();
        public Attempt AttackContinuously = new Attempt();
        /// <summary>Sent when the equipped tool wears out.</summary>
        public Message DestroyEquippedItem = new Message();
    }

    /// <summary>A tree or rock: its health and reward come from mineableConfig by name; each hit may give its reward.</summary>
    public class MineableObject : InteractableObject
    {
        [SerializeField] private string m_ConfigName;

        private Velnotia.Dto.Mineable.MineableDto Config
        {
            get { return AppModel.GameState.MineableConfig.Mineables.FirstOrDefault(x => x.Name == m_ConfigName); }
        }

        public EntityEventHandler Entity { get { return GetComponent<EntityEventHandler>(); } }

        protected override void Start()
        {
            Entity.Health.MaxHealth = Config.Health;
        }

        /// <summary>Interacting with a resource mines it once.</summary>
        public override void OnInteract(PlayerEventHandler player, FPManager fpManager)
        {
            player.MineOnce.Try();
        }

        /// <summary>Takes the damage (less its resistance) and hands out each reward by its chance.</summary>
        public void Mine(float damage)
        {
            var config = Config;
            foreach (var reward in config.Reward)
            {
                int added;
                if (Random.value < reward.Chance)
                    InventoryController.Instance.AddItemToCollection(reward.ItemName, reward.ItemCount, "Pocket", out added);
            }
            Entity.ChangeHealth.Try(new HealthEventData(-damage * (1f - config.Resistance)));
        }

        public override EntityEventHandler EntityVitals() { return Entity; }
        public override string Name() { return m_ConfigName; }
        public override bool CanBeOverlapped() { return base.CanBeOverlapped() && Entity.Health.Current > 0; }
    }

    /// <summary>
    /// Walks the player by MovementInput (turning the view toward AutocraftObjectShift), swings the equipped tool
    /// (MineOnce on the resource looked at, AttackOnce on the hit box looked at), once per the tool's time between
    /// attacks (meleesConfig); each swing wears the tool, and a worn-out tool is destroyed. The Autocraft button
    /// switches autocraft, which gathers the nearest resource.
    /// </summary>
    public class PlayerToolUse : PlayerBehaviour
    {
        [SerializeField] private float m_WalkSpeed = 4f;
        [SerializeField] private float m_TurnSpeed = 180f;
        [SerializeField] private float m_WearPerUse = 5f;
        [SerializeField] private float m_SearchRadius = 25f;

        private float m_NextUse;
        private bool m_ButtonOn;

        private void Awake()
        {
            Player.MineOnce.SetTryer(() => Use(true));
            Player.AttackOnce.SetTryer(() => Use(false));
            Player.UpdateAutocraftObject.SetTryer(Try_UpdateAutocraftObject);
            Player.Autocraft.AddStartTryer(() => Player.Health.Current > 0);
            Player.Autocraft.AddStartListener(() => { Debug.Log("[Autocraft] on"); Player.UpdateAutocraftObject.Try(); });
            Player.Autocraft.AddStopListener(() => { Debug.Log("[Autocraft] off"); Player.MovementInput.Set(Vector2.zero); });
        }

        private void Update()
        {
            // The button switches autocraft when it changes; autocraft may also stop by itself.
            var on = GameController.InputManager.GetButton("Autocraft");
            if (on != m_ButtonOn && on)
                Player.Autocraft.TryStart();
            else if (on != m_ButtonOn)
                Player.Autocraft.ForceStop();
            m_ButtonOn = on;

            var t = transform;
            if (Player.Autocraft.Active)
                t.rotation = Quaternion.Euler(0, t.eulerAngles.y + Mathf.Clamp(Player.AutocraftObjectShift.Get().x * 2f, -1f, 1f) * m_TurnSpeed * Time.deltaTime, 0);
            var move = Player.MovementInput.Get();
            t.position += (t.forward * move.y + t.right * move.x) * (m_WalkSpeed * Time.deltaTime);
        }

        private bool Try_UpdateAutocraftObject()
        {
            // Gathering needs a tool in hand: with none (a broken one) no resource is picked.
            var nearest = Player.EquippedItem.Get() == null ? null : Physics.OverlapSphere(transform.position, m_SearchRadius).Select(x => x.GetComponentInParent<MineableObject>())
                .Where(x => x != null && x.CanBeOverlapped())
                .OrderBy(x => Vector3.Distance(x.transform.position, transform.position)).FirstOrDefault();
            Player.AutocraftObject.Set(nearest);
            var enemy = Player.AutocraftEnemy.Get();
            return nearest != null || enemy != null && enemy.CanBeOverlapped();
        }

        /// <summary>One swing of the equipped tool (bare hands without one) at what the player looks at.</summary>
        private bool Use(bool mine)
        {
            var target = Player.RaycastData.Get();
            var resource = target != null ? target.GameObject.GetComponent<MineableObject>() : null;
            if (Time.time < m_NextUse || (mine ? resource == null : target == null || !target.ObjectIsHitBox))
                return false;
            var tool = Player.EquippedItem.Get();
            var melees = AppModel.GameState.MeleesConfig.Melees;
            var melee = melees.FirstOrDefault(x => x.Name == (tool != null ? tool.Name : "BareHands")) ?? melees.First(x => x.Name == "BareHands");
            m_NextUse = Time.time + melee.TimeBetweenAttacks;
            if (mine)
                resource.Mine(melee.DamagePerHit);
            else
                target.HitBoxObject.Hit(melee.DamagePerHit);
            var entity = mine ? resource.Entity : target.HitBoxObject.ParentEntity;
            Debug.Log("[" + (mine ? "Mine" : "Attack") + "] " + entity.name + " hit for " + melee.DamagePerHit + ", health " + entity.Health.Current);
            Wear(tool);
            return true;
        }

        private void Wear(SavableItem tool)
        {
            var durability = tool != null ? tool.GetPropertyValue("Durability") : null;
            if (durability == null)
                return;
            var value = durability.Float;
            value.Current = Mathf.Max(0f, value.Current - m_WearPerUse);
            durability.SetValue(ItemProperty.Type.Float, value);
            // Tells the tool's slot that the item changed.
            tool.CurrentInStack = tool.CurrentInStack;
            if (value.Current > 0f)
                return;
            Debug.Log("[Tool] " + tool.Name + " broke");
            CharacterUIController.I.UpdateMainTool(null, true);
            Player.DestroyEquippedItem.Send();
        }
    }
}
