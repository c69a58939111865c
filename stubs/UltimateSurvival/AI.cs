// Stand-in for UltimateSurvival (survival framework) AI: AIBrain, AISettings (detection, vitals), the GOAP Action and its actions, AIGroup, the CopyOther extension
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival.AI.Goals;
using UnityEngine;
using Velnotia;
using Velnotia.Dto.Animal;

namespace UltimateSurvival
{
    public static class ListExtensions
    {
        /// <summary>A shallow copy.</summary>
        public static List<T> CopyOther<T>(this List<T> list)
        {
            return new List<T>(list);
        }
    }
}

namespace UltimateSurvival.AI
{
    /// <summary>A GOAP action: what must hold before it (Preconditions) and what it brings about (Effects).</summary>
    public class Action : ScriptableObject
    {
        private readonly StateData m_Preconditions = new StateData();
        private readonly StateData m_Effects = new StateData();

        public StateData Preconditions { get { return m_Preconditions; } }
        public StateData Effects { get { return m_Effects; } }

        /// <summary>Fills Preconditions and Effects; called once by the brain.</summary>
        public virtual void OnStart() { }

        /// <summary>True when every precondition holds in the brain's world state.</summary>
        public virtual bool CanActivate(AIBrain brain)
        {
            foreach (var p in Preconditions.m_Dictionary)
            {
                object value;
                if (!brain.State.m_Dictionary.TryGetValue(p.Key, out value) || value.ToString() != p.Value.ToString())
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Plans for its animal: every think interval it reads the world state, recalculates its goals' priorities and
    /// runs the planner; it keeps the chosen goal and plan.
    /// </summary>
    public class AIBrain : AIBehaviour
    {
        [SerializeField] private List<Goal> m_Goals = new List<Goal>();
        [SerializeField] private List<Action> m_Actions = new List<Action>();
        [SerializeField] private float m_ThinkInterval = 0.5f;

        private readonly Planner m_Planner = new Planner();
        private float m_NextThink;

        public AISettings Settings { get; private set; }
        public StateData State { get; } = new StateData();
        public Goal CurrentGoal { get; private set; }
        public Queue<Action> CurrentPlan { get; private set; } = new Queue<Action>();

        private void Awake()
        {
            Settings = GetComponent<AISettings>();
            // Goals and actions are assets: each brain works on its own copies.
            m_Goals = m_Goals.Select(Instantiate).ToList();
            m_Actions = m_Actions.Select(Instantiate).ToList();
            m_Goals.ForEach(g => g.OnStart());
            m_Actions.ForEach(a => a.OnStart());
            AnimalEnabler.I.StartTracking(gameObject);
        }

        private void OnDestroy()
        {
            AnimalEnabler.I.StopTracking(gameObject);
        }

        private void Update()
        {
            if (Time.time < m_NextThink)
                return;
            m_NextThink = Time.time + m_ThinkInterval;
            Think();
        }

        /// <summary>Reads the world state, then plans; logs when the goal or the plan changes.</summary>
        public void Think()
        {
            Settings.Vitals.Update(AI);
            StateData.OverrideValue("Is Hungry", Settings.Vitals.IsHungry, State);
            StateData.OverrideValue("Player in sight", Settings.Detection.HasVisibleTarget(), State);
            StateData.OverrideValue("Player in range", Settings.Detection.TargetDistance() <= Settings.MaxAttackDistance, State);

            foreach (var goal in m_Goals)
                goal.RecalculatePriority(this);

            Queue<Action> plan;
            Goal goalFound;
            var before = Describe(CurrentGoal, CurrentPlan);
            if (!m_Planner.Plan(m_Goals, m_Actions, this, out plan, out goalFound))
                plan.Clear();
            CurrentGoal = goalFound;
            CurrentPlan = plan;
            var now = Describe(CurrentGoal, CurrentPlan);
            if (now != before)
                Debug.Log("[AIBrain] " + name + ": " + now);
        }

        private static string Describe(Goal goal, Queue<Action> plan)
        {
            return goal == null ? "no plan" : "goal " + goal.GetType().Name + ", plan " + string.Join(", ", plan.Select(a => a.GetType().Name));
        }
    }

    /// <summary>What the animal senses, its hunger, and its attack (damage and reach, from the animals config).</summary>
    public class AISettings : AIBehaviour
    {
        [SerializeField] private EntityDetection m_Detection = new EntityDetection();
        [SerializeField] private EntityVitalsAI m_Vitals = new EntityVitalsAI();
        [SerializeField] private float m_HitDamage;
        [SerializeField] private float m_MaxAttackDistance = 2f;

        public EntityDetection Detection { get { m_Detection.Self = transform; return m_Detection; } }
        public EntityVitalsAI Vitals { get { return m_Vitals; } }
        public float HitDamage { get { return m_HitDamage; } }
        public float MaxAttackDistance { get { return m_MaxAttackDistance; } }

        public void Init(AnimalDto dto)
        {
            m_HitDamage = dto.HitDamage;
            m_MaxAttackDistance = dto.MaxAttackDistance;
        }
    }

    /// <summary>The local player is the target: detected within hearing range, visible within view range.</summary>
    [System.Serializable]
    public class EntityDetection
    {
        [SerializeField] private float m_HearingRange = 30f;
        [SerializeField] private float m_ViewRange = 20f;

        internal Transform Self;

        public float TargetDistance()
        {
            var player = GameController.LocalPlayer;
            return player == null || !player.gameObject.activeInHierarchy || player.Health.Current <= 0 && player.Health.MaxHealth > 0
                ? float.PositiveInfinity
                : Vector3.Distance(Self.position, player.transform.position);
        }

        public bool HasTarget() { return TargetDistance() <= m_HearingRange; }

        public bool HasVisibleTarget() { return TargetDistance() <= m_ViewRange; }
    }

    /// <summary>The animal gets hungry when it has not fed for the hunger interval.</summary>
    [System.Serializable]
    public class EntityVitalsAI
    {
        [SerializeField] private float m_HungerInterval = 60f;

        public bool IsHungry { get; private set; }

        internal void Update(AIEventHandler ai)
        {
            if (ai != null)
            {
                ai.IsHungry.Set(Time.time - ai.LastFedTime.Get() > m_HungerInterval);
                IsHungry = ai.IsHungry.Get();
            }
        }
    }
}

namespace UltimateSurvival.AI.Actions
{
    /// <summary>A hungry animal walks to food: brings it near food.</summary>
    public class GoToFood : Action
    {
        public override void OnStart() { Effects.Add("Near Food", true); }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.Vitals.IsHungry; }
    }

    /// <summary>Eats once near food.</summary>
    public class Eat : Action
    {
        public override void OnStart()
        {
            Preconditions.Add("Near Food", true);
            Effects.Add("Is Hungry", false);
        }
    }

    /// <summary>Runs out of the player's sight.</summary>
    public class RunAway : Action
    {
        public override void OnStart() { Effects.Add("Player in sight", false); }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.Detection.HasTarget(); }
    }

