using UnityEngine;

namespace PirateKings.Framework.Managers.Missions.BuildIsland
{
    /// <summary>
    /// Moves the island's camera up while the shop is open, and back down when it closes.
    /// </summary>
    public class BuildIslandCameraManager : MonoBehaviour, IBuildIslandCameraManager
    {
        [SerializeField] private Camera _islandCamera;
        [SerializeField] private float _shopOpenedOffset = 2f;

        private Vector3 _basePosition;

        private void Awake()
        {
            _basePosition = _islandCamera.transform.localPosition;
        }

        public void MoveCameraUp()
        {
            _islandCamera.transform.localPosition = _basePosition + Vector3.up * _shopOpenedOffset;
        }

        public void MoveCameraDown()
        {
            _islandCamera.transform.localPosition = _basePosition;
        }
    }
}
