/*
 * Plain data holders for bundle downloads. BasicBundleData carries a URL and version, and
 * BundleDownloadParams adds a name, a timeout and a CRC. BundleMemberAttribute tags properties
 * with a name. Every value is set once in a constructor behind a private setter.
 */
using System;

namespace MideRel.DownloadableContent.Data
{
	/// <summary>
	/// AttributeUsage limits it to properties, so putting it on a field or class fails to compile.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class BundleMemberAttribute : Attribute
	{
		public BundleMemberAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class BasicBundleData
	{
		public BasicBundleData(string url, int bundleVersion)
		{
            Url = url;
			BundleVersion = bundleVersion;
		}

		public string Url { get; private set; }

		public int BundleVersion { get; private set; }
	}

	/// <summary>
	/// Parameters required to download bundle from remote source.
	/// </summary>
	public class BundleDownloadParams : BasicBundleData
	{
        public BundleDownloadParams(string url, string bundleName, int bundleVersion, float timeoutSecs = -1, uint crc = 0) : base(url, bundleVersion)
        {
            BundleName = bundleName;
            TimeoutSecs = timeoutSecs;
            Crc = crc;
        }

        public string BundleName { get; private set; }

        public float TimeoutSecs { get; private set; }

        public uint Crc { get; private set; }
    }
}
