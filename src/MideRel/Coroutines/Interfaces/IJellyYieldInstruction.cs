namespace MideRel.Coroutines.Interfaces
{
    /// <summary>
    /// A routine that a yielder steps once a frame; MoveNext returns false once it has ended.
    /// </summary>
    public interface IJellyYieldInstruction
    {
        bool MoveNext();
    }
}
