/*
 * Parents a character object under this holder and keeps its CharacterEquipment for others to read
 * through Model.
 */
namespace Velnotia.UI
{
    using UltimateSurvival;
    using UnityEngine;


    public class CharacterModelUIHolder : MonoBehaviour
    {
        private CharacterEquipment _model;


        public CharacterEquipment Model
        {
            get { return _model; }
        }

        public void Init(GameObject character)
        {
            // Passing false keeps the character's local position, rotation and scale, now relative
            // to this holder.
            character.transform.SetParent(transform, false);
            _model = character.GetComponent<CharacterEquipment>();
        }
    }
}
