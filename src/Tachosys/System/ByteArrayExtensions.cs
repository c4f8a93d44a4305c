/*
 * Reads values from byte arrays at an offset in big-endian order, and converts between ASCII text
 * and bytes. ToTimeReal reads the layout that ByteArray.FromTimeReal writes, and Subbyte forwards
 * to ByteArray.Subbyte.
 */
using System.Linq;
using System.Text;

namespace Tachosys.System {

  public static class ByteArrayExtensions {

    public static byte[] Subbyte(this byte[] data, int start, int length) {
      return ByteArray.Subbyte(data, start, length);
    }

    /// <summary>
    /// ASCII text of the range, up to its first NUL.
    /// </summary>
    public static string ToIA5String(this byte[] data, int start, int length) {
      // The ASCII encoding decodes any byte above 0x7F as '?'.
      var text = Encoding.ASCII.GetString(data, start, length);
      var end = text.IndexOf('\0');
      return end < 0 ? text : text.Substring(0, end);
    }

    public static byte ToUInt8(this byte[] data, int index) {
      return data[index];
    }

    public static short ToInt16(this byte[] data, int index) {
      // The cast to short keeps the sign: bytes FF FE read as -2.
      return (short)((data[index] << 8) | data[index + 1]);
    }

    public static TimeReal ToTimeReal(this byte[] data, int index) {
      // The shifts use int arithmetic, so a first byte of 0x80 or more sets the sign bit. The
      // unchecked cast to uint restores the unsigned value.
      return new TimeReal((uint)(data[index] << 24 | data[index + 1] << 16 | data[index + 2] << 8 | data[index + 3]));
    }

    public static string ToHexString(this byte[] data, int start, int length) {
      // Writes two uppercase hex digits per byte. Skip and Take stop at the end of the array
      // instead of throwing.
      return string.Concat(data.Skip(start).Take(length).Select(b => b.ToString("X2")));
    }
  }

  public static class StringExtensions {

    public static byte[] FromIA5String(this string value) {
      // Characters outside ASCII become '?' bytes.
      return Encoding.ASCII.GetBytes(value);
    }
  }
}
