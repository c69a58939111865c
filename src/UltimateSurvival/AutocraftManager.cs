/*
 * Drives the player automatically while autocraft is active. Each physics step it looks for
 * enemies in a sphere around the camera and picks the closest usable one, then steers toward it
 * and attacks when the raycast lands on that entity. With no usable enemy, it walks toward the
 * stored autocraft object, then starts interacting or mines once the raycast hits it. Steering
 * never moves the transform: it writes a viewport shift and movement input. Listeners registered
 * in Start reset the state when autocraft stops, the tool breaks, the raycast target is lost or
 * the player dies.
 */
using Velnotia;
using UnityEngine;
using UnityLogger;

namespace UltimateSurvival
{
    public class AutocraftManager : PlayerBehaviour
    {
        /// <summary>
        /// Radius of the enemy search sphere, and also the starting minimum distance, so an enemy
        /// at or beyond this distance from the player is never chosen.
        /// </summary>
        [SerializeField] private float      m_enemyRadius = 15;
        /// <summary>
        /// Distance from CameraPoint to the target pivot at or below which forward movement stops.
        /// </summary>
        [SerializeField] private float      m_AutoAttackDistance = 1;
        [SerializeField] private Camera     m_WorldCamera;
        [SerializeField] private LayerMask  m_enemyLayer;

        /// <summary>
        /// Viewport coordinates (0.5, 0.5), the middle of the screen.
        /// </summary>
        private static readonly Vector2 SCREEN_CENTER = Vector2.one * 0.5f;
        private static readonly Vector2 MOVE_FORWARD = new Vector2(0, 1);

        private static ILog Log = LogManager.GetLogger(nameof(AutocraftManager));

        /// <summary>
        /// The Vector2 converts to a Vector3 with z 0, so this is the viewport center at zero
        /// distance from the camera.
        /// </summary>
        private Vector3 CameraPoint
        {
            get { return m_WorldCamera.ViewportToWorldPoint(SCREEN_CENTER); }
        }

        /// <summary>
        /// Distance from the camera down to the terrain, measured once in Start; SimulateFakedInput
        /// uses it to lift targets to camera height above the ground.
        /// </summary>
        private float _defaultCameraHeight;



        private void Start()
        {
            Player.Autocraft.AddStopListener(On_AutocraftStop);
            Player.RaycastData.AddChangeListener(On_RaycastChanged);
            Player.DestroyEquippedItem.AddListener(On_ToolBroken);
            Player.Death.AddListener(On_PlayerDeath);

            RaycastHit hit;
            // Casts straight down against terrain only, limited to the camera's world y.
            Physics.Raycast(CameraPoint, Vector3.down, out hit, CameraPoint.y, EnvironmentElementSpawner.GetTerrainMask());
            _defaultCameraHeight = hit.distance;
        }

        private void On_PlayerDeath()
        {
            Player.Autocraft.ForceStop();
        }

        private void On_ToolBroken()
        {
            // A broken tool ends the current interaction; autocraft continues only if another
            // autocraft object can be found.
            if (Player.Autocraft.Active)
            {
                if (!Player.UpdateAutocraftObject.Try())
                {
                    Player.Autocraft.ForceStop();
                }

                Player.Interact.ForceStop();
            }
        }

        private void On_RaycastChanged()
        {
            if (Player.Autocraft.Active)
            {
                // Reacts only when the raycast lost its hit or there is no autocraft object; a
                // raycast that moves to a different object is left alone here.
                if(Player.RaycastData.Get() == null || Player.AutocraftObject.Get() == null)
                {
                    if (!Player.UpdateAutocraftObject.Try())
                    {
                        Player.Autocraft.ForceStop();
                    }

                    Player.Interact.ForceStop();
                }
            }
        }

        private void On_AutocraftStop()
        {
            // Clears the target, unlocks the view and ends any ongoing interaction.
            Player.AutocraftObject.Set(null);
            Player.ViewLocked.Set(false);

            Player.Interact.ForceStop();
        }

