using PirateKings.Framework.ScriptableObjectTypes.Collections;

namespace PirateKings.Collections.Definitions
{
    public static class AlbumData
    {
        /// <summary>
        /// An index past the mock albums throws.
        /// </summary>
        public static AlbumDefinition CreateFromMockData(CollectionsMockData mockData, int albumIndex)
        {
            return mockData.Albums[albumIndex];
        }
    }
}
