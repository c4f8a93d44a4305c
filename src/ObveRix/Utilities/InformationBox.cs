/*
 * Shows a modal information message with a single Close button, as a task dialog where the
 * platform supports one and as a plain MessageBox otherwise.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ObveRix.Utilities
{
    sealed class InformationBox
    {
        public static void Show(IWin32Window owner, String instruction, String text, String caption)
        {
            if(TaskDialog.IsPlatformSupported)
            {
                using TaskDialog d = new TaskDialog();
                // owner is dereferenced here, so it must be non-null on this path.
                d.OwnerWindowHandle = owner.Handle;
                d.InstructionText = instruction;
                d.Text = text;
                d.Caption = caption;
                d.Cancelable = true;
                d.StandardButtons = TaskDialogStandardButtons.Close;
                d.Icon = TaskDialogStandardIcon.Information;

                d.Show();
            }
            else
            {
                // MessageBox has no separate instruction line, so the instruction and text are
                // joined with a line break.
                MessageBox.Show(owner, instruction + "\r\n" + text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
