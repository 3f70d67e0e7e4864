using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine's coin tray: the coins it holds and their count on screen.
/// </summary>
public class SlotMachine : JellySingletonHolder<SlotMachine, SlotMachine>
{
    [SerializeField] private Text _coinCountText;

    public int CoinCount { get; private set; }

    public void AddCoins(int amount)
    {
        CoinCount += amount;
        _coinCountText.text = CoinCount.ToString();
    }
}
