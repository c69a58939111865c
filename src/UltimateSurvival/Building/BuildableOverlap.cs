/*
 * Makes a building piece something the player can overlap, reporting the owning entity's position,
 * facing and name. When outlining is enabled, the piece shows a red outline while overlapped by
 * setting that colour's alpha on the renderer's material.
 */
using UnityEngine;



namespace UltimateSurvival.Building
{
    public class BuildableOverlap : EntityBehaviour , IOverlappedObject
    {

        /// <summary>
        /// Hides the outline at start by setting alpha 0. When m_EnableOutline is false no material
        /// is fetched, so later alpha updates do nothing.
        /// </summary>
        protected virtual void Awake()
        {
            if (m_EnableOutline)
            {
                m_RealMaterail = GetComponent<MeshRenderer>().material;
                m_OutlineColor = RaycastColor;

                UpdateColorAlpha(0.0f);
            }

            m_Name = Entity.GetComponent<BuildingPiece>().Name;
        }


        public bool CanBeOverlapped() => true;

        public GameObject GameObject() => Entity.gameObject;

        public Vector3 HitPivotPoint() => Entity.transform.position;

        public bool UsePivotHeight() => true;

        public Vector3 HitPivotNormal() => Entity.transform.forward;

        public EntityEventHandler EntityVitals() => Entity;

        public string Name() => m_Name;


        public void OnPlayerOverlapStart() => UpdateColorAlpha(1);

        public void OnPlayerOverlapFinish() => UpdateColorAlpha(0);
        
        
        /// <summary>
        /// Sets the "_FirstOutlineColor" shader property to red at the given alpha: 1 on overlap
        /// start, 0 on finish.
        /// </summary>
        private  void UpdateColorAlpha(float alpha)
        {
            if (m_EnableOutline)
            {
                m_OutlineColor.a = alpha;
                m_RealMaterail.SetColor("_FirstOutlineColor", m_OutlineColor);
            }
        }



        private UnityEngine.Material m_RealMaterail;
        private Color m_OutlineColor;



        [SerializeField] private bool   m_EnableOutline = true;
        private static  readonly Color  RaycastColor    = new Color(1,0,0,1);
        private string m_Name;

    }
}
