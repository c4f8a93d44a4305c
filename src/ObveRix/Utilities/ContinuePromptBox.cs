/*
 * Asks whether to continue, skip or cancel, and returns a ContinuePromptBoxResult. Where task
 * dialogs are supported, each choice is a command link whose click records the result and closes
 * the dialog with Ok, and Show then returns that recorded result. Without task dialogs it falls
 * back to an OK/Cancel MessageBox, so Skip is never returned there.
 */
using System;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Forms;
using digiCardResort;

namespace ObveRix.Utilities
{
    sealed class ContinuePromptBox
    {
        ContinuePromptBoxResult result;
        TaskDialog dialog;
        String caption;
        String text;

        /// <summary>
        /// Passes no skip text, so no skip link is added.
        /// </summary>
        public ContinuePromptBox(IWin32Window owner, String instruction, String text, String continueText, String cancelText, TaskDialogStandardIcon icon, String caption)
            : this(owner, instruction, text, continueText, null, cancelText, icon, caption)
        {
        }

        /// <summary>
        /// Passes a null skip caption, so the skip link is labelled MessageBoxButtonText.Ignore.
        /// </summary>
        public ContinuePromptBox(IWin32Window owner, String instruction, String text, String continueText, String skipText, String cancelText, TaskDialogStandardIcon icon, String caption)
            : this(owner, instruction, text, continueText, null, skipText, cancelText, icon, caption)
        {
        }

        public ContinuePromptBox(IWin32Window owner, String instruction, String text, String continueText, String skipButtonCaption, String skipText, String cancelText, TaskDialogStandardIcon icon, String caption)
        {
            if (TaskDialog.IsPlatformSupported)
            {
                // A null owner gives a zero handle, leaving the dialog without an owner window.
                dialog = new TaskDialog
                {
                    OwnerWindowHandle = owner == null ? IntPtr.Zero : owner.Handle,
                    InstructionText = instruction,
                    Text = text,
                    Caption = caption,
                    Cancelable = true,
                    Icon = icon
                };

                // The line break separates the link's label from the description line shown
                // beneath it.
                TaskDialogCommandLink continueButton = new TaskDialogCommandLink("continueButton", MessageBoxButtonText.Continue + "\n" + continueText);
                continueButton.Click += new EventHandler(continueButton_Click);
                dialog.Controls.Add(continueButton);

                // The skip link is added only when skipText is non-null; an empty string still
                // adds one.
                if (skipText != null)
                {
                    TaskDialogCommandLink skipButton = new TaskDialogCommandLink("skipButton", (String.IsNullOrEmpty(skipButtonCaption) ? MessageBoxButtonText.Ignore : skipButtonCaption) + "\n" + skipText);
                    skipButton.Click += new EventHandler(skipButton_Click);
                    dialog.Controls.Add(skipButton);
                }

                TaskDialogCommandLink cancelButton = new TaskDialogCommandLink("cancelButton", MessageBoxButtonText.Cancel + "\n" + cancelText);
                cancelButton.Click += new EventHandler(cancelButton_Click);
                dialog.Controls.Add(cancelButton);
            }
            else
            {
                this.caption = caption;
                // The fallback keeps only instruction, text and continueText. The skip and cancel
                // texts and the chosen icon are dropped, and Show always uses a warning icon.
                this.text = instruction + "\r\n" + text + "\r\n" + continueText;
            }
        }

        public ContinuePromptBoxResult Show()
        {
            if(TaskDialog.IsPlatformSupported)
            {
                // Closing without a link, through Escape or the title bar, gives a result other
                // than Ok and falls through to Cancel.
                if (dialog.Show() == TaskDialogResult.Ok)
                {
                    return this.result;
                }
            }
            else if (MessageBox.Show(null, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                return ContinuePromptBoxResult.Continue;
            }

            return ContinuePromptBoxResult.Cancel;
        }

        /// <summary>
        /// Each handler sets result before closing, because Show reads it only after the dialog
        /// returns Ok.
        /// </summary>
        void cancelButton_Click(object sender, EventArgs e)
        {
            result = ContinuePromptBoxResult.Cancel;
            if (dialog != null)
            {
                dialog.Close(TaskDialogResult.Ok);
            }
        }

        void continueButton_Click(object sender, EventArgs e)
        {
            result = ContinuePromptBoxResult.Continue;
            if (dialog != null)
            {
                dialog.Close(TaskDialogResult.Ok);
            }
        }

        void skipButton_Click(object sender, EventArgs e)
        {
            result = ContinuePromptBoxResult.Skip;
            if (dialog != null)
            {
                dialog.Close(TaskDialogResult.Ok);
            }
        }
    }
}
