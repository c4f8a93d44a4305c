namespace digiCardHotel {

  /// <summary>
  /// The frame checksum: the low byte of the sum of every byte before it.
  /// </summary>
  public static class Packet {

    /// <summary>
    /// Sums the whole buffer, so its last byte, where the checksum goes, must still be zero.
    /// </summary>
    public static byte GetChecksum(byte[] packet) {

      byte sum = 0;

      foreach (var b in packet)
        sum += b;

      return sum;
    }

    /// <summary>
    /// True when the last byte is the checksum of the bytes before it.
    /// </summary>
    public static bool CheckChecksum(byte[] packet) {

      byte sum = 0;

      for (int i = 0; i < packet.Length - 1; i++)
        sum += packet[i];

      return packet.Length > 0 && sum == packet[packet.Length - 1];
    }
  }
}
