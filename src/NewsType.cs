/// <summary>
/// Kinds of news entry: an attack or a steal.
/// </summary>
public enum NewsType
{
    Attack,
    Steal
}
