/*
 * A value type holding a count of seconds. Equality, ordering and hashing all use that count
 * alone. It converts to a UTC DateTime for display, and ByteArray and ByteArrayExtensions write
 * and read it as four big-endian bytes.
 */
using System;

namespace Tachosys.System {

  /// <summary>
  /// Tachograph time: seconds since 1970-01-01 00:00 UTC, held in four bytes.
  /// </summary>
  public struct TimeReal : IComparable<TimeReal> {

    static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Zero seconds, the epoch itself. default(TimeReal) equals this value.
    /// </summary>
    public static readonly TimeReal MinValue = new TimeReal(0);

    public TimeReal(uint seconds) {
      Seconds = seconds;
    }

    public uint Seconds { get; }

    public int CompareTo(TimeReal other) {
      return Seconds.CompareTo(other.Seconds);
    }

    public override bool Equals(object obj) {
      return obj is TimeReal && ((TimeReal)obj).Seconds == Seconds;
    }

    public override int GetHashCode() {
      return Seconds.GetHashCode();
    }

    public string ToString(string format) {
      // Formats the UTC DateTime, with no conversion to local time.
      return ((DateTime)this).ToString(format);
    }

    public static bool operator ==(TimeReal a, TimeReal b) { return a.Seconds == b.Seconds; }
    public static bool operator !=(TimeReal a, TimeReal b) { return a.Seconds != b.Seconds; }
    public static bool operator <(TimeReal a, TimeReal b) { return a.Seconds < b.Seconds; }
    public static bool operator >(TimeReal a, TimeReal b) { return a.Seconds > b.Seconds; }
    public static bool operator <=(TimeReal a, TimeReal b) { return a.Seconds <= b.Seconds; }
    public static bool operator >=(TimeReal a, TimeReal b) { return a.Seconds >= b.Seconds; }

    /// <summary>
    /// The UTC time, as a DateTime of kind Utc.
    /// </summary>
    public static explicit operator DateTime(TimeReal value) {
      // AddSeconds takes a double, so every uint value converts. For example, 86400 gives 2
      // January 1970 00:00 UTC.
      return epoch.AddSeconds(value.Seconds);
    }
  }
}
