/// <summary>
/// Incoming-attack request whose news result selects the icon and text, with no callback.
/// </summary>
public class AttackedByActionPopupData : BaseActionPopupData
{
    public AttackNewsData AttackNewsData;

    public AttackedByActionPopupData(AttackNewsData attackNewsData, SimplePlayer player) :
        base(ActionQueueType.AttackedBy, null, player)
    {
        AttackNewsData = attackNewsData;
    }
}
