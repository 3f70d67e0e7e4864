namespace JaldeLia.TestingAutomation.Queries.Extended
{
    /// <summary>
    /// A game-specific query: an Extended query whose string is the handler's Name runs it.
    /// </summary>
    public abstract class ExtendedQueryHandler
    {
        protected ExtendedQueryHandler()
        {
        }

        public abstract string Name { get; }

        public abstract ExtendedQueryResult[] GetResults();
    }
}
