// Stand-in for UltimateSurvival (survival framework) world parts: GameController's clock and camera config, TimeOfDay/DayState, HitBox, EnvironmentElementSpawner, StandardAssets.DOF/ColorCorrection
using UnityEngine;

namespace UltimateSurvival
{
    public partial class GameController
    {
        [SerializeField] private CameraConfigDataHolder m_CameraConfigDataHolder;

        /// <summary>Time of day, 0..1 (0.5 is noon); TimeOfDay advances it.</summary>
        public static Value<float> NormalizedTime = new Value<float>(0.5f);

        public CameraConfigDataHolder CameraConfigDataHolder { get { return m_CameraConfigDataHolder; } }
    }

    public enum DayState { Day, Night }

    /// <summary>The day/night clock: a full day lasts m_DayDuration seconds; day runs from 6:00 to 20:00.</summary>
    public class TimeOfDay : MonoSingleton<TimeOfDay>
    {
        [SerializeField] private float m_DayDuration = 1440f;
        [SerializeField, Range(0f, 1f)] private float m_StartTime = 0.5f;

        public Value<DayState> State = new Value<DayState>(DayState.Day);

        private void Awake()
        {
            GameController.NormalizedTime.Set(m_StartTime);
            UpdateState();
        }

        private void Update()
        {
            GameController.NormalizedTime.Set((GameController.NormalizedTime.Get() + Time.deltaTime / m_DayDuration) % 1f);
            UpdateState();
        }

        private void UpdateState()
        {
            var hour = GameController.NormalizedTime.Get() * 24f;
            State.Set(hour >= 6f && hour < 20f ? DayState.Day : DayState.Night);
        }
    }

    /// <summary>The part of an entity that takes hits; auto-aim looks for these.</summary>
    public class HitBox : MonoBehaviour, IOverlappedObject
    {
        [SerializeField] private bool m_CanBeAimed = true;

        private EntityEventHandler m_Parent;

        public bool CanBeAimed { get { return m_CanBeAimed; } }

        public EntityEventHandler ParentEntity
        {
            get { return m_Parent ? m_Parent : (m_Parent = GetComponentInParent<EntityEventHandler>()); }
        }

        /// <summary>Passes the hit to the owner's health (a negative delta is damage).</summary>
        public void Hit(float damage)
        {
            ParentEntity.ChangeHealth.Try(new HealthEventData(-damage));
        }

        public bool CanBeOverlapped() { return enabled && gameObject.activeInHierarchy && ParentEntity.Health.Current > 0; }
        public GameObject GameObject() { return gameObject; }
        public Vector3 HitPivotPoint() { return transform.position; }
        public Vector3 HitPivotNormal() { return transform.forward; }
        public string Name() { return ParentEntity.name; }
    }

    public static class EnvironmentElementSpawner
    {
        /// <summary>The mask of the ground layer ("TerrainLayer").</summary>
        public static int GetTerrainMask()
        {
            return 1 << LayerMask.NameToLayer("TerrainLayer");
        }
    }
}

namespace UltimateSurvival.StandardAssets
{
    /// <summary>Depth-of-field blur image effect (nothing is rendered here: only its switch).</summary>
    public class DOF : MonoBehaviour { }

    /// <summary>Colour-correction image effect (only its switch).</summary>
    public class ColorCorrection : MonoBehaviour { }
}
