/*
 * Serializable list of lite album definitions; CreateFromMockData builds one from the mock data's
 * AlbumsLite list.
 */
using System;
using System.Collections.Generic;
using PirateKings.Framework.ScriptableObjectTypes.Collections;

namespace PirateKings.Collections.Definitions
{
    [Serializable]
    public class AlbumsLiteData
    {
        public List<AlbumDefinitionLite> Albums;

        public static AlbumsLiteData CreateFromMockData(CollectionsMockData mockData)
        {
            return new AlbumsLiteData { Albums = mockData.AlbumsLite };
        }
    }
}