    /// <summary>Closes in on a visible player; only an animal that deals damage does.</summary>
    public class ChasePlayer : Action
    {
        public override void OnStart()
        {
            Preconditions.Add("Player in sight", true);
            Effects.Add("Player in range", true);
        }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.HitDamage > 0 && base.CanActivate(brain); }
    }

    /// <summary>Hits the player in reach.</summary>
    public class AttackPlayer : Action
    {
        public override void OnStart()
        {
            Preconditions.Add("Player in range", true);
            Effects.Add("Is Player Dead", true);
        }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.HitDamage > 0 && base.CanActivate(brain); }
    }
}

namespace UltimateSurvival.ProceduralGeneration
{
    /// <summary>Spawns its members at the start, each at a point the subclass picks.</summary>
    public class AIGroup : MonoBehaviour
    {
        [SerializeField] private GameObject[] m_Prefabs = new GameObject[0];
        [SerializeField] private int m_Count = 1;

        public List<GameObject> Members { get; } = new List<GameObject>();

        protected virtual void Start()
        {
            for (int i = 0; i < m_Count && m_Prefabs.Length > 0; i++)
            {
                var member = Instantiate(m_Prefabs[i % m_Prefabs.Length], GetRandomSpawnPoint(), Quaternion.identity);
                member.name = m_Prefabs[i % m_Prefabs.Length].name + (i + 1);
                Members.Add(member);
            }
        }

        protected virtual Vector3 GetRandomSpawnPoint()
        {
            return transform.position;
        }
    }
}
