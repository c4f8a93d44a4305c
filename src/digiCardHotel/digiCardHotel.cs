/*
 * Implements a TCP client for a device protocol. Each request is a framed packet: a four-byte
 * prefix with header byte 0x55, instruction and 16-bit length, then data and a trailing checksum.
 * Send writes the packet and blocks, polling the stream, until a full reply arrives or
 * RequestTimeout seconds pass. Every public operation goes through Send and then parses the reply
 * left in the shared received buffer. ConnectAsync must run first, since it opens the socket and
 * loads the default timeout. received, insertPos and timeout are single per-instance state, so one
 * request must finish before the next starts.
 */
namespace digiCardHotel {

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;
  using System.Net.Sockets;
  using System.Text;
  using System.Threading;
  using System.Threading.Tasks;

  using Tachosys.System;

  /// <summary>
  /// TotalMilliseconds holds the round-trip time for received packets; sent packets use the
  /// one-argument constructor and report 0.
  /// </summary>
  public class DataEventArgs : EventArgs {

    public DataEventArgs(byte[] data) : this(data, 0) { }
    public DataEventArgs(byte[] data, double totalMilliseconds) { Data = data; TotalMilliseconds = totalMilliseconds; }

    public byte[] Data { get; private set; }
    public double TotalMilliseconds { get; private set; }
  }

  /// <summary>
  /// UploadFirmware reports Minimum 0, Maximum as the file length in bytes and Value as the stream
  /// position.
  /// </summary>
  public class FileProgressEventArgs : EventArgs {

    public FileProgressEventArgs(int minimum, int maximum, int value) { Minimum = minimum; Maximum = maximum; Value = value; }

    public int Maximum { get; private set; }
    public int Minimum { get; private set; }
    public int Value { get; private set; }
  }

  public class DeviceInfo {
    public MACAddress MACAddress { get; set; }
    public string SerialNumber { get; set; }
    public string Version { get; set; }
    public bool PasswordProtected { get; set; }
  }

  public class Dimension {
    public string SerialNumber { get; set; }
    public int Slots { get; set; }
  }

  public class ConnectionDetail {
    public string AccountID { get; set; }
    public string Key { get; set; }
    public string Hostname { get; set; }
    public string Description { get; set; }
  }

  public class CompanyCardDetail {
    public string CardNumber { get; set; }
    public string Name { get; set; }
    public TimeReal ExpiryDate { get; set; }
  }

  class Client : IDisposable {
    /// <summary>
    /// idLock serialises access to nextID, so constructors running on different threads get
    /// distinct IDs.
    /// </summary>
    static Object idLock = new Object();
    static int nextID = 0;

    TcpClient client;
    int defaultRequestTimeout;

    public Client() {

      lock (idLock) {

        ConnectionID = nextID;

        // IDs 0 to int.MaxValue are handed out in turn, then the counter restarts at 0 instead of
        // overflowing.
        if (nextID == int.MaxValue)
          nextID = 0;
        else
          nextID++;
      }
    }

    /// <summary>
    /// Seconds to wait for a whole reply; WaitForResponse turns it into an absolute deadline.
    /// </summary>
    public int RequestTimeout { get; set; }
    public IPAddress IPAddress { get; set; }
    public int PortNumber { get; set; }
    public int ConnectionID { get; private set; }

    /// <summary>
    /// Retries only while the server refuses the connection, with no delay between attempts. Any
    /// other error, or reaching the configured limit, is wrapped in ConnectionFailureException.
    /// Each attempt closes the previous TcpClient and creates a new one for the address's family.
    /// </summary>
    public async Task ConnectAsync(IPAddress ipAddress, int portNumber) {

      defaultRequestTimeout = digiCardResort.Properties.Settings.Default.digiCardHotelTimeout;
      RequestTimeout = defaultRequestTimeout;

      IPAddress = ipAddress;
      PortNumber = portNumber;

      var startTime = DateTime.UtcNow;

      var attempt = 0;

      while (true)
        try {

          client?.Close();
          client = new TcpClient(ipAddress.AddressFamily);
          await client.ConnectAsync(ipAddress, portNumber);

          break;

        } catch (SocketException ex) {

          if (ex.SocketErrorCode == SocketError.ConnectionRefused)
            attempt++;

          // With a limit of 3, the first two refusals loop again and the third throws; a limit of
          // 1 or less allows a single attempt.
          if (ex.SocketErrorCode == SocketError.ConnectionRefused && attempt < digiCardResort.Properties.Settings.Default.digiCardHotelConnectionAttemptLimit)
            continue;

          throw new ConnectionFailureException(ex);

        } catch (Exception ex) {

          throw new ConnectionFailureException(ex);
        }
    }

