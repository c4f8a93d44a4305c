using System;
using System.Windows.Forms;

namespace ObveRix.Utilities
{
    /// <summary>
    /// Shows the wait cursor on every open form from construction until Dispose.
    /// </summary>
    internal sealed class Hourglass : IDisposable
    {
        public Hourglass()
        {
            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Application.UseWaitCursor = false;
            Cursor.Current = Cursors.Default;
        }
    }
}
