// Stand-in for the hotel device (the card rack that the program talks to on TCP port 4616 and
// finds by UDP broadcast on port 4978). It serves the hotels of a JSON file, each on its own
// address, and answers from each hotel's state; what the program writes is kept while it runs.
//
// Frames both ways: 0x55, instruction, length (2 bytes, big-endian), data, checksum (the low byte
// of the sum of the bytes before it). Replies: 0xA0 with data, 0xAE error (a 2-byte code, then
// optional text), 0xAF unknown command, 0xAC a request with a bad checksum.
//
// Usage: mono HotelStandIn.exe hotels.json [address,address,...]
// The optional list replaces the hotels' addresses in file order.
namespace HotelStandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    using Newtonsoft.Json;

    public class Server : IDisposable
    {
        public const int TcpPort = 4616;
        public const int DiscoveryPort = 4978;

        UdpClient discovery;

        public Server(string json, params string[] addresses)
        {
            Hotels = JsonConvert.DeserializeObject<HotelsFile>(json).Hotels;
            for (int i = 0; i < Hotels.Count; i++)
            {
                if (addresses != null && i < addresses.Length)
                    Hotels[i].Address = addresses[i];
                Hotels[i].Prepare();
            }
        }

        public static Server FromFile(string path, params string[] addresses)
        {
            return new Server(File.ReadAllText(path), addresses);
        }

        public List<Hotel> Hotels { get; private set; }

        public Hotel this[string address]
        {
            get { return Hotels.First(h => h.Address == address); }
        }

        public void Start()
        {
            foreach (var hotel in Hotels)
                hotel.Start();

            // Broadcasts reach only a socket on the wildcard address; every hotel answers them
            // from its own socket, so the reply comes from its own address.
            discovery = Hotel.BindUdp(IPAddress.Any);
            Hotel.Listen(() =>
            {
                var remote = new IPEndPoint(IPAddress.Any, 0);
                var request = discovery.Receive(ref remote);
                foreach (var hotel in Hotels)
                    hotel.AnswerDiscovery(request, remote);
            });
        }

        public void Stop()
        {
            discovery?.Close();
            foreach (var hotel in Hotels)
                hotel.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: HotelStandIn.exe hotels.json [address,address,...]");
                Environment.Exit(2);
            }

            var server = FromFile(args[0], args.Length > 1 ? args[1].Split(',') : null);
            server.Start();
            foreach (var hotel in server.Hotels)
                Console.WriteLine("Hotel {0} ({1} slots) on {2}:{3}, discovery on port {4}", hotel.SerialNumber, hotel.Units.Sum(u => u.SlotCount), hotel.Address, TcpPort, DiscoveryPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class HotelsFile
    {
        public List<Hotel> Hotels { get; set; }
    }

    public class Unit
    {
        public string SerialNumber { get; set; }
        public int SlotCount { get; set; }
        public List<Slot> Slots { get; set; }
    }

    public class Slot
    {
        /// <summary>SlotStatus flags: 1 identify, 2 connected, 4 card inserted, 8 connecting, 0x10 invalid settings, 0x20 reader failed.</summary>
        public byte Status { get; set; }
        public ConnectionDetail Connection { get; set; }
        public CompanyCard CompanyCard { get; set; }
    }

    public class ConnectionDetail
    {
        public string AccountID { get; set; }
        public string Key { get; set; }
        public string Hostname { get; set; }
        public string Description { get; set; }
    }

    public class CompanyCard
    {
        public string Name { get; set; }
        public string CardNumber { get; set; }
        /// <summary>Tachograph code page of the text, sent for units whose serial does not start with "16".</summary>
        public byte CodePage { get; set; } = 1;
        public DateTime Expiry { get; set; }
        /// <summary>In the file only: sets Expiry to this many days after today (UTC) at load.</summary>
        public int? ExpiresInDays { get; set; }
    }

    public class Hotel
    {
        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        TcpListener listener;
        UdpClient udp;
        readonly List<TcpClient> connections = new List<TcpClient>();
        MemoryStream upload;

        public string Address { get; set; }
        public string MACAddress { get; set; }
        public string SerialNumber { get; set; }
        /// <summary>"major.minor", minor in two digits.</summary>
        public string Version { get; set; }
        /// <summary>Null or empty: no password.</summary>
        public string Password { get; set; }
        /// <summary>Servers 1 to 8 (index 0 here is server 1); null for a rack without a server table.</summary>
        public List<string> Servers { get; set; }
        public List<Unit> Units { get; set; }

        internal void Prepare()
        {
            foreach (var unit in Units)
            {
                unit.Slots = unit.Slots ?? new List<Slot>();
                for (int i = 0; i < unit.Slots.Count; i++)
                    unit.Slots[i] = unit.Slots[i] ?? new Slot();
                while (unit.Slots.Count < unit.SlotCount)
                    unit.Slots.Add(new Slot());
                foreach (var card in unit.Slots.Select(s => s.CompanyCard).Where(c => c?.ExpiresInDays != null))
                    card.Expiry = DateTime.UtcNow.Date.AddDays(card.ExpiresInDays.Value);
            }
            if (Servers != null)
                while (Servers.Count < 8)
                    Servers.Add("");
        }

        internal void Start()
        {
            var address = IPAddress.Parse(Address);
            listener = new TcpListener(address, Server.TcpPort);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Listen(() =>
            {
                var client = listener.AcceptTcpClient();
                lock (connections)
                    connections.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            });

            udp = BindUdp(address);
            Listen(() =>
            {
                var remote = new IPEndPoint(IPAddress.Any, 0);
                AnswerDiscovery(udp.Receive(ref remote), remote);
            });
        }

        internal void Stop()
        {
            listener?.Stop();
            udp?.Close();
            lock (connections)
                foreach (var client in connections)
                    client.Close();
        }

        internal static UdpClient BindUdp(IPAddress address)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(address, Server.DiscoveryPort));
            return new UdpClient { Client = socket };
        }

        /// <summary>Runs the step over and over on a background thread until it throws (its socket closed).</summary>
        internal static void Listen(Action step)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                        step();
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        /// <summary>To "digiHI": the MAC in bytes 0-5, the IPv4 address in 6-9, the serial as one digit a byte in 10-17.</summary>
        internal void AnswerDiscovery(byte[] request, IPEndPoint remote)
        {
            if (Encoding.ASCII.GetString(request) != "digiHI")
                return;
            var reply = Mac().Concat(IPAddress.Parse(Address).GetAddressBytes()).Concat(SerialNumber.Select(c => (byte)(c - '0'))).ToArray();
            try
            {
                udp.Send(reply, reply.Length, remote);
            }
            catch (SocketException) { } // A sender this hotel's address cannot reach.
        }

        byte[] Mac()
        {
            return MACAddress.Split('-', ':').Select(h => Convert.ToByte(h, 16)).ToArray();
        }

        void Serve(TcpClient client)
        {
            var loggedIn = false;
            var uploading = false;
            try
            {
                var stream = client.GetStream();
                while (true)
                {
                    int header;
                    while ((header = stream.ReadByte()) != 0x55)
                        if (header < 0)
                            return;
                    var head = ReadExactly(stream, 3);
                    var data = ReadExactly(stream, (head[1] << 8) | head[2]);
                    var checksum = ReadExactly(stream, 1)[0];

                    byte[] reply;
                    if (Sum(new byte[] { 0x55 }.Concat(head).Concat(data)) != checksum)
                        reply = Frame(0xAC, new byte[0]);
                    else
                        lock (this)
                            reply = Answer(head[0], data, ref loggedIn, ref uploading);
                    stream.Write(reply, 0, reply.Length);
                }
            }
            catch (Exception) { }
            finally
            {
                client.Close();
                lock (connections)
                    connections.Remove(client);
            }
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = stream.Read(buffer, read, count - read)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        static byte Sum(IEnumerable<byte> bytes)
        {
            byte sum = 0;
            foreach (var b in bytes)
                sum += b;
            return sum;
        }

        static byte[] Frame(byte instruction, byte[] data)
        {
            var frame = new byte[] { 0x55, instruction, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToList();
            frame.Add(Sum(frame));
            return frame.ToArray();
        }

        static byte[] Ok(IEnumerable<byte> data)
        {
            return Frame(0xA0, data.ToArray());
        }

        static byte[] Error(ushort code, string text = null)
        {
            return Frame(0xAE, new byte[] { (byte)(code >> 8), (byte)code }.Concat(Encoding.ASCII.GetBytes(text ?? "")).ToArray());
        }

        static readonly byte[] NotRecognised = Frame(0xAF, new byte[0]);

        byte[] Answer(byte instruction, byte[] data, ref bool loggedIn, ref bool uploading)
        {
            switch (instruction)
            {
                case 0xD0: // Device info: MAC, 8-character serial, password flag, NUL-terminated version.
                    return Ok(Mac().Concat(Fixed(SerialNumber, 8)).Concat(new byte[] { (byte)(string.IsNullOrEmpty(Password) ? 0 : 1) }).Concat(Encoding.ASCII.GetBytes(Version + "\0")));

                case 0xD3: // Login: the password up to its first NUL.
                    loggedIn = string.IsNullOrEmpty(Password) || Text(data) == Password;
                    return loggedIn ? Ok(new byte[0]) : Error(0x0001, "Incorrect password");

                case 0xCA:
                case 0xCC:
                    if (!loggedIn && !string.IsNullOrEmpty(Password))
                        return Error(0x0001);
                    return Config(instruction == 0xCC, data);

                case 0xCD: // A firmware chunk; the first one on a connection starts a new upload.
                    if (!uploading)
                        upload = new MemoryStream();
                    uploading = true;
                    upload.Write(data, 0, data.Length);
                    return Ok(new byte[0]);

                case 0xCF:
                    return Install();

                case 0xDF:
                    return Ok(new byte[0]);

                default:
                    return NotRecognised;
            }
        }

        /// <summary>
        /// Reads (0xCA) and writes (0xCC) by subcommand. Slot-addressed requests carry the unit's
        /// 8-character serial in bytes 1-8 and the slot (from 0) in byte 9, the written value after.
        /// </summary>
        byte[] Config(bool write, byte[] data)
        {
            if (data.Length == 0)
                return NotRecognised;

            switch (data[0])
            {
                case 0x01 when !write: // Units: serial and slot count each.
                    return Ok(Units.SelectMany(u => Fixed(u.SerialNumber, 8).Concat(new byte[] { (byte)u.SlotCount })));

                case 0x03 when !write && data.Length == 1: // Status of every slot, unit by unit.
                    return Ok(Units.SelectMany(u => u.Slots.Select(s => s.Status)));

                case 0x11: // Server n: its port (4616) and its name padded with zeros, 128 bytes.
                    if (Servers == null)
                        return NotRecognised;
                    if (data.Length < 2 || data[1] < 1 || data[1] > 8)
                        return Error(0x0004);
                    if (write)
                        Servers[data[1] - 1] = Text(data.Skip(4).ToArray());
                    else
                        return Ok(new byte[] { 0x12, 0x08 }.Concat(Fixed(Servers[data[1] - 1], 126)));
                    return Ok(new byte[0]);
            }

            if (data.Length < 10)
                return NotRecognised;
            var serialNumber = Text(data.Skip(1).Take(8).ToArray());
            var unit = Units.FirstOrDefault(u => u.SerialNumber == serialNumber);
            if (unit == null)
                return Error(0x0002);
            if (data[9] >= unit.SlotCount)
                return Error(0x0003, string.Format("No slot {0} on unit {1}", data[9], serialNumber));
            var slot = unit.Slots[data[9]];
            var value = data.Skip(10).ToArray();

            switch (data[0])
            {
                case 0x02: // Connection detail: four NUL-terminated texts, or four zero bytes for none.
                    if (write)
                    {
                        var parts = Encoding.ASCII.GetString(value).Split('\0');
                        slot.Connection = parts.Take(4).All(p => p == "") ? null : new ConnectionDetail { AccountID = Part(parts, 0), Key = Part(parts, 1), Hostname = Part(parts, 2), Description = Part(parts, 3) };
                        break;
                    }
                    var c = slot.Connection;
                    return Ok(c == null ? new byte[4] : Encoding.ASCII.GetBytes(string.Join("\0", c.AccountID, c.Key, c.Hostname, c.Description, "")));

                case 0x03: // One slot's status.
                    if (!write)
                        return Ok(new byte[] { slot.Status });
                    if (value.Length < 1)
                        return Error(0x0004);
                    slot.Status = value[0];
                    break;

                case 0x04: // Company card: expiry (seconds since 1970, 4 bytes), then the text.
                    if (write)
                    {
                        if (value.Length < 4)
                            return Error(0x0004);
                        var seconds = (uint)(value[0] << 24 | value[1] << 16 | value[2] << 8 | value[3]);
                        var parts = Encoding.ASCII.GetString(value, 4, value.Length - 4).Split('\0');
                        slot.CompanyCard = seconds == 0 && Part(parts, 0) == "" && Part(parts, 1) == "" ? null : new CompanyCard { Name = Part(parts, 0), CardNumber = Part(parts, 1), Expiry = epoch.AddSeconds(seconds) };
                        break;
                    }
                    var card = slot.CompanyCard;
                    if (card == null)
                        return Ok(new byte[6]);
                    var expiry = (uint)(card.Expiry - epoch).TotalSeconds;
                    var text = card.Name + "\0" + card.CardNumber + "\0";
                    // Units whose serial starts with "16" send ASCII text; others a code-page byte and the text in it.
                    var body = unit.SerialNumber.StartsWith("16") ? Encoding.ASCII.GetBytes(text) : new[] { card.CodePage }.Concat(CodePage(card.CodePage).GetBytes(text));
                    return Ok(new byte[] { (byte)(expiry >> 24), (byte)(expiry >> 16), (byte)(expiry >> 8), (byte)expiry }.Concat(body));

                default:
                    return NotRecognised;
            }
            return Ok(new byte[0]);
        }

        /// <summary>
        /// Installs the uploaded file: "DCHF", major and minor (2 bytes each, big-endian), N, N
        /// serial numbers of 8 characters (N = 0: any unit), the image length L (4 bytes) and L
        /// bytes, then a checksum (the sum of the bytes before it, mod 256). The upload's last chunk
        /// is padded with zeros, which are ignored.
        /// </summary>
        byte[] Install()
        {
            var file = upload?.ToArray();
            upload = null;
            if (file == null)
                return Error(0x0005, "No firmware uploaded");
            if (file.Length < 14 || Encoding.ASCII.GetString(file, 0, 4) != "DCHF")
                return Error(0x0005, "Not a firmware file");
            var count = file[8];
            var lengthAt = 9 + 8 * count;
            if (file.Length < lengthAt + 4)
                return Error(0x0005, "Firmware file damaged");
            var total = lengthAt + 4 + (long)((uint)(file[lengthAt] << 24 | file[lengthAt + 1] << 16 | file[lengthAt + 2] << 8 | file[lengthAt + 3])) + 1;
            if (total > file.Length || Sum(file.Take((int)total - 1)) != file[total - 1])
                return Error(0x0005, "Firmware file damaged");
            var serialNumbers = Enumerable.Range(0, count).Select(i => Encoding.ASCII.GetString(file, 9 + 8 * i, 8));
            if (count > 0 && !serialNumbers.Contains(SerialNumber))
                return Error(0x0006, "Firmware not allowed for this hotel");
            Version = string.Format("{0}.{1:00}", file[4] << 8 | file[5], file[6] << 8 | file[7]);
            return Ok(new byte[0]);
        }

        static string Text(byte[] data)
        {
            var text = Encoding.ASCII.GetString(data);
            return text.IndexOf('\0') < 0 ? text : text.Substring(0, text.IndexOf('\0'));
        }

        static string Part(string[] parts, int index)
        {
            return index < parts.Length ? parts[index] : "";
        }

        static byte[] Fixed(string text, int length)
        {
            var bytes = new byte[length];
            var source = Encoding.ASCII.GetBytes(text ?? "");
            Array.Copy(source, bytes, Math.Min(length, source.Length));
            return bytes;
        }

        /// <summary>1 to 16: ISO/IEC 8859-n, 80: KOI8-R, 85: KOI8-U; one the runtime lacks is sent as 8859-1.</summary>
        static Encoding CodePage(byte codePage)
        {
            try
            {
                return Encoding.GetEncoding(codePage == 80 ? "koi8-r" : codePage == 85 ? "koi8-u" : "iso-8859-" + codePage);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
            {
                return Encoding.GetEncoding("iso-8859-1");
            }
        }
    }
}
