namespace Tachosys.System {

  /// <summary>
  /// A flag byte read as a bool: any value other than zero is true.
  /// </summary>
  public struct Bit {

    readonly bool value;

    public Bit(byte value) {
      this.value = value != 0;
    }

    public static explicit operator Bit(byte value) {
      return new Bit(value);
    }

    public static implicit operator bool(Bit bit) {
      return bit.value;
    }
  }
}
