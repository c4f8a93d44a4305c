/*
 * A growable byte buffer, plus static helpers that write numbers as big-endian bytes, join and
 * slice arrays, and compare contents. ByteArray wraps a List<byte>. The indexer works only on
 * existing positions, while SetRange and Append can make the list longer. ToBytes returns a new
 * array copied from the list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tachosys.System {

  /// <summary>
  /// A byte buffer that grows as bytes are set or appended past its end. Numbers of several bytes
  /// are big-endian.
  /// </summary>
  public class ByteArray {

    readonly List<byte> bytes;

    public ByteArray(int length) {
      bytes = new List<byte>(new byte[length]);
    }

    public ByteArray(byte value, int count) {
      bytes = Enumerable.Repeat(value, count).ToList();
    }

    public byte this[int index] {
      get { return bytes[index]; }
      set { bytes[index] = value; }
    }

    /// <summary>
    /// Overwrites bytes from index onward and appends any that fall past the end. With Count 4,
    /// SetRange(3, {A, B, C}) overwrites [3] and adds two bytes, giving Count 6.
    /// </summary>
    public void SetRange(int index, byte[] values) {

      for (int i = 0; i < values.Length; i++)
        if (index + i < bytes.Count)
          bytes[index + i] = values[i];
        else
          bytes.Add(values[i]);
    }

    public void Append(byte[] values) {
      bytes.AddRange(values);
    }

    public byte[] ToBytes() {
      return bytes.ToArray();
    }

    public static byte[] FromUInt16(ushort value) {
      // The high byte comes first: 0x1234 gives {0x12, 0x34}.
      return new byte[] { (byte)(value >> 8), (byte)value };
    }

    public static byte[] FromTimeReal(TimeReal value) {
      var seconds = value.Seconds;
      // Writes four bytes, most significant first. Each cast keeps only the low eight bits of its
      // shifted value.
      return new byte[] { (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds };
    }

    public static byte[] Concat(params byte[][] arrays) {
      return arrays.SelectMany(a => a).ToArray();
    }

    public static byte[] Subbyte(byte[] data, int start, int length) {
      var result = new byte[length];
      global::System.Array.Copy(data, start, result, 0, length);
      return result;
    }

    /// <summary>
    /// Compares the contents of two arrays.
    /// </summary>
    public static bool Equals(byte[] a, byte[] b) {
      // Two nulls count as equal, but a null against an array does not.
      if (a == null || b == null)
        return a == b;
      return a.SequenceEqual(b);
    }
  }
}
