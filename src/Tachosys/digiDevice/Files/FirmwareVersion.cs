using System;

namespace Tachosys.digiDevice.Files
{
	/// <summary>
	/// A firmware version, major.minor as the hotel reports it (e.g. "2.15"). The edition is the
	/// major number: a hotel takes only upgrades of its own edition, so only the minor number moves
	/// within an edition (callers check IsEditionEqual before comparing with &gt;).
	/// </summary>
	public class FirmwareVersion
	{
		private readonly Version version;

		public FirmwareVersion(Version version)
		{
			this.version = version;
		}

		public bool IsEditionEqual(FirmwareVersion other)
		{
			return other != null && version.Major == other.version.Major;
		}

		public static bool operator >(FirmwareVersion a, FirmwareVersion b)
		{
			return a.version.Major > b.version.Major || (a.version.Major == b.version.Major && a.version.Minor > b.version.Minor);
		}

		public static bool operator <(FirmwareVersion a, FirmwareVersion b)
		{
			return b > a;
		}

		public override string ToString()
		{
			return string.Format("{0}.{1:00}", version.Major, version.Minor);
		}
	}
}