    /// <summary>
    /// The EndConnection request waits for a reply like any Send, so an unresponsive device delays
    /// the close by up to RequestTimeout seconds before the swallowed timeout.
    /// </summary>
    public void Disconnect() {

      if (client != null) {

        if (client.Connected)
          try {
            Send(Instructions.Device.EndConnection, new byte[] { });
          } catch { }

        if (client.Connected)
          client.GetStream().Close();

        client.Close();
      }
    }

    public void Dispose() {
      Disconnect();
    }

    public event DataEventHandler DataSent;

    protected virtual void OnDataSent(DataEventArgs e) {
      if (DataSent != null)
        DataSent(this, e);
    }

    public event DataEventHandler DataReceived;

    protected virtual void OnDataReceived(DataEventArgs e) {
      if (DataReceived != null)
        DataReceived(this, e);
    }

    public event FileProgressEventHandler Progress;

    protected virtual void OnProgress(FileProgressEventArgs e) {
      if (Progress != null)
        Progress(this, e);
    }

    public DeviceInfo GetDeviceInfo() {

      Send(Instructions.Device.Info, new byte[] { });

      // Reply layout: bytes 0-5 MAC, 6-13 an 8-character serial, 14 the password flag, then
      // NUL-separated ASCII text whose first field is the version.
      var values = Encoding.ASCII.GetString(received.Subbyte(15, received.Length - 15)).Split('\x00');

      return new DeviceInfo {
        MACAddress = new MACAddress(received.Subbyte(0, 6)),
        SerialNumber = received.ToIA5String(6, 8),
        PasswordProtected = (Bit)received[14],
        Version = values.Length > 0 ? values[0] : "",
      };
    }

    /// <summary>
    /// The password goes out as IA5 bytes plus a zero terminator; null or empty sends only the
    /// terminator. CommandNotRecognisedException propagates, while every other failure, such as an
    /// error reply or a timeout, returns false.
    /// </summary>
    public bool Login(string password) {

      try {

        var data = new ByteArray(0);

        if (!string.IsNullOrEmpty(password))
          data.Append(password.FromIA5String());

        data.Append(new byte[] { 0 });

        Send(Instructions.Device.Login, data.ToBytes());

        return true;

      } catch (CommandNotRecognisedException ex) {

        throw ex;

      } catch {

        return false;
      }
    }

    public List<Dimension> GetDimensions() {

      Send(Instructions.Config.Read, new byte[] { Instructions.ConfigSections.Dimensions });

      var dimensions = new List<Dimension>();

      // The reply is a run of 9-byte records, each an 8-character serial then a slot-count byte;
      // an 18-byte reply yields two entries.
      for (int i = 0; i < received.Length; i += 9)
        dimensions.Add(new Dimension() { SerialNumber = received.ToIA5String(i, 8), Slots = received.ToUInt8(i + 8) });

      return dimensions;
    }

    public ConnectionDetail GetConnectionDetail(string serialNumber, int slot) {

      // Request address layout shared by the slot calls: section byte at 0, 8-byte serial at 1-8,
      // slot number at 9.
      var data = new ByteArray(10);

      data[0] = Instructions.ConfigSections.ConnectionDetails;
      data.SetRange(1, serialNumber.FromIA5String());
      data[9] = (byte)slot;

      Send(Instructions.Config.Read, data.ToBytes());

      // A reply equal to the bytes of ByteArray(0, 4) means the slot has no details and yields
      // null; otherwise the reply is NUL-separated ASCII fields in the order listed below.
      if (received.SequenceEqual(new ByteArray(0, 4).ToBytes()))
        return null;
      else {

        var parts = Encoding.ASCII.GetString(received).Split('\x00');

        return new ConnectionDetail {
          AccountID = parts.Length > 0 ? parts[0] : "",
          Key = parts.Length > 1 ? parts[1] : "",
          Hostname = parts.Length > 2 ? parts[2] : "",
          Description = parts.Length > 3 ? parts[3] : "",
        };
      }
    }

