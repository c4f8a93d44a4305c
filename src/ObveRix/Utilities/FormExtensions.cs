/*
 * Restores a minimized or maximized form to its normal size and position by calling the Win32
 * ShowWindow with SW_RESTORE.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObveRix.Utilities
{
    static class FormExtensions
    {
        const Int32 SW_RESTORE = 9;

        [DllImport("user32.dll")]
        static extern Int32 ShowWindowAsync(System.IntPtr hWnd, Int32 nCmdShow);

        [DllImport("user32.dll")]
        static extern Int32 ShowWindow(System.IntPtr hWnd, Int32 nCmdShow);

        /// <summary>
        /// Reading f.Handle creates the window handle if the form has none yet.
        /// </summary>
        public static void Restore(this Form f)
        {
            ShowWindow(f.Handle, SW_RESTORE);
        }
    }
}
