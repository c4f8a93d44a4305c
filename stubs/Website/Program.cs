// Stand-in for the maker's upgrade web service (digiCentral.Website): the command line.
//   WebsiteStandIn.exe [prefix [data folder]]      serves, by default on http://localhost:8732/
//   WebsiteStandIn.exe make-firmware FILE MAJOR MINOR [SERIAL...]   writes a firmware file
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace WebsiteStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length >= 4 && args[0] == "make-firmware")
            {
                var image = new byte[64];
                new Random(1).NextBytes(image);
                File.WriteAllBytes(args[1], FirmwareFile.Build(ushort.Parse(args[2]), ushort.Parse(args[3]), args.Skip(4).ToArray(), image));
                return;
            }
            var website = new Website(args.Length > 0 ? args[0] : Website.DefaultPrefix, args.Length > 1 ? args[1] : null);
            website.Start();
            Console.WriteLine("Listening on " + website.Prefix + "Service.asmx");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
