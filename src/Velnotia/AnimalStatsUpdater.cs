/*
 * Sets up an animal from game data. After waiting one frame, it looks up the animal config entry
 * named by the serialized _name and passes it to the vitals, AI settings and loot components.
 */
namespace Velnotia {
    using System.Collections;
    using static Velnotia.Core.AppModel;
    using UltimateSurvival.AI;
    using UnityEngine;
    using UltimateSurvival;
    using Dto.Animal;

    public class AnimalStatsUpdater : MonoBehaviour
    {
        [SerializeField]
        private string _name;
        private EntityVitals _animalVitals;
        private AISettings _aiSettings;
        private LootObject _lootObject;

        private IEnumerator Start()
        {
            // By the end of the first frame, the Start methods of other components in that frame
            // have already run, so Init is applied after them.
            yield return new WaitForEndOfFrame();
            _animalVitals = this.GetComponent<EntityVitals>();
            _aiSettings = this.GetComponent<AISettings>();
            // The true argument includes inactive children, so a loot object that starts hidden is
            // still found.
            _lootObject = this.GetComponentInChildren<LootObject>(true);

            var dto = GameState.AnimalsConfig.GetAnimalDto(_name);
            
            _animalVitals.Init(dto);
            _aiSettings.Init(dto);
            _lootObject.Init(dto);
        }
    }
}
