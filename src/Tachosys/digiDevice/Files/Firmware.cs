// The firmware held by a device file; the layout is described in DeviceFile.cs.
using System;
using System.Text;

namespace Tachosys.digiDevice.Files
{
	public class Firmware
	{
		private readonly byte[] data;

		internal Firmware(byte[] data)
		{
			this.data = data;
			FirmwareVersion = new FirmwareVersion(new Version((data[4] << 8) | data[5], (data[6] << 8) | data[7]));
		}

		public FirmwareVersion FirmwareVersion { get; private set; }

		public bool IsChecksumCorrect()
		{
			byte sum = 0;
			for (int i = 0; i < data.Length - 1; i++)
				sum += data[i];
			return sum == data[data.Length - 1];
		}

		/// <summary>True when the file names no serial numbers, or names this one.</summary>
		public bool IsUpgradeAllowed(string serialNumber)
		{
			int count = data[8];
			if (count == 0)
				return true;
			for (int i = 0; i < count; i++)
			{
				if (Encoding.ASCII.GetString(data, 9 + i * 8, 8) == serialNumber)
					return true;
			}
			return false;
		}
	}
}
