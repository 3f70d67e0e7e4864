/*
 * When the component starts, it runs one query-by-type test. The test asks the query engine for
 * objects carrying QueryEngineTestComponent, reads two of their members, and logs the first
 * result's fields at error level.
 */
using JaldeLia.TestingAutomation.Queries;
using UnityEngine;

namespace JaldeLia.TestingAutomation.Tests.Queries
{
    public class QueryEngineTests : MonoBehaviour
    {
        private void Start()
        {
            TestFindObjectByType();
        }

        private void TestFindObjectByType()
        {
            QueryEngine engine = new QueryEngine();

            QueryRequest request = new QueryRequest()
            {
                QueryString = nameof(QueryEngineTestComponent),
                QueryType = QueryType.ByType,
                MemberComponentName = nameof(QueryEngineTestComponent),
                ReadMembers = new string[]{"_privateInt", "PublicBool"},
            };
            QueryResponse response = engine.Query(request);
            Debug.LogError(response.Results.Length);
            // Results[0] throws if the query matched no object in the scene.
            Debug.LogError(response.Results[0].ShortName);
            Debug.LogError(response.Results[0].FullName);
            Debug.LogError(response.Results[0].Members["_privateInt"]);
            Debug.LogError(response.Results[0].Members["PublicBool"]);
        }
    }
}
