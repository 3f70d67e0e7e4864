using MideRel;
using PirateKings.Framework.DataTypes;
using PirateKings.Framework.Services;
using UnityEngine;

/// <summary>
/// Converts points between the main scene's world and GUI cameras.
/// </summary>
public static class CameraManager
{
    /// <summary>
    /// The GUI-camera point drawn over the world point.
    /// </summary>
    public static Vector3 WorldPointToGUIPoint(Vector3 worldPoint)
    {
        IGameCameraService cameras = JellyServiceLocator.GameplayContext.GetInstance<IGameCameraService>();
        return cameras.ScreenToWorld(cameras.WorldToScreen(worldPoint, GameCameraType.World), GameCameraType.Gui);
    }
}
