/*
 * Maps between world and screen space per GameCameraType, enables, disables and registers cameras
 * by type, and checks point visibility. Calling ScreenToWorld with a Vector3 picks the Vector3
 * overload as an exact match. EnableCameras or DisableCameras called with no arguments receive an
 * empty array.
 */
using PirateKings.Framework.DataTypes;
using UnityEngine;

namespace PirateKings.Framework.Services
{
    public interface IGameCameraService
    {
        Vector2 WorldToScreen(Vector3 worldPosition, GameCameraType camera);
        Vector3 ScreenToWorld(Vector2 screenPosition, GameCameraType camera);
        Vector3 ScreenToWorld(Vector3 screenPosition, GameCameraType camera);

        void EnableCameras(params GameCameraType[] cameraTypes);
        void DisableCameras(params GameCameraType[] cameraTypes);

        Camera GetCameraOfType(GameCameraType cameraType);
        void SetCameraOfType(Camera camera, GameCameraType cameraType);

        bool IsScreenPointOnScreen(Vector3 position, GameCameraType camera);
        bool IsWorldPointOnScreen(Vector3 position, GameCameraType camera);

        void SetMainCameraAudioListenerState(bool activeState);
    }
}
