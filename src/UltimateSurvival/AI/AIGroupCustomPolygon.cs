/*
 * Picks AI group spawn points inside the polygon on the same GameObject, which Start caches before
 * calling base.Start. Random polygon points are dropped onto the terrain layer, then snapped to a
 * NavMesh position within 10 units when one exists.
 */
using UltimateSurvival.ProceduralGeneration;
using UnityEngine;
using UnityEngine.AI;

namespace UltimateSurvival.AI
{
  [RequireComponent(typeof(CustomPolygon))]
  public class AIGroupCustomPolygon : AIGroup
  {
    private CustomPolygon     _spawnPolygon = null;
    private static int        _terrainMaskCache = -1;

    protected override void Start()
    {
      _spawnPolygon = GetComponent<CustomPolygon>();
      base.Start();
    }

    //Inherited
    protected override Vector3 GetRandomSpawnPoint()
    {
      Vector3 castPoint = _spawnPolygon.GetRandomPointInPoly();
      Vector3 terrainHitPos = castPoint;

      // Up to 20 tries; the first terrain hit is returned even if the NavMesh sample fails.
      for (int i = 0; i < 20; i++)
      {
        castPoint = _spawnPolygon.GetRandomPointInPoly();

        if (GetTerrainPoint(castPoint, ref terrainHitPos))
        {
          NavMeshHit hit;
          if (NavMesh.SamplePosition(terrainHitPos, out hit, 10f, NavMesh.AllAreas))
          {
            terrainHitPos = hit.position;
          }
          return terrainHitPos;
        }
      }

      UnityLogger.Log.Err("Can't find position");
      return Vector3.zero;
    }

    public static bool GetTerrainPoint(Vector3 castPoint, ref Vector3 terrainPosition)
    {
      RaycastHit hit;

      bool didHit = false;

      // Casts 500 units down; on a miss terrainPosition keeps its old value.
      if (Physics.Raycast(castPoint, -Vector3.up, out hit, 500f, GetTerrainMask()))
      {
        didHit = true;
        terrainPosition = hit.point;
        terrainPosition.y += 0.1f;
      }
      return didHit;
    }

    public static int GetTerrainMask()
    {
      // Built once and shared across instances; -1 means not yet built.
      if (_terrainMaskCache < 0)
      {
        int mask = 0;
        mask |= 1 << LayerMask.NameToLayer("TerrainLayer");
        _terrainMaskCache = mask;
      }
      return _terrainMaskCache;
    }
  }
}
