// Stand-in for UltimateSurvival (survival framework): the player's name, EntityVitals, GenericVitals, PlayerVitals, EntityDeathHandler, PlayerDeathHandler, StatRegenData, StatMessageType, SoundPlayer, ItemSelectionMethod
using System;
using System.Collections;
using System.Collections.Generic;
using UltimateSurvival.GUISystem;
using UnityEngine;
using Velnotia.Core;
using Velnotia.Dto.Player;
using Velnotia.Storage;

namespace UltimateSurvival
{
    public partial class PlayerEventHandler
    {
        /// <summary>The nickname: the saved RpgData value itself.</summary>
        public PersistedValue<string> Name = RpgData.Name;
    }

    /// <summary>Answers the entity's ChangeHealth: applies the delta within 0..max; reaching 0 sends Death.</summary>
    public class EntityVitals : EntityBehaviour
    {
        /// <summary>The change actually applied by the last successful try.</summary>
        protected float _lastHealthDelta;
        /// <summary>The share of damage taken off (0..1).</summary>
        [SerializeField] protected float m_Resistance;

        /// <summary>An animal's health and resistance from the animals config.</summary>
        public void Init(Velnotia.Dto.Animal.AnimalDto dto)
        {
            Entity.Health.MaxHealth = dto.MaxHealth;
            m_Resistance = dto.Resistance;
        }

        protected virtual void Awake()
        {
            Entity.ChangeHealth.SetTryer(Try_ChangeHealth);
        }

        /// <summary>Fails for the dead.</summary>
        protected virtual bool Try_ChangeHealth(HealthEventData data)
        {
            var health = Entity.Health;
            if (health.Current <= 0f)
                return false;
            var before = health.Current;
            health.Current = Mathf.Clamp(before + (data.Delta < 0f ? data.Delta * (1f - m_Resistance) : data.Delta), 0f, health.MaxHealth);
            _lastHealthDelta = health.Current - before;
            if (health.Current <= 0f)
                Entity.Death.Send();
            return true;
        }
    }

    public class GenericVitals : EntityVitals { }

    /// <summary>
    /// The player's vitals as the config says: health regeneration, damage lessened by the defence, and hunger and thirst falling at their
    /// rates per second, each kept within 0..100. An empty one hurts by its damage every period and shows its stat
    /// message.
    /// </summary>
    public class PlayerVitals : RegenerativeVitals
    {
        [SerializeField] private StatsMessageController m_StatsMessage;

        private float m_NextHungerDamage;
        private float m_NextThirstDamage;

        private PlayerEventHandler Player { get { return (PlayerEventHandler)Entity; } }

        protected override void Awake()
        {
            base.Awake();
            var regen = AppModel.GameState.PlayerConfig.HealthRegeneration;
            m_HealthRegeneration = new StatRegenData(regen.IsEnabled, regen.Pause, regen.Speed);
            // The worn clothes' defence takes its percentage off the damage taken.
            Player.Defense.AddChangeListener(() => m_Resistance = Player.Defense.Get() / 100f);
        }

        /// <summary>Waits until PlayerStats has restored the saved values.</summary>
        protected override void Update()
        {
            if (!Player.IsStatsInited)
                return;
            base.Update();
            var config = AppModel.GameState.PlayerConfig;
            Deplete(Player.Hunger, config.HungerDepletion, ref m_NextHungerDamage, StatMessageType.Hunger);
            Deplete(Player.Thirst, config.ThirstDepletion, ref m_NextThirstDamage, StatMessageType.Thirst);
        }

        private void Deplete(PersistedValue<float> stat, DepletionDto depletion, ref float nextDamage, StatMessageType type)
        {
            if (stat.Get() > 0f)
            {
                stat.Set(Mathf.Clamp(stat.Get() - depletion.DepletionRate * Time.deltaTime, 0f, 100f));
                nextDamage = Time.time + depletion.DamagePeriod;
                return;
            }
            if (Time.time < nextDamage)
                return;
            nextDamage = Time.time + depletion.DamagePeriod;
            if (Entity.ChangeHealth.Try(new HealthEventData(-depletion.Damage)) && m_StatsMessage != null)
                m_StatsMessage.Show(type, Color.red);
        }
    }

    /// <summary>Subscribes to the entity's Death: shows what the entity leaves (e.g. a body's loot), destroys the object when so set.</summary>
    public class EntityDeathHandler : EntityBehaviour
    {
        [SerializeField] protected bool m_destroyOnDeath;
        [SerializeField] private GameObject m_EnableOnDeath;

        protected virtual void Awake()
        {
            Entity.Death.AddListener(On_Death);
        }

        protected virtual void On_Death()
        {
            if (m_EnableOnDeath != null)
                m_EnableOnDeath.SetActive(true);
            if (m_destroyOnDeath)
                Destroy(gameObject);
        }
    }

    /// <summary>
    /// The player's death: after the respawn delay the player comes back at the start point with full health and
    /// vitals, and the entity's Respawn is sent (true: at the start point).
    /// </summary>
    public class PlayerDeathHandler : EntityDeathHandler
    {
        [SerializeField] private float m_RespawnDelay = 5f;

        private Vector3 m_StartPoint;

        private void Start()
        {
            m_StartPoint = transform.position;
        }

        protected override void On_Death()
        {
            base.On_Death();
            StartCoroutine(C_Respawn());
        }

        private IEnumerator C_Respawn()
        {
            yield return new WaitForSeconds(m_RespawnDelay);
            var player = (PlayerEventHandler)Entity;
            transform.position = m_StartPoint;
            player.Health.Current = player.Health.MaxHealth;
            player.Hunger.Set(100f);
            player.Thirst.Set(100f);
            player.Stamina.Set(100f);
            player.Respawn.Send(true);
        }
    }

    /// <summary>Regeneration at a speed per second, paused for a while after each Pause().</summary>
    [Serializable]
    public class StatRegenData
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private float m_Pause = 2f;
        [SerializeField] private float m_Speed = 1f;

        private float m_PausedUntil;

        public StatRegenData(bool enabled, float pause, float speed)
        {
            m_Enabled = enabled;
            m_Pause = pause;
            m_Speed = speed;
        }

        public bool CanRegenerate { get { return m_Enabled && Time.time >= m_PausedUntil; } }

        /// <summary>The amount for this frame.</summary>
        public float RegenDelta { get { return m_Speed * Time.deltaTime; } }

        public void Pause()
        {
            m_PausedUntil = Time.time + m_Pause;
        }
    }

    public enum StatMessageType { Hunger, Thirst }

    public enum ItemSelectionMethod { RandomlyButExcludeLast }

    /// <summary>A set of clips, one of which is played on the given source.</summary>
    [Serializable]
    public class SoundPlayer
    {
        [SerializeField] private List<AudioClip> m_Sounds = new List<AudioClip>();

        private int m_Last = -1;

        /// <summary>A random clip, other than the last one played when there are several.</summary>
        public void Play(ItemSelectionMethod method, AudioSource source, float volume)
        {
            if (source == null || m_Sounds.Count == 0)
                return;
            int index = UnityEngine.Random.Range(0, m_Sounds.Count);
            if (m_Sounds.Count > 1 && index == m_Last)
                index = (index + 1) % m_Sounds.Count;
            m_Last = index;
            source.PlayOneShot(m_Sounds[index], volume);
        }
    }
}
