using System.Collections.Generic;
using UnityEngine;

namespace JaldeLia.TestingAutomation.Queries
{
    /// <summary>
    /// One object a query found: its name, its place in the hierarchy and the members read on it.
    /// </summary>
    public class QueryResult
    {
        public QueryResult(GameObject gameObject, Dictionary<string, object> members)
        {
            ShortName = gameObject.name;
            FullName = gameObject.GetHierarchyString();
            Members = members;
        }

        public string ShortName { get; private set; }

        public string FullName { get; private set; }

        public Dictionary<string, object> Members { get; private set; }
    }
}
