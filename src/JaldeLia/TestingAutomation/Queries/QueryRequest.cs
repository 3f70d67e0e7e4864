namespace JaldeLia.TestingAutomation.Queries
{
    /// <summary>
    /// What to find (the query string read as the query type says) and which members of which
    /// component to read on each object found.
    /// </summary>
    public class QueryRequest
    {
        public string QueryString { get; set; }

        public QueryType QueryType { get; set; }

        public string MemberComponentName { get; set; }

        public string[] ReadMembers { get; set; }
    }
}
