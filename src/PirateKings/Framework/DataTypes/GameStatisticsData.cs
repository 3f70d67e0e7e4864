/*
 * Popup payload wrapping a single Statistics object, set in the constructor and read-only
 * afterwards.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Slot;

namespace PirateKings.Framework.DataTypes
{
  public class GameStatisticsData : PopupData
  {
    public GameStatisticsData(Statistics gameStatistics)
    {
      GameStatistics = gameStatistics;
    }

    public Statistics GameStatistics { get; private set; }
  }
}
