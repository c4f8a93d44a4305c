/*
 * Loads fonts from byte arrays into a process-wide private font collection and exposes the loaded
 * families through Families.
 */
using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace ObveRix.Utilities
{
    sealed class PrivateFonts
    {
        static PrivateFontCollection pfc;

        static PrivateFonts()
        {
            pfc = new PrivateFontCollection();
        }

        public static void AddFontFromResource(Byte[] resource)
        {
            int length = resource.Length;
            // The bytes are copied into unmanaged memory because both font calls below take a
            // pointer and a length.
            IntPtr buffer = Marshal.AllocCoTaskMem(length);

            Marshal.Copy(resource, 0, buffer, length);

            uint cFonts = 0;
            // Also registers the font with GDI for this process, so GDI-based text rendering can
            // find it.
            AddFontMemResourceEx(buffer, (UInt32)length, System.IntPtr.Zero, ref cFonts);

            pfc.AddMemoryFont(buffer, length);

            Marshal.FreeCoTaskMem(buffer);
        }

        public static System.Drawing.FontFamily[] Families
        {
            get { return pfc.Families; }
        }

        [DllImport("gdi32.dll", EntryPoint = "AddFontMemResourceEx")]
        static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);
    }
}