    public void SetConnectionDetail(string serialNumber, int slot, ConnectionDetail connectionDetail) {

      // The trailing empty element makes the text end in NUL, so "A","K","H","D" become
      // A\0K\0H\0D\0; null fields join as empty. A null detail writes four NULs instead.
      var data = connectionDetail == null ? "\x00\x00\x00\x00" : string.Join("\x00", new string[] { connectionDetail.AccountID, connectionDetail.Key, connectionDetail.Hostname, connectionDetail.Description, "" });

      var bytes = new ByteArray(10);

      bytes[0] = Instructions.ConfigSections.ConnectionDetails;
      bytes.SetRange(1, serialNumber.FromIA5String());
      bytes[9] = (byte)slot;
      bytes.Append(Encoding.ASCII.GetBytes(data));

      Send(Instructions.Config.Write, bytes.ToBytes());
    }

    public CompanyCardDetail GetCompanyCardDetail(string serialNumber, int slot) {

      var data = new ByteArray(10);

      data[0] = Instructions.ConfigSections.CompanyCardDetails;
      data.SetRange(1, serialNumber.FromIA5String());
      data[9] = (byte)slot;

      Send(Instructions.Config.Read, data.ToBytes());

      // The reply starts with a 4-byte expiry time; if the first six bytes are zero, there is no
      // card and the method returns null.
      if (received.Take(6).SequenceEqual(new ByteArray(0, 6).ToBytes()))
        return null;
      else {
        
        // For serials starting "16", the text after the time is ASCII. Otherwise byte 4 selects
        // the encoding through TachographEncoding and the text starts at byte 5. The text holds
        // Name, then CardNumber, separated by NUL.
        var cardDetails = serialNumber.StartsWith("16") ? Encoding.ASCII.GetString(received.Subbyte(4, received.Length - 4)) : TachographEncoding.GetEncoding(received[4]).GetString(received.Subbyte(5, received.Length - 5));

        var parts = cardDetails.Split('\x00');

        return new CompanyCardDetail {
          Name = parts.Length > 0 ? parts[0] : "",
          CardNumber = parts.Length > 1 ? parts[1] : "",
          ExpiryDate = received.ToTimeReal(0),
        };
      }
    }

    public void SetCompanyCardDetail(string serialNumber, int slot, CompanyCardDetail companyCardDetail) {

      var data = string.Join("\x00", new string[] { companyCardDetail.Name, companyCardDetail.CardNumber, "" });

      // The 10-byte address is followed by the 4-byte expiry at 10-13 and then the NUL-terminated
      // ASCII text; companyCardDetail must not be null.
      var bytes = new ByteArray(10 + 4);

      bytes[0] = Instructions.ConfigSections.CompanyCardDetails;
      bytes.SetRange(1, serialNumber.FromIA5String());
      bytes[9] = (byte)slot;
      bytes.SetRange(10, ByteArray.FromTimeReal(companyCardDetail.ExpiryDate));
      bytes.Append(Encoding.ASCII.GetBytes(data));

      Send(Instructions.Config.Write, bytes.ToBytes());
    }

    public SlotStatus[] GetSlotStatus() {

      Send(Instructions.Config.Read, new byte[] { Instructions.ConfigSections.SlotState });

      // One status byte per slot across the device, each cast directly to SlotStatus.
      var status = new SlotStatus[received.Length];

      for (int i = 0; i < received.Length; i++)
        status[i] = (SlotStatus)received[i];

      return status;
    }

    public SlotStatus GetSlotStatus(string serialNumber, int slot) {

      var data = new ByteArray(10);

      data[0] = Instructions.ConfigSections.SlotState;
      data.SetRange(1, serialNumber.FromIA5String());
      data[9] = (byte)slot;

      Send(Instructions.Config.Read, data.ToBytes());

      // Only the first reply byte is used.
      return (SlotStatus)received[0];
    }

    public void SetSlotStatus(string serialNumber, int slot, SlotStatus status) {

      var bytes = new ByteArray(10 + 1);

      bytes[0] = Instructions.ConfigSections.SlotState;
      bytes.SetRange(1, serialNumber.FromIA5String());
      bytes[9] = (byte)slot;
      bytes[10] = (byte)status;

      Send(Instructions.Config.Write, bytes.ToBytes());
    }

    public string[] GetServers() {

      // Index 0 is never filled and stays null; entries 1-8 each take one request and skip the
      // reply's first two bytes.
      var servers = new string[9];

      for (int i = 1; i < servers.Length; i++) {
        Send(Instructions.Config.Read, new byte[] { Instructions.ConfigSections.Servers, (byte)i });
        servers[i] = received.ToIA5String(2, received.Length - 2);
      }

      return servers;
    }

