/*
 * Asks a yes/no question and returns DialogResult.Yes or No. Where supported it uses a task dialog
 * without an icon, otherwise a MessageBox with the question icon.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ObveRix.Utilities
{
    sealed class QuestionBox
    {
        public static DialogResult Show(IWin32Window owner, String instruction, String text, String caption)
        {
            if(TaskDialog.IsPlatformSupported)
            {
                using TaskDialog d = new TaskDialog();
                d.OwnerWindowHandle = owner.Handle;
                d.InstructionText = instruction;
                d.Text = text;
                d.Caption = caption;
                d.Cancelable = true;
                d.StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No;
                d.Icon = TaskDialogStandardIcon.None;

                // Any outcome other than Yes, including closing the cancelable dialog, maps to No.
                return d.Show() == TaskDialogResult.Yes ? DialogResult.Yes : DialogResult.No;
            }
            else
            {
                // MessageBox returns its own result, which is Yes or No for these buttons.
                return MessageBox.Show(owner, instruction + "\r\n" + text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
        }
    }
}
