/*
 * Immutable outcome of claiming a pirate quest: the quest type, whether the claim succeeded, and
 * the valuable amount data, all set by the constructor.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.Store;

namespace PirateKings.Framework.DataTypes.PirateQuests
{
  public class PirateQuestClaimResult
  {
    public PirateQuestClaimResult(PirateQuestType questType, bool succes, PirateQuestValuableAmountData valuable)
    {
      Type = questType;
      Success = succes;
      Valuable = valuable;
    }

    public PirateQuestType Type { get; private set; }
    public bool Success { get; private set; }
    public PirateQuestValuableAmountData Valuable { get; private set; }
  }
}
