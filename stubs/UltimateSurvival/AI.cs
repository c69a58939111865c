// Stand-in for UltimateSurvival (survival framework) AI: AIBrain, AISettings (detection, vitals), the GOAP Action and its actions, AIGroup, the CopyOther extension
using System.Collections.Generic;
using System.Linq;
using UltimateSurvival.AI.Goals;
using UnityEngine;
using UnityEngine.AI;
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
    /// <summary>
    /// A GOAP action: what must hold before it (Preconditions) and what it brings about (Effects). The brain runs it
    /// (Perform every frame) until its effects hold, with its activity on meanwhile.
    /// </summary>
    public class Action : ScriptableObject
    {
        private readonly StateData m_Preconditions = new StateData();
        private readonly StateData m_Effects = new StateData();

        public StateData Preconditions { get { return m_Preconditions; } }
        public StateData Effects { get { return m_Effects; } }

        /// <summary>Fills Preconditions and Effects; called once by the brain.</summary>
        public virtual void OnStart() { }

        /// <summary>True when every precondition holds in the brain's world state.</summary>
        public virtual bool CanActivate(AIBrain brain) { return brain.Holds(Preconditions); }

        /// <summary>The animal's activity that is on while this action runs; none by default.</summary>
        public virtual Activity GetActivity(AIEventHandler ai) { return null; }

        /// <summary>One frame of the action.</summary>
        public virtual void Perform(AIBrain brain) { }
    }

    /// <summary>
    /// Plans for its animal and carries the plan out: every frame it reads the world state; every think interval it
    /// recalculates its goals' priorities and runs the planner, whose plan replaces the one running; every frame it
    /// runs the plan's first action whose effects do not hold yet. A dead animal does nothing.
    /// </summary>
    public class AIBrain : AIBehaviour
    {
        [SerializeField] private List<Goal> m_Goals = new List<Goal>();
        [SerializeField] private List<Action> m_Actions = new List<Action>();
        [SerializeField] private float m_ThinkInterval = 0.5f;
        /// <summary>How far the animal looks for food (objects on the "Food" layer).</summary>
        [SerializeField] private float m_FoodRange = 50f;

        private readonly Planner m_Planner = new Planner();
        private float m_NextThink;
        private Queue<Action> m_Steps = new Queue<Action>();
        private Action m_Running;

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
            if (AI.Health.Current <= 0f && AI.Health.MaxHealth > 0f)
                return;
            Sense();
            if (Time.time >= m_NextThink)
            {
                m_NextThink = Time.time + m_ThinkInterval;
                Think();
            }
            Act();
        }

        private void Sense()
        {
            Settings.Vitals.Update(AI);
            StateData.OverrideValue("Is Hungry", Settings.Vitals.IsHungry, State);
            StateData.OverrideValue("Player in sight", Settings.Detection.HasVisibleTarget(), State);
            StateData.OverrideValue("Player in range", Settings.Detection.TargetDistance() <= Settings.MaxAttackDistance, State);
            StateData.OverrideValue("Is Player Dead", GameController.LocalPlayer.Health.Current <= 0f, State);
            NearestFood = FindFood();
            StateData.OverrideValue("Near Food", NearestFood != null && Vector3.Distance(NearestFood.position, transform.position) <= 1f, State);
        }

        /// <summary>Plans on the world state read last; logs when the goal or the plan changes.</summary>
        public void Think()
        {
            foreach (var goal in m_Goals)
                goal.RecalculatePriority(this);

            Queue<Action> plan;
            Goal goalFound;
            var before = Describe(CurrentGoal, CurrentPlan);
            if (!m_Planner.Plan(m_Goals, m_Actions, this, out plan, out goalFound))
                plan.Clear();
            CurrentGoal = goalFound;
            CurrentPlan = plan;
            m_Steps = new Queue<Action>(plan);
            var now = Describe(CurrentGoal, CurrentPlan);
            if (now != before)
                Debug.Log("[AIBrain] " + name + ": " + now);
        }

        /// <summary>Skips the actions whose effects hold; switches the activities when the running action changes.</summary>
        private void Act()
        {
            while (m_Steps.Count > 0 && Holds(m_Steps.Peek().Effects))
                m_Steps.Dequeue();
            var step = m_Steps.Count > 0 ? m_Steps.Peek() : null;
            if (step != m_Running)
            {
                m_Running?.GetActivity(AI)?.ForceStop();
                step?.GetActivity(AI)?.TryStart();
                m_Running = step;
            }
            step?.Perform(this);
        }

        /// <summary>True when every entry holds in the world state (values compared as strings).</summary>
        public bool Holds(StateData wanted)
        {
            foreach (var p in wanted.m_Dictionary)
            {
                object value;
                if (!State.m_Dictionary.TryGetValue(p.Key, out value) || value.ToString() != p.Value.ToString())
                    return false;
            }
            return true;
        }

        /// <summary>The nearest food within the food range, or null, as sensed this frame.</summary>
        public Transform NearestFood { get; private set; }

        private Transform FindFood()
        {
            return Physics.OverlapSphere(transform.position, m_FoodRange, 1 << LayerMask.NameToLayer("Food"))
                .Select(c => c.transform).OrderBy(f => Vector3.Distance(f.position, transform.position)).FirstOrDefault();
        }

        /// <summary>One frame's walk towards the point at the settings' speed, over the ground the NavMesh gives.</summary>
        public void MoveTowards(Vector3 point)
        {
            var way = new Vector3(point.x - transform.position.x, 0f, point.z - transform.position.z);
            NavMeshHit hit;
            if (NavMesh.SamplePosition(transform.position + way.normalized * Mathf.Min(Settings.MoveSpeed * Time.deltaTime, way.magnitude), out hit, 1f, NavMesh.AllAreas))
                transform.position = hit.position;
        }

        private static string Describe(Goal goal, Queue<Action> plan)
        {
            return goal == null ? "no plan" : "goal " + goal.GetType().Name + ", plan " + string.Join(", ", plan.Select(a => a.GetType().Name));
        }
    }

    /// <summary>What the animal senses, its hunger, its speed and its attack (damage and reach from the animals config, interval).</summary>
    public class AISettings : AIBehaviour
    {
        [SerializeField] private EntityDetection m_Detection = new EntityDetection();
        [SerializeField] private EntityVitalsAI m_Vitals = new EntityVitalsAI();
        [SerializeField] private float m_HitDamage;
        [SerializeField] private float m_MaxAttackDistance = 2f;
        [SerializeField] private float m_AttackInterval = 1f;
        [SerializeField] private float m_MoveSpeed = 5f;

        public EntityDetection Detection { get { m_Detection.Self = transform; return m_Detection; } }
        public EntityVitalsAI Vitals { get { return m_Vitals; } }
        public float HitDamage { get { return m_HitDamage; } }
        public float MaxAttackDistance { get { return m_MaxAttackDistance; } }
        public float AttackInterval { get { return m_AttackInterval; } }
        public float MoveSpeed { get { return m_MoveSpeed; } }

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

        public override void Perform(AIBrain brain)
        {
            if (brain.NearestFood != null)
                brain.MoveTowards(brain.NearestFood.position);
        }
    }

    /// <summary>Eats once near food: fed now.</summary>
    public class Eat : Action
    {
        public override void OnStart()
        {
            Preconditions.Add("Near Food", true);
            Effects.Add("Is Hungry", false);
        }

        public override void Perform(AIBrain brain) { brain.AI.LastFedTime.Set(Time.time); }
    }

    /// <summary>Runs out of the player's sight.</summary>
    public class RunAway : Action
    {
        public override void OnStart() { Effects.Add("Player in sight", false); }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.Detection.HasTarget(); }

        public override Activity GetActivity(AIEventHandler ai) { return ai.RunAway; }

        public override void Perform(AIBrain brain)
        {
            var at = brain.transform.position;
            brain.MoveTowards(at + (at - GameController.LocalPlayer.transform.position));
        }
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

        public override Activity GetActivity(AIEventHandler ai) { return ai.Chase; }

        public override void Perform(AIBrain brain) { brain.MoveTowards(GameController.LocalPlayer.transform.position); }
    }

    /// <summary>Hits the player in reach for the settings' damage (through the player's ChangeHealth), once per attack interval.</summary>
    public class AttackPlayer : Action
    {
        private float m_NextHit;

        public override void OnStart()
        {
            Preconditions.Add("Player in range", true);
            Effects.Add("Is Player Dead", true);
        }

        public override bool CanActivate(AIBrain brain) { return brain.Settings.HitDamage > 0 && base.CanActivate(brain); }

        public override Activity GetActivity(AIEventHandler ai) { return ai.Attack; }

        public override void Perform(AIBrain brain)
        {
            var settings = brain.Settings;
            if (Time.time < m_NextHit || settings.Detection.TargetDistance() > settings.MaxAttackDistance)
                return;
            m_NextHit = Time.time + settings.AttackInterval;
            GameController.LocalPlayer.ChangeHealth.Try(new HealthEventData(-settings.HitDamage));
        }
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
