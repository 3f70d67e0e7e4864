/// <summary>
/// The error the server reports in a response; None on success.
/// </summary>
public enum ErrorCodeType
{
    None,
    GeneralError,
    InvalidRequest,
    SessionExpired,
    NotEnoughCash,
    DesyncedTargetIslandState,
    NameAlreadyInUse,
    NameContainsSwearWord
}
