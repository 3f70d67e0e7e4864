/*
 * Moves the build-island camera up or down, one call per direction.
 */
namespace PirateKings.Framework.Managers.Missions.BuildIsland
{
    public interface IBuildIslandCameraManager
    {
        void MoveCameraUp();
        void MoveCameraDown();
    }
}
