/*
 * Plays flying-star effects through two FlyingStar instances set in the inspector. Island and
 * avatar stars use the GUI camera star; island map stars use the tk2d camera star after their
 * start point is shifted along z.
 */
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class FlyingStarManager : MonoBehaviour
    {
        [SerializeField]
        private FlyingStar _guiCameraFlyingStar;

        [SerializeField]
        private FlyingStar _tk2dCameraFlyingStar;

        /// <summary>
        /// Added only to the start position; the end position is passed through unchanged.
        /// </summary>
        private readonly Vector3 _islandMapOffstet = new Vector3(0f, 0f, -400f);

        public void PlayIslandStar(Vector3 startPosition, Vector3 endPosition, bool isGuiStar)
        {
            _guiCameraFlyingStar.Play(startPosition, endPosition, isGuiStar);
        }

        public void PlayAvatarStar(Vector3 startPosition, Vector3 endPosition, float tweenTime, bool isGuiStar)
        {
            _guiCameraFlyingStar.Play(startPosition, endPosition, tweenTime, isGuiStar);
        }

        public void PlayIslandMapStar(Vector3 startPosition, Vector3 endPosition, bool isGuiStar)
        {
            startPosition += _islandMapOffstet;

            _tk2dCameraFlyingStar.Play(startPosition, endPosition, isGuiStar);
        }

        /// <summary>
        /// Affects only the GUI camera star, the one PlayIslandStar and PlayAvatarStar use.
        /// </summary>
        public void SetIslandStarReachedEnd()
        {
            _guiCameraFlyingStar.StarReachedEnd();
        }
    }
}
