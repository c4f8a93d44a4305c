// A device file, as read by this program. The only kind it knows is a firmware file, laid out
// as agreed with the stand-in hotel (stubs/), which installs uploaded files by the same layout:
//   bytes 0-3    ASCII "DCHF"
//   bytes 4-5    major version, UInt16 big-endian
//   bytes 6-7    minor version, UInt16 big-endian
//   byte 8       N, the number of serial numbers allowed to take it (0 = any)
//   N x 8 bytes  the allowed serial numbers, 8 ASCII characters each
//   4 bytes      image length L, UInt32 big-endian
//   L bytes      the image
//   last byte    checksum: the sum of all preceding bytes mod 256
// Any other file (another mark, or lengths that do not add up) is Types.Unknown.
using System.IO;
using System.Text;

namespace Tachosys.digiDevice.Files
{
	public enum Types
	{
		Unknown,
		Firmware
	}

	public class DeviceFile
	{
		public DeviceFile(string path)
		{
			var data = File.ReadAllBytes(path);
			Type = Types.Unknown;
			if (data.Length < 14 || Encoding.ASCII.GetString(data, 0, 4) != "DCHF")
				return;
			int count = data[8];
			int lengthAt = 9 + count * 8;
			if (data.Length < lengthAt + 5)
				return;
			long length = ((long)data[lengthAt] << 24) | ((long)data[lengthAt + 1] << 16) | ((long)data[lengthAt + 2] << 8) | data[lengthAt + 3];
			if (data.Length != lengthAt + 4 + length + 1)
				return;
			Type = Types.Firmware;
			Firmware = new Firmware(data);
		}

		public Types Type { get; private set; }

		/// <summary>The firmware the file holds, or null when the file is not Types.Firmware.</summary>
		public Firmware Firmware { get; private set; }
	}
}
