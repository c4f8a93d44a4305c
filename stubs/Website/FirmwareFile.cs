// Stand-in for the maker's upgrade web service (digiCentral.Website): the firmware file layout that
// the program's Tachosys.digiDevice.Files reads (described in src/Tachosys/digiDevice/Files/DeviceFile.cs):
// "DCHF", major and minor (UInt16 big-endian), N, N x 8 ASCII serials (N = 0: any), image length
// (UInt32 big-endian), image, and a last byte that is the sum of all preceding bytes mod 256.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WebsiteStandIn
{
    public class FirmwareFile
    {
        public int Major, Minor;
        public string[] SerialNumbers;

        public static byte[] Build(ushort major, ushort minor, string[] serialNumbers, byte[] image)
        {
            var data = new List<byte>(Encoding.ASCII.GetBytes("DCHF"));
            data.AddRange(new[] { (byte)(major >> 8), (byte)major, (byte)(minor >> 8), (byte)minor, (byte)serialNumbers.Length });
            foreach (var serial in serialNumbers)
                data.AddRange(Encoding.ASCII.GetBytes(serial.PadRight(8).Substring(0, 8)));
            data.AddRange(new[] { (byte)(image.Length >> 24), (byte)(image.Length >> 16), (byte)(image.Length >> 8), (byte)image.Length });
            data.AddRange(image);
            byte sum = 0;
            foreach (var b in data)
                sum += b;
            data.Add(sum);
            return data.ToArray();
        }

        /// <summary>Reads the head of a firmware file; null when the file is not one.</summary>
        public static FirmwareFile Read(string path)
        {
            var data = File.ReadAllBytes(path);
            if (data.Length < 14 || Encoding.ASCII.GetString(data, 0, 4) != "DCHF" || data.Length < 14 + data[8] * 8)
                return null;
            var file = new FirmwareFile { Major = (data[4] << 8) | data[5], Minor = (data[6] << 8) | data[7], SerialNumbers = new string[data[8]] };
            for (int i = 0; i < data[8]; i++)
                file.SerialNumbers[i] = Encoding.ASCII.GetString(data, 9 + i * 8, 8);
            return file;
        }
    }
}
