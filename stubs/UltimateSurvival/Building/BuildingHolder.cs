// Stand-in for UltimateSurvival (survival framework): Building.BuildingHolder, one building's placed pieces
using System.Collections.Generic;
using UnityEngine;

namespace UltimateSurvival.Building
{
    /// <summary>A building: its pieces are its children. Changed is sent when a piece is added or removed.</summary>
    public class BuildingHolder : MonoBehaviour
    {
        public readonly Message Changed = new Message();

        public IEnumerable<BuildingPiece> Pieces { get { return GetComponentsInChildren<BuildingPiece>(true); } }

        /// <summary>
        /// A copy of the prefab at this position and rotation, now part of the building; named as the piece, with a
        /// number from the second of a kind on (Wall, Wall2 ...).
        /// </summary>
        public BuildingPiece Add(BuildingPiece prefab, Vector3 position, Quaternion rotation)
        {
            var count = 0;
            foreach (var other in Pieces)
                if (other.Name == prefab.Name) count++;
            var piece = Instantiate(prefab, position, rotation);
            piece.name = count == 0 ? prefab.Name : prefab.Name + (count + 1);
            piece.transform.SetParent(transform, true);
            Changed.Send();
            return piece;
        }

        public void Remove(BuildingPiece piece)
        {
            piece.transform.SetParent(null, true);
            Destroy(piece.gameObject);
            Changed.Send();
        }
    }
}
