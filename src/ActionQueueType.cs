/// <summary>
/// Kind of entry in the action popup queue: the player's own actions and what other players did to them.
/// </summary>
public enum ActionQueueType
{
    Attack,
    AttackedBy,
    Steal,
    StolenBy,
    RvSteal,
    FriendRequest
}
