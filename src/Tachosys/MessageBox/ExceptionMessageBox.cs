using System;
using System.Text;
using System.Windows.Forms;

namespace Tachosys.MessageBox
{
    /// <summary>
    /// Shows an exception's message followed by those of its inner exceptions, one per line.
    /// </summary>
    public class ExceptionMessageBox
    {
        private readonly Exception exception;
        private readonly ExceptionMessageBoxButtons buttons;

        public ExceptionMessageBox(Exception exception)
            : this(exception, ExceptionMessageBoxButtons.OK)
        {
        }

        public ExceptionMessageBox(Exception exception, ExceptionMessageBoxButtons buttons)
        {
            this.exception = exception;
            this.buttons = buttons;
        }

        /// <summary>
        /// Without a caption the owner form's title is used.
        /// </summary>
        public string Caption { get; set; }

        public ExceptionMessageBoxSymbol Symbol { get; set; }

        public ExceptionMessageBoxDialogResult Show(IWin32Window owner)
        {
            StringBuilder text = new StringBuilder();

            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                text.AppendLine(ex.Message);
            }

            string caption = Caption ?? (owner as Form)?.Text ?? string.Empty;
            MessageBoxIcon icon = Symbol == ExceptionMessageBoxSymbol.Information ? MessageBoxIcon.Information : MessageBoxIcon.Error;

            // The namespace Tachosys.MessageBox hides the Windows Forms class of that name here.
            DialogResult result = global::System.Windows.Forms.MessageBox.Show(owner, text.ToString().TrimEnd(), caption,
                buttons == ExceptionMessageBoxButtons.OKCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK, icon);

            return result == DialogResult.Cancel ? ExceptionMessageBoxDialogResult.Cancel : ExceptionMessageBoxDialogResult.OK;
        }
    }
}