    public void SetServers(string[] servers) {

      // Mirrors GetServers by starting at index 1, so a nine-element array gives eight writes.
      // Each entry goes out as a 128-byte zero-padded block: a fixed two-byte prefix, then the
      // trimmed name. A null entry sends the block with an empty name.
      for (int i = 1; i < servers.Length; i++) {

        var bytes = new ByteArray(128);

        bytes.SetRange(0, ByteArray.FromUInt16(0x1208));

        if (servers[i] != null)
          bytes.SetRange(2, servers[i].Trim().FromIA5String());

        Send(Instructions.Config.Write, ByteArray.Concat(new byte[] { Instructions.ConfigSections.Servers, (byte)i }, bytes.ToBytes()));
      }
    }

    /// <summary>
    /// Streams the file in 516-byte chunks. A final short chunk is still sent as a full buffer
    /// padded with zeros, so a 1,100-byte file gives three sends (516, 516, and 68 bytes plus 448
    /// zeros). Progress is raised at the start, after each chunk and at the end. The returned value
    /// is a constant, not derived from the upload.
    /// </summary>
    public ushort UploadFirmware(string filename) {

      const ushort RETRIEVE_ALL_UPLOAD_FILES = 0xFFFF;

      using (var fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read)) {

        var minimum = 0;
        var maximum = (int)fileStream.Length;

        OnProgress(new FileProgressEventArgs(minimum, maximum, 0));

        var reader = new System.IO.BinaryReader(fileStream);

        var firstLoop = true;

        while (true) {

          var buffer = new byte[516];

          if (reader.Read(buffer, 0, buffer.Length) == 0) {
            OnProgress(new FileProgressEventArgs(minimum, maximum, maximum));
            break;
          }

          // Only the first chunk waits 20 seconds; the timeout is reset to the default after the
          // send below.
          if (firstLoop)
            RequestTimeout = 20;

          try {
            Send(Instructions.Config.WriteFirmware, buffer);
          } catch (AcknowledgeTimeoutException) {
            RequestTimeout = defaultRequestTimeout;
            Send(Instructions.Config.WriteFirmware, buffer);
          }

          RequestTimeout = defaultRequestTimeout;

          firstLoop = false;

          OnProgress(new FileProgressEventArgs(minimum, maximum, (int)fileStream.Position));
        }

        reader.Close();
      }

      return RETRIEVE_ALL_UPLOAD_FILES;
    }

    public void Restore(ushort fileID) {

      // This one request waits 10 seconds. Only the low byte of fileID is sent, so 0xFFFF goes out
      // as 0xFF.
      RequestTimeout = 10;

      Send(Instructions.Config.RestoreFirmware, new byte[] { (byte)fileID });

      RequestTimeout = defaultRequestTimeout;
    }

    /// <summary>
    /// Builds and writes the packet, timestamps the send for the round-trip time, raises DataSent,
    /// then blocks in WaitForResponse. Afterwards received holds the payload of an acknowledge
    /// reply, or the whole packet for any other reply. Empty data gives a 5-byte packet.
    /// </summary>
    void Send(byte instruction, byte[] data) {

      var length = ByteArray.FromUInt16((ushort)data.Length);

      var request = new byte[data.Length + 4 + 1];

      request[PacketBytePosition.Header] = 0x55;
      request[PacketBytePosition.Instruction] = instruction;
      length.CopyTo(request, PacketBytePosition.Length);
      data.CopyTo(request, PacketBytePosition.Data);
      request[request.Length - 1] = Packet.GetChecksum(request);

      client.GetStream().Write(request, 0, request.Length);

      sendStartTime = DateTime.UtcNow;

      OnDataSent(new DataEventArgs(request));

      Thread.Sleep(1);

      WaitForResponse();
    }

    /// <summary>
    /// Resets the buffer to 4096 bytes, the largest packet accepted, and sets one absolute
    /// deadline. That deadline is shared by all later read steps, so RequestTimeout bounds the
    /// whole reply rather than each stage. Stream errors while polling become SendFailureException.
    /// </summary>
    void WaitForResponse() {

      insertPos = 0;
      received = new byte[4096]; // Maximum size of transfer
      timeout = DateTime.Now.AddSeconds(RequestTimeout);

      while (true) {

        try {
          if (client.GetStream().DataAvailable)
            break;
        } catch (Exception ex) {
          throw new SendFailureException(ex);
        }

        if (DateTime.Now > timeout)
          throw new AcknowledgeTimeoutException();

        Thread.Sleep(1);
      }

      ReadResponse(); // Once a byte is received attempt to read the rest of the response
    }

