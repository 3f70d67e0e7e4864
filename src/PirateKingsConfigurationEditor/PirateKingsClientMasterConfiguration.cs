/*
 * Keeps the server base address and the collections bundles address as serialized fields of one
 * settings asset, reached through a static Instance that loads it on first use and reuses it
 * after.
 */
using UnityEngine;

namespace PirateKingsConfigurationEditor
{
    /// <summary>
    /// The client's master settings asset, loaded once from Resources.
    /// </summary>
    public class PirateKingsClientMasterConfiguration : ScriptableObject
    {
        private const string RESOURCE_PATH = "PirateKingsClientMasterConfiguration";

        private static PirateKingsClientMasterConfiguration _instance;

        [SerializeField]
        private string _pirateKingsServerBaseAddress;

        [SerializeField]
        private string _collectionsBundlesAddress;

        public static PirateKingsClientMasterConfiguration Instance
        {
            get
            {
                // Unity's null check also treats a destroyed asset as null, so the load is retried
                // then, and again on every access while no asset is found.
                if (_instance == null)
                {
                    _instance = Resources.Load<PirateKingsClientMasterConfiguration>(RESOURCE_PATH);
                }
                return _instance;
            }
        }

        public string PirateKingsServerBaseAddress
        {
            get { return _pirateKingsServerBaseAddress; }
            set { _pirateKingsServerBaseAddress = value; }
        }

        public string CollectionsBundlesAddress
        {
            get { return _collectionsBundlesAddress; }
            set { _collectionsBundlesAddress = value; }
        }
    }
}
