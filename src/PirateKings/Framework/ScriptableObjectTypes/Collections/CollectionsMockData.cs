using System.Collections.Generic;
using PirateKings.Collections.Definitions;

namespace PirateKings.Framework.ScriptableObjectTypes.Collections
{
	/// <summary>
	/// Albums for the collections debug commands, in place of the server's answers.
	/// </summary>
	public class CollectionsMockData : BaseDataEditingScriptableObject<CollectionsMockData>
	{
		public List<AlbumDefinitionLite> AlbumsLite;
		public List<AlbumDefinition> Albums;
	}
}
