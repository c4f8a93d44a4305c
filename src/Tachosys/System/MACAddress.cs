/*
 * Holds its own copy of an address's bytes, orders addresses byte by byte, and prints them as
 * hyphen-separated hex.
 */
using System.Linq;

namespace Tachosys.System {

  public class MACAddress {

    readonly byte[] address;

    public MACAddress(byte[] address) {
      // The clone means that later changes to the caller's array don't reach this object.
      this.address = (byte[])address.Clone();
    }

    public int CompareTo(MACAddress other) {

      // Compares byte by byte up to the shorter length. If all those bytes match, the shorter
      // address sorts first.
      for (int i = 0; i < address.Length && i < other.address.Length; i++)
        if (address[i] != other.address[i])
          return address[i].CompareTo(other.address[i]);

      return address.Length.CompareTo(other.address.Length);
    }

    /// <summary>
    /// Hex pairs joined by hyphens, e.g. 00-1A-2B-3C-4D-5E.
    /// </summary>
    public override string ToString() {
      return string.Join("-", address.Select(b => b.ToString("X2")));
    }
  }
}
