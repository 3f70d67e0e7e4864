/*
 * Fills a claim screen's three text labels from a chest reward, choosing the content by the
 * reward's type. Cash and spins write only the prize amount label and leave the sub-header and
 * duration as they were. The two power-up types write the power-up's name and description and
 * clear the duration.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using TMPro;
using UnityEngine;

public class MGAPChestClaimScreen : MonoBehaviour
{
    private const string CASH_FORMAT_STRING = "{0:n0}";

    [SerializeField]
    private TextMeshProUGUI _subHeaderLabel;
    [SerializeField]
    private TextMeshProUGUI _prizeAmountLabel;
    [SerializeField]
    private TextMeshProUGUI _durationLabel;
    
    /// <summary>
    /// A reward type outside these four cases leaves every label unchanged.
    /// </summary>
    public void UpdateView(MiniGameAfterPurchaseChestReward rewardData)
    {
        switch (rewardData.GetRewardType())
        {
            case MiniGameAfterPurchaseRewardType.Cash:
            {
                SetCashRewardLabel(rewardData.Valuable.Amount);
                break;
            }
            case MiniGameAfterPurchaseRewardType.Spins:
            {
                SetSpinsRewardLabel(rewardData.Valuable.Amount);
                break;
            }
            case MiniGameAfterPurchaseRewardType.PowerUpSpinCap:
            {
                SetPowerupLabels(rewardData.SpinCapPowerup);
                break;
            }
            case MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration:
            {
                SetPowerupLabels(rewardData.SpinRegenerationPowerup);
                break;
            }
        }
    }
    
    private void SetPowerupLabels(PirateKings.Assets.Scripts.Framework.DataTypes.Powerups.TimedPowerup powerupData)
    {
        _subHeaderLabel.text   = powerupData.Name;
        _prizeAmountLabel.text = powerupData.Description;
        _durationLabel.text    = string.Empty;
    }
    
    private void SetCashRewardLabel(long amount)
    {
        // The amount is grouped by ToString("N0") before formatting, so 1234567 shows as
        // "1,234,567" under an English culture. The {0:n0} format then receives a string and
        // passes it through as is.
        _prizeAmountLabel.text = string.Format(CASH_FORMAT_STRING, amount.ToString("N0"));
    }
    private void SetSpinsRewardLabel(long amount)
    {
        // Plural only above one: 1 gives "1 spin", 5 gives "5 spins" and 0 gives "0 spin".
        string spinString = amount > 1 ? "spins" : "spin";
        _prizeAmountLabel.text = string.Format("{0} {1}", amount, spinString);
    }

}
