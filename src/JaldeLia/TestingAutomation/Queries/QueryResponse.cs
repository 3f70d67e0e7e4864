/*
 * Holds a query request together with the results produced for it; only the constructor sets
 * either.
 */
namespace JaldeLia.TestingAutomation.Queries
{
    public class QueryResponse
    {
        public QueryResponse(QueryRequest request, QueryResult[] results)
        {
            Request = request;
            Results = results;
        }

        public QueryRequest Request { get; private set; }

        public QueryResult[] Results { get; private set; }
    }
}
