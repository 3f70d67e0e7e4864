/*
 * Shows what a chest holds by hiding all four reward containers and then activating the one that
 * matches the reward type and writing its label. Cash goes through a CashDisplayer set to one
 * decimal digit. Spins and power-up names share the single _rewardInfo text. Both label targets
 * may be left unassigned; in that case the container is still shown but its text is skipped.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using PirateKings.Assets.Scripts.Framework.Helpers.CashDisplay;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using TMPro;
using UnityEngine;

public class MGAPChestContentsView : MonoBehaviour
{
    [SerializeField]
    private GameObject _cashContainer;
    [SerializeField]
    private GameObject _spinsContainer;
    [SerializeField]
    private GameObject _spinCapPUContainer;
    [SerializeField]
    private GameObject _spinRegenerationPUContainer;
    [SerializeField]
    private TextMeshProUGUI _rewardInfo;
    [SerializeField]
    private CashDisplayer _cashDisplayHelper;
    
    public void SetContents(MiniGameAfterPurchaseChestReward rewardData)
    {
        // The reset runs first so that a view reused for a different reward keeps only one
        // container active and no leftover power-up text. An unlisted reward type ends with
        // everything hidden.
        DisableAllContents();
        switch (rewardData.GetRewardType())
        {
            case MiniGameAfterPurchaseRewardType.Cash:
            {
                _cashContainer.SetActive(true);
                SetCashRewardLabel(rewardData.Valuable.Amount);
                break;
            }
            case MiniGameAfterPurchaseRewardType.Spins:
            {
                _spinsContainer.SetActive(true);
                SetSpinsRewardLabel(rewardData.Valuable.Amount);
                break;
            }
            case MiniGameAfterPurchaseRewardType.PowerUpSpinCap:
            {
                _spinCapPUContainer.SetActive(true);
                SetPowerupRewardLabel(rewardData.SpinCapPowerup.Name);
                break;
            }
            case MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration:
            {
                _spinRegenerationPUContainer.SetActive(true);
                SetPowerupRewardLabel(rewardData.SpinRegenerationPowerup.Name);
                break;
            }
        }
    }

    private void DisableAllContents()
    {
        _cashContainer.SetActive(false);
        _spinsContainer.SetActive(false);
        _spinCapPUContainer.SetActive(false);
        _spinRegenerationPUContainer.SetActive(false);
        SetPowerupRewardLabel(string.Empty);
    }

    
    private void SetPowerupRewardLabel(string infoText)
    {
        if (_rewardInfo == null)
            return;
        _rewardInfo.text = infoText;
    }
    private void SetCashRewardLabel(long amount)
    {
        if (_cashDisplayHelper == null)
            return;
        // The format type is set on every call, before DisplayCash, so the helper formats this
        // amount with one digit after the decimal point.
        _cashDisplayHelper.CashFormatType = CashFormatType.OneDigitAfterDecimalPoint;
        _cashDisplayHelper.DisplayCash(amount);
    }
    
    private void SetSpinsRewardLabel(long amount)
    {
        if (_rewardInfo == null)
            return;
        string spinString = amount > 1 ? "spins" : "spin";
        // Follows the same plural rule as the claim screen, so 3 gives "3 spins " with the
        // trailing space kept in the string.
        _rewardInfo.text = string.Format("{0} {1} ", amount, spinString);
    }
}
