using System;
using System.Text;

namespace Tachosys.System {

  /// <summary>
  /// The tachograph code pages: 1 to 16 are ISO/IEC 8859-1 to 8859-16, 80 is KOI8-R and 85 is
  /// KOI8-U.
  /// </summary>
  public static class TachographEncoding {

    public static Encoding GetEncoding(byte codePage) {

      try {

        switch (codePage) {
          case 80: return Encoding.GetEncoding("koi8-r");
          case 85: return Encoding.GetEncoding("koi8-u");
          default: return Encoding.GetEncoding("iso-8859-" + codePage);
        }

      } catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException) {

        // A code page that the runtime lacks (Mono has no 8859-10, 13, 14 or 16) or that does
        // not exist is read as ISO/IEC 8859-1.
        return Encoding.GetEncoding("iso-8859-1");
      }
    }
  }
}
