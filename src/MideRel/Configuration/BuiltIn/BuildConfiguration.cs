/*
 * Configurable object that holds build settings: production and automation flags, product and
 * company names, bundle and version identifiers, and Android signing details.
 */
using MideRel.Configuration.Interfaces;

namespace MideRel.Configuration.BuiltIn
{
	public class BuildConfiguration : IConfigurable
	{
		public bool IsProduction { get; set; }

		public bool IsAutomation { get; set; }

		public string ProductName { get; set; }

		public string BundleId { get; set; }

		public string CompanyName { get; set; }

		public string BundleVersion { get; set; }

		/// <summary>
		/// Integer version code, kept apart from the string bundle version.
		/// </summary>
		public int AndroidVersionCode { get; set; }

		public string AppleId { get; set; }

		public string AppsFlyerId { get; set; }

		public string AndroidKeystoreFilePath { get; set; }

		public string AndroidBuildAlias { get; set; }

		public string DebugLabel { get; set; }
	}
}
