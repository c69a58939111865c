/*
 * Fills a box-shaped region with drifting clouds. Start scatters an initial batch at random points
 * inside the box, then Update adds one cloud per interval on the box's lowest-z face. Each cloud
 * is a random prefab at a random uniform scale from 1 to 1.5, tweened along local z and destroyed
 * when the tween ends. The box comes from _spawnBox's position and localScale, so its rotation is
 * ignored.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts
{
    public class CloudSpawner : MonoBehaviour
    {
        [SerializeField] private GameObject[] _cloudPrefabs = null;
        [SerializeField] private float _spawnInterval = 1f;
        [SerializeField] private float _moveDist = 150;
        [SerializeField] private Transform _spawnBox = null;
        [SerializeField] private int _initialCount;
        [SerializeField] private float _minTime;
        [SerializeField] private float _maxTime;

        private float _timePassed;

        private void Start()
        {
            for (int i = 0; i < _initialCount; i++)
            {
                SpawnCloud(GetRandomPointInBox());
            }
        }

        private void SpawnCloud(Vector3 pos)
        {
            float dist = Mathf.Abs(GetRefPoint().x - pos.x);
            // Tween duration grows linearly with horizontal distance from the box centre; e.g.
            // width 10, min 2, max 6, dist 5 gives 2 + (4/10)*5 = 4 seconds.
            var time = _minTime + ((_maxTime - _minTime) / _spawnBox.localScale.x) * dist;
            var cloud = _cloudPrefabs[Random.Range(0, _cloudPrefabs.Length)];
            var cloudGo = Instantiate(cloud, pos,Quaternion.identity);
            var scale = Random.Range(1f, 1.5f);
            cloudGo.transform.localScale = new Vector3(scale, scale, scale);
            // Moves to an absolute local z rather than by an offset, so clouds starting nearer
            // _moveDist travel less distance in the same time.
            cloudGo.transform.DOLocalMoveZ(_moveDist, time).OnComplete(() => Destroy(cloudGo));
        }

        private Vector3 GetRandomPointInBox()
        {
            var height = _spawnBox.localScale.y;
            var depth = _spawnBox.localScale.z;
            var width = _spawnBox.localScale.x;
            var randomInBox = new Vector3(Random.Range(0, width),
                Random.Range(0, height),
                Random.Range(0, depth)) - new Vector3(width / 2, height / 2, depth / 2);
            return randomInBox + _spawnBox.position;
        }

        private Vector3 GetNewCloudPos()
        {
            var newPosition = GetRandomPointInBox();
            newPosition.z = GetRefPoint().z;
            return newPosition;
        }

        private Vector3 GetRefPoint()
        {
            var depth = _spawnBox.localScale.z;
            var position = _spawnBox.position;
            position.z -=  depth / 2; 
            return position;
        }

        private void Update()
        {
            _timePassed += Time.deltaTime;

            if (_timePassed > _spawnInterval)
            {
                // Subtracting keeps the leftover time, and at most one cloud spawns per frame.
                _timePassed -= _spawnInterval;
                SpawnCloud(GetNewCloudPos());
            }
        }
    }
}