        private void FixedUpdate()
        {
            // Cleared only when an enemy qualifies, which gives enemies priority over the
            // autocraft object within one step.
            bool target_not_found = true;

            if (Player.Autocraft.Active)
            {
                var enemies = Physics.OverlapSphere(CameraPoint, m_enemyRadius, m_enemyLayer, QueryTriggerInteraction.Ignore);

                if(enemies.Length != 0)
                {
                    target_not_found = false;

                    // The current enemy is kept while it can still be overlapped; a new search
                    // runs only when there is none or it became unusable.
                    if (Player.AutocraftEnemy.Get() == null ||
                        !Player.AutocraftEnemy.Get().CanBeOverlapped())
                    {
                        HitBox closest_enemy = null;
                        // Example with radius 15: enemies at player distances 12 and then 8 give
                        // 8; one at 16 is skipped even if its collider lies inside the sphere,
                        // because the sphere is centered on the camera.
                        float min_range = m_enemyRadius;

                        for (int i = 0; i < enemies.Length; i++)
                        {
                            if (enemies[i] == null)
                                continue;

                            var enemy_component = enemies[i].GetComponent<HitBox>();

                            float _dist = Vector3.Distance(Player.transform.position, enemies[i].gameObject.transform.position);
                            if (_dist < min_range &&
                                enemy_component.CanBeOverlapped() &&
                                enemy_component.CanBeAimed
                                    )
                            {
                                closest_enemy = enemy_component;
                                min_range = _dist;
                            }
                        }

                        // Null when nothing qualifies, which makes the step fall through to the
                        // autocraft object branch.
                        Player.AutocraftEnemy.Set(closest_enemy);
                    }

                    if (Player.AutocraftEnemy.Get() != null)
                    {
                        // Attacks only when the raycast hits a hit box of the same parent entity
                        // as the chosen enemy, so any of that entity's hit boxes counts.
                        if (Player.RaycastData.Get() != null &&
                            Player.RaycastData.Get().ObjectIsHitBox &&
                            Player.AutocraftEnemy.Get().ParentEntity.gameObject == Player.RaycastData.Get().HitBoxObject.ParentEntity.gameObject)
                        {
                            // first try try to unlock continuous attack from upgrade
                            if (!Player.AttackContinuously.Try())
                            {
                                // when that not possible try attack once
                                Player.AttackOnce.Try();
                            }
                        }

                        // Interaction is stopped on every step while an enemy is targeted, and
                        // steering toward the enemy continues even while attacking.
                        Player.Interact.ForceStop();
                        SimulateFakedInput(Player.AutocraftEnemy.Get());
                    }
                    else
                    {
                        target_not_found = true;
                    }
                }


                if(target_not_found && Player.AutocraftObject.Get() != null)
                {
                    var autocraft_overlapped = Player.AutocraftObject.Get();


                    if (Player.RaycastData.Get() != null &&
                        Player.RaycastData.Get().GameObject == autocraft_overlapped.gameObject)
                    {
                        // Stands still while the raycast is on the object: the first step starts
                        // the interaction, and each later step mines once while it stays active.
                        Player.MovementInput.Set(Vector2.zero);

                        if (Player.Interact.Active)
                        {
                            Player.MineOnce.Try();
                        }
                        else
                        {
                            Player.Interact.TryStart();
                        }
                    }
                    else
                    {
                        SimulateFakedInput(autocraft_overlapped);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the target position into a viewport shift and movement input that stand in for
        /// player steering.
        /// </summary>
        private void SimulateFakedInput(IOverlappedObject interactableObject)
        {
            RaycastHit hit_info;
            Physics.Raycast(CameraPoint, Vector3.down, out hit_info, CameraPoint.y, EnvironmentElementSpawner.GetTerrainMask());


            Vector3 _hitPoint = interactableObject.HitPivotPoint();
            // Replaces the target height with the terrain height under the camera plus the
            // recorded camera height, e.g. terrain at 2 and height 10 give y 12, so the shift
            // mostly reflects horizontal direction.
            _hitPoint.y = hit_info.point.y + _defaultCameraHeight;

            Vector2 _newPos = m_WorldCamera.WorldToViewportPoint(_hitPoint);
            Vector2 _shift = _newPos - SCREEN_CENTER;

            float _angleY = Vector3.SignedAngle(m_WorldCamera.transform.forward, interactableObject.HitPivotPoint() - CameraPoint, Vector3.up);
            // Beyond 80 degrees to either side, x is forced to +1 or -1 by the sign of the angle
            // instead of using the projected value.
            if(System.Math.Abs(_angleY) > 80.0f)
            {
                _shift.x = System.Math.Sign(_angleY);
            }

            Player.AutocraftObjectShift.Set(_shift);

            if (Vector3.Distance(interactableObject.HitPivotPoint(), CameraPoint) > m_AutoAttackDistance)
            {
                // Forward input shrinks as the target moves sideways: a shift x of 0.3 gives 0.7,
                // and a shift x of ±1 gives no forward input.
                Player.MovementInput.Set(MOVE_FORWARD * (1 - System.Math.Abs(_shift.x)));
            }
            else
            {
                Player.MovementInput.Set(Vector2.zero);
            }
        }
    }
}
