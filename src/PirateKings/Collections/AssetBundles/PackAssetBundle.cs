/*
 * A Unity ScriptableObject, creatable from the Collections asset menu in the editor, that pairs a
 * string Id with the CardPackAssets of one pack.
 */
using PirateKings.Collections.AssetBundles.General;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    [CreateAssetMenu(fileName = "PackAssetBundle", menuName = "Collections/PackAssetBundle/Pack Asset Bundle")]
    public class PackAssetBundle : ScriptableObject
    {
        public string Id;
        public CardPackAssets CardPackAssets;
    }
}