    /// <summary>
    /// insertPos is the next free index in received; both are reset for every request.
    /// </summary>
    int insertPos;
    byte[] received;

    DateTime timeout;
    DateTime sendStartTime;

    /// <summary>
    /// Discards bytes one at a time until 0x55, so stray bytes before a packet are skipped; the
    /// header is stored at received[0].
    /// </summary>
    bool LocateHeader() {

      while (true) {

        if (client.GetStream().DataAvailable && client.GetStream().ReadByte() == 0x55) {
          received[insertPos] = 0x55;
          insertPos += 1;
          return true;
        }

        if (DateTime.Now > timeout)
          throw new AcknowledgeTimeoutException();

        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Reads whatever is available until at least the header, instruction and two length bytes are
    /// present; it may read further, and the body loop counts those bytes too.
    /// </summary>
    bool LocateLength() {

      while (true) {

        if (client.GetStream().DataAvailable) {

          var readBytes = client.GetStream().Read(received, insertPos, received.Length - insertPos);

          insertPos += readBytes;
        }

        if (insertPos >= 4)
          return true;

        if (DateTime.Now > timeout)
          throw new AcknowledgeTimeoutException();

        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// DataReceived fires before the checksum check, so listeners also see corrupt packets. The
    /// high nibble of the instruction byte is the group, e.g. 0x4A is group 4.
    /// </summary>
    void ProcessReceived() {

      var roundTripTime = DateTime.UtcNow - sendStartTime;
      OnDataReceived(new DataEventArgs(received, roundTripTime.TotalMilliseconds));

      if (!Packet.CheckChecksum(received))
        throw new ChecksumFailureException();

      if (received[PacketBytePosition.Instruction] / 0x10 == Instructions.Groups.Acknowledge)
        ReceiveAcknowledge();
    }

    void ReadResponse() {

      if (!LocateHeader())
        return;

      if (!LocateLength())
        return;

      // A length field of 10 gives 4 + 10 + 1 = 15 bytes. A negative ToInt16 result, or a total
      // above the 4096-byte buffer, is rejected below.
      var packetLength = 4 + received.ToInt16(PacketBytePosition.Length) + 1; // Header + Length + Data + Checksum

      if (packetLength < 5 || packetLength > received.Length)
        throw new ChecksumFailureException();

      while (true) {

        if (client.GetStream().DataAvailable) {

          var readBytes = client.GetStream().Read(received, insertPos, received.Length - insertPos);

          insertPos += readBytes;
        }

        if (insertPos >= packetLength) {

          // Reads can overshoot into bytes beyond this packet; the resize keeps exactly
          // packetLength bytes and drops the rest.
          Array.Resize(ref received, packetLength); // Remove the empty portion of the array
          break;
        }

        if (DateTime.Now > timeout)
          throw new AcknowledgeTimeoutException();

        Thread.Sleep(1);
      }

      ProcessReceived();
    }

    /// <summary>
    /// Error replies throw through ReceiveError, and Failure throws CommandNotRecognisedException.
    /// Any other acknowledge moves the payload to index 0 and trims to its length, so callers index
    /// payload bytes from 0; an empty payload gives an empty array.
    /// </summary>
    void ReceiveAcknowledge() {

      switch (received[PacketBytePosition.Instruction]) {
        case Instructions.Acknowledge.Error:
          ReceiveError(); break;
        case Instructions.Acknowledge.Failure:
          throw new CommandNotRecognisedException();
        default:
          var resizeTo = received.ToInt16(PacketBytePosition.Length);

          if (resizeTo > 0) {
            Array.Copy(received, PacketBytePosition.Data, received, 0, resizeTo);
            Array.Resize(ref received, resizeTo);
          } else
            received = new byte[] { };
          break;
      }
    }

    /// <summary>
    /// A 2-byte payload is a code shown as hex in the general error message. Longer payloads skip
    /// two leading bytes and use the rest as text: length 7 reads 5 characters from byte 6. Shorter
    /// payloads give the general message with 0.
    /// </summary>
    void ReceiveError() {

      var errorLength = received.ToInt16(PacketBytePosition.Length);

      if (errorLength == 2)
        throw new DigiCardHotelException(string.Format(digiCardResort.Properties.Resources.GeneralError, received.ToHexString(4, 2)));

      else if (errorLength > 2)
        throw new DigiCardHotelException(received.ToIA5String(6, errorLength - 2));

      else
        throw new DigiCardHotelException(string.Format(digiCardResort.Properties.Resources.GeneralError, 0));
    }
  }
}
