/*
 * Serves test-automation queries against the live scene. Query either hands an extended query to a
 * named handler class, or filters the scene's active GameObjects by tag, name, hierarchy path or
 * component type. For each match it then reads the listed members of the component named in the
 * request through ComponentPropertyGetter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeLia.TestingAutomation.Queries.Extended;
using UnityEngine;

namespace JaldeLia.TestingAutomation.Queries
{
    /// <summary>
    /// Finds the active objects of the running game that a request names and reads the requested
    /// members of one of their components.
    /// </summary>
    public class QueryEngine
    {
        private readonly ComponentPropertyGetter _propertyGetter = new ComponentPropertyGetter();

        public QueryResponse Query(QueryRequest request)
        {
            if (request.QueryType == QueryType.Extended)
            {
                // Extended queries skip the object search and member reading; the handler builds
                // the whole result set.
                return new QueryResponse(request, RunExtendedQuery(request.QueryString));
            }

            QueryResult[] results = FindObjects(request)
                .Select(gameObject => new QueryResult(gameObject, ReadMembers(gameObject, request)))
                .ToArray();
            return new QueryResponse(request, results);
        }

        private static IEnumerable<GameObject> FindObjects(QueryRequest request)
        {
            // Every GameObject has a Transform, so this lists all active objects. The switch runs
            // at once, so an unknown query type throws before any filtering.
            IEnumerable<GameObject> all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(transform => transform.gameObject);
            switch (request.QueryType)
            {
                case QueryType.ByTag:
                    return all.Where(gameObject => gameObject.CompareTag(request.QueryString));
                case QueryType.ByShorName:
                    return all.Where(gameObject => gameObject.name == request.QueryString);
                case QueryType.ByFullName:
                    return all.Where(gameObject => gameObject.GetHierarchyString() == request.QueryString);
                case QueryType.ByType:
                    // GetComponent with a string matches on the component's type name, for example
                    // "Camera".
                    return all.Where(gameObject => gameObject.GetComponent(request.QueryString) != null);
                default:
                    throw new NotSupportedException("Query type " + request.QueryType + " is not supported");
            }
        }

        private Dictionary<string, object> ReadMembers(GameObject gameObject, QueryRequest request)
        {
            var members = new Dictionary<string, object>();
            // A null member list yields an empty dictionary. A repeated member name is read again
            // and overwrites its own key.
            foreach (string member in request.ReadMembers ?? new string[0])
            {
                members[member] = _propertyGetter.GetComponentMemberValue(gameObject, request.MemberComponentName, member);
            }
            return members;
        }

        private static QueryResult[] RunExtendedQuery(string handlerName)
        {
            // Each concrete subclass needs a public parameterless constructor for
            // Activator.CreateInstance. The Select is lazy, so instances are created only up to
            // the first one whose Name matches.
            ExtendedQueryHandler handler = typeof(ExtendedQueryHandler).Assembly.GetTypes()
                .Where(type => type.IsSubclassOf(typeof(ExtendedQueryHandler)) && !type.IsAbstract)
                .Select(type => (ExtendedQueryHandler)Activator.CreateInstance(type))
                .FirstOrDefault(each => each.Name == handlerName);
            if (handler == null)
            {
                throw new ArgumentException("No extended query handler named " + handlerName);
            }
            return handler.GetResults();
        }
    }
}
