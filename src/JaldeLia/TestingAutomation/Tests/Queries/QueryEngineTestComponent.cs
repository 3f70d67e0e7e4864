using UnityEngine;

namespace JaldeLia.TestingAutomation.Tests.Queries
{
    /// <summary>
    /// The component QueryEngineTests finds by type and reads back.
    /// </summary>
    public class QueryEngineTestComponent : MonoBehaviour
    {
        [SerializeField]
        private int _privateInt;

        public bool PublicBool;
    }
}
