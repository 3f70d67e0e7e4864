using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace JaldeLia.TestingAutomation.Queries.Extended
{
    /// <summary>
    /// A result whose members are the values the game's own handler chose to report.
    /// </summary>
    public class ExtendedQueryResult : QueryResult
    {
        public ExtendedQueryResult(GameObject gameObject, Dictionary<string, string> customResult)
            : base(gameObject, customResult.ToDictionary(pair => pair.Key, pair => (object)pair.Value))
        {
        }
    }
}
