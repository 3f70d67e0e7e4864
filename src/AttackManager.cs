using System.Collections.Generic;
using MideRel;
using PirateKings.Input;

/// <summary>
/// The attack in progress: its target, how it began, and the input locks the attack steps hold.
/// UnlockInput hands back every lock the attack holds.
/// </summary>
public class AttackManager : JellySingletonHolder<AttackManager, AttackManager>
{
    private const string LOCK_NAME = "AttackManager";

    private readonly List<InputLockObject> _inputLocks = new List<InputLockObject>();

    public SimplePlayer CurrentTarget { get; private set; }

    public bool ForcedAfterDisconnection { get; set; }

    public bool IsTargetHasTheSameIsland { get; set; }

    public void SetNewTarget(SimplePlayer target)
    {
        CurrentTarget = target;
    }

    public void LockInput(InputMode mode, string description)
    {
        _inputLocks.Add(JellyServiceLocator.InputManager.LockInput(new InputLockRequest(mode, LOCK_NAME, description, false)));
    }

    public void UnlockInput()
    {
        foreach (InputLockObject inputLock in _inputLocks)
        {
            JellyServiceLocator.InputManager.UnlockInput(inputLock);
        }

        _inputLocks.Clear();
    }
}
