/*
 * Declares the Engine collection, whose tests never run in parallel with other tests.
 */
using Xunit;

namespace Game.Tests
{
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
