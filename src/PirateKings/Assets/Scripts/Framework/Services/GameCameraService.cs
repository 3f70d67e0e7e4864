/*
 * Holds the game's cameras, one field per GameCameraType, and converts points between world,
 * screen and viewport space using the camera chosen by type. The constructor fills five types;
 * MinigameLauncher and PopupFx stay null until SetCameraOfType supplies them. Any type without its
 * own case maps to the Fx camera for both reads and writes. Cameras are switched on and off by
 * activating or deactivating their whole GameObject, and the world camera's AudioListener can be
 * toggled separately.
 */
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Services
{
    public class GameCameraService : IGameCameraService
    {
        private Camera _worldCamera;
        private Camera _guiCamera;
        private Camera _tkCamera;
        private Camera _fxCamera;
        private Camera _fxBackgroundCamera;
        private Camera _minigameLauncherCamera;
        private Camera _popupFxCamera;

        /// <summary>
        /// Looked up once from the camera passed as World to the constructor; a World camera set
        /// later with SetCameraOfType does not change which listener
        /// SetMainCameraAudioListenerState toggles.
        /// </summary>
        private readonly AudioListener _worldCameraAudioListener;

        public GameCameraService(Camera worldCamera, Camera guiCamera, Camera tkCamera, Camera fxCamera, Camera fxBackgroundCamera)
        {
            SetCameraOfTypeInternal(worldCamera, GameCameraType.World);
            SetCameraOfTypeInternal(guiCamera, GameCameraType.Gui);
            SetCameraOfTypeInternal(tkCamera, GameCameraType.TkGui);
            SetCameraOfTypeInternal(fxCamera, GameCameraType.Fx);
            SetCameraOfTypeInternal(fxBackgroundCamera, GameCameraType.FxBg);

            _worldCameraAudioListener = _worldCamera.GetComponent<AudioListener>();
        }

        public Camera GetCameraOfType(GameCameraType cameraType)
        {
            return GetCameraOfTypeInternal(cameraType);
        }

        public void SetCameraOfType(Camera camera, GameCameraType cameraType)
        {
            SetCameraOfTypeInternal(camera, cameraType);
        }

        /// <summary>
        /// The z of the screen point, its distance from the camera, is dropped.
        /// </summary>
        public Vector2 WorldToScreen(Vector3 worldPosition, GameCameraType camera)
        {
            var camera3d = GetCameraOfTypeInternal(camera);
            var screenPosition = camera3d.WorldToScreenPoint(worldPosition);
            return new Vector2(screenPosition.x, screenPosition.y);
        }

        /// <summary>
        /// Static form of the same conversion for a camera not held by the service.
        /// </summary>
        public static Vector2 WorldToScreen(Vector3 worldPosition, Camera camera)
        {
            var screenPosition = camera.WorldToScreenPoint(worldPosition);
            return new Vector2(screenPosition.x, screenPosition.y);
        }

        /// <summary>
        /// z is 0, which ScreenToWorldPoint reads as zero distance from the camera, so the result
        /// lies on the camera's own plane; the Vector3 overload lets the caller give a depth.
        /// </summary>
        public Vector3 ScreenToWorld(Vector2 screenPosition, GameCameraType camera)
        {
            var camera3d = GetCameraOfTypeInternal(camera);
            var worldPosition = new Vector3(screenPosition.x, screenPosition.y);
            return camera3d.ScreenToWorldPoint(worldPosition);
        }

        /// <summary>
        /// The z of screenPosition is the distance in front of the camera in world units.
        /// </summary>
        public Vector3 ScreenToWorld(Vector3 screenPosition, GameCameraType camera)
        {
            var camera3d = GetCameraOfTypeInternal(camera);
            return camera3d.ScreenToWorldPoint(screenPosition);
        }

        /// <summary>
        /// Same zero-depth conversion as the instance Vector2 overload, for any camera.
        /// </summary>
        public static Vector3 ScreenToWorld(Vector2 screenPosition, Camera camera)
        {
            var worldPosition = new Vector3(screenPosition.x, screenPosition.y);
            return camera.ScreenToWorldPoint(worldPosition);
        }

        /// <summary>
        /// Activates each listed camera's GameObject; calling with no arguments does nothing.
        /// </summary>
        public void EnableCameras(params GameCameraType[] cameraTypes)
        {
            SetCamerasState(cameraTypes, true);
        }

        public void DisableCameras(params GameCameraType[] cameraTypes)
        {
            SetCamerasState(cameraTypes, false);
        }

        /// <summary>
        /// position is in pixels; it is converted to viewport space before the range test.
        /// </summary>
        public bool IsScreenPointOnScreen(Vector3 position, GameCameraType camera)
        {
            var camera3D = GetCameraOfTypeInternal(camera);

            return IsOnScreen(camera3D.ScreenToViewportPoint(position));
        }

        public bool IsWorldPointOnScreen(Vector3 position, GameCameraType camera)
        {
            var camera3D = GetCameraOfTypeInternal(camera);

            return IsOnScreen(camera3D.WorldToViewportPoint(position));
        }

        public void SetMainCameraAudioListenerState(bool activeState)
        {
            _worldCameraAudioListener.enabled = activeState;
        }

        /// <summary>
        /// Bounds are exclusive and z is not tested: viewport (0.5, 0.5) is on screen, while (0.5,
        /// 1.0) on the top edge is not.
        /// </summary>
        private static bool IsOnScreen(Vector3 position)
        {
            return position.x > 0f && position.x < 1f && position.y > 0f && position.y < 1f;
        }

        #region Internal funcions

        private Camera GetCameraOfTypeInternal(GameCameraType cameraType)
        {
            switch (cameraType)
            {
                case GameCameraType.World:
                    return _worldCamera;
                case GameCameraType.Gui:
                    return _guiCamera;
                case GameCameraType.TkGui:
                    return _tkCamera;
                case GameCameraType.Fx:
                    return _fxCamera;
                case GameCameraType.FxBg:
                    return _fxBackgroundCamera;
                case GameCameraType.MinigameLauncher:
                    return _minigameLauncherCamera;
                case GameCameraType.PopupFx:
                    return _popupFxCamera;
                default:
                    return _fxCamera;
            }
        }

        /// <summary>
        /// Replaces the stored reference without changing the old camera's active state.
        /// </summary>
        private void SetCameraOfTypeInternal(Camera camera, GameCameraType cameraType)
        {
            switch (cameraType)
            {
                case GameCameraType.World:
                    _worldCamera = camera;
                    break;
                case GameCameraType.Gui:
                    _guiCamera = camera;
                    break;
                case GameCameraType.TkGui:
                    _tkCamera = camera;
                    break;
                case GameCameraType.FxBg:
                    _fxBackgroundCamera = camera;
                    break;
                case GameCameraType.Fx:
                    _fxCamera = camera;
                    break;
                case GameCameraType.MinigameLauncher:
                    _minigameLauncherCamera = camera;
                    break;
                case GameCameraType.PopupFx:
                    _popupFxCamera = camera;
                    break;
                default:
                    _fxCamera = camera;
                    break;
            }
        }

        /// <summary>
        /// SetActive affects every component on the camera's GameObject, not only the Camera.
        /// </summary>
        private void SetCamerasState(GameCameraType[] cameraTypes, bool isEnabled)
        {
            if (cameraTypes.Length == 0)
            {
                return;
            }

            foreach (var type in cameraTypes)
            {
                var camera = GetCameraOfTypeInternal(type);
                camera.gameObject.SetActive(isEnabled);
            }
        }

        #endregion
    }
}
