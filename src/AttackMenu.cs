using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The attack view's revenge menu: the players who attacked or stole from the player, beside the
/// current target.
/// </summary>
public class AttackMenu : JellySingletonHolder<AttackMenu, AttackMenu>
{
    [SerializeField] private Text _targetName;
    [SerializeField] private Text _revengeNames;

    public SimplePlayer[] RevengeList { get; private set; }

    public void UpdateRevengeList(SimplePlayer currentTarget, SimplePlayer[] revengeList)
    {
        RevengeList = revengeList ?? new SimplePlayer[0];
        _targetName.text = currentTarget.Name;
        _revengeNames.text = string.Join("\n", RevengeList.Select(player => player.Name));
    }
}
