/*
 * Asks whether to download an upgrade, be reminded later or stop asking. Where the platform
 * supports task dialogs it uses one with two command links and a footer check box; otherwise it
 * uses the SoftwareUpgrade form. The constructor picks the path once. The text properties reach
 * controls only on the task dialog path. Show maps either path's outcome onto
 * ApplicationUpgradeBoxResult, and Dispose releases whichever objects that path created.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;
using ObveRix.Utilities;

namespace ObveRix.Utilities
{
    sealed class ApplicationUpgradeBox:
        IDisposable
    {
        /// <summary>
        /// Kept only for the SoftwareUpgrade path, where Show passes it as the form's owner.
        /// </summary>
        IWin32Window owner;
        SoftwareUpgrade messageBox;

        TaskDialog dialog;
        TaskDialogCommandLink commandDownload;
        TaskDialogCommandLink commandRemind;
        /// <summary>
        /// Set by a command link's click handler just before it closes the dialog with Ok; Show
        /// reads it only after an Ok result.
        /// </summary>
        ApplicationUpgradeBoxResult result;
        String footerText;
        String downloadText;
        String remindText;

        public ApplicationUpgradeBox(IWin32Window owner, String instruction, String caption)
        {
            // The branch taken here decides which fields are populated: either dialog and the two
            // command links, or owner and messageBox, while the other set stays null.
            if(TaskDialog.IsPlatformSupported)
            {
                dialog = new TaskDialog()
                {
                    OwnerWindowHandle = owner.Handle,
                    InstructionText = instruction,
                    Caption = caption,
                    Cancelable = true,
                    StandardButtons = TaskDialogStandardButtons.Close,
                    Icon = TaskDialogStandardIcon.Information,
                    FooterCheckBoxChecked = false
                };

                commandDownload = new TaskDialogCommandLink();
                commandDownload.Click += commandDownload_Click;

                commandRemind = new TaskDialogCommandLink();
                commandRemind.Click += commandRemind_Click;

                dialog.Controls.Add(commandDownload);
                dialog.Controls.Add(commandRemind);
            }
            else
            {
                this.owner = owner;

                messageBox = new SoftwareUpgrade();
                messageBox.Title = caption;
                messageBox.Prompt = instruction;
            }
        }

        /// <summary>
        /// Each field is checked for null because only one path's objects were ever created.
        /// </summary>
        public void Dispose()
        {
            if (messageBox != null)
            {
                messageBox.Close();
            }
            if (dialog != null)
            {
                dialog.Dispose();
            }
        }

        void commandDownload_Click(System.Object sender, System.EventArgs e)
        {
            result = Utilities.ApplicationUpgradeBoxResult.Download;
            if(dialog != null)
            {
                dialog.Close(TaskDialogResult.Ok);
            }
        }

        void commandRemind_Click(System.Object sender, System.EventArgs e)
        {
            result = Utilities.ApplicationUpgradeBoxResult.Remind;
            if(dialog != null)
            {
                dialog.Close(TaskDialogResult.Ok);
            }
        }

        public String Instruction { get; set; }

        public String Caption { get; set; }

        /// <summary>
        /// On the task dialog path this labels the footer check box, which Show treats as
        /// do-not-ask-again; otherwise the text is only stored.
        /// </summary>
        public String FooterText
        {
            get { return footerText; }
            set
            {
                footerText = value;
                if(dialog != null)
                {
                    dialog.FooterCheckBoxText = value;
                }
            }
        }

        public String DownloadText
        {
            get { return downloadText; }
            set
            {
                downloadText = value;
                if(commandDownload != null)
                {
                    // Carriage returns are stripped, so a CRLF in the text becomes a bare line
                    // feed in the link text.
                    commandDownload.Text = value.Replace("\r", "");
                }
            }
        }

        public String RemindText
        {
            get { return remindText; }
            set
            {
                remindText = value;
                if(commandRemind != null)
                {
                    commandRemind.Text = value;
                }
            }
        }

        public ApplicationUpgradeBoxResult Show()
        {
            if(TaskDialog.IsPlatformSupported)
            {
                // Only the command links close with Ok; the Close button or Escape give another
                // result, which falls through to the check box test.
                if (dialog.Show() == TaskDialogResult.Ok)
                {
                    return this.result;
                }
                else if (dialog.FooterCheckBoxChecked == true)
                {
                    return Utilities.ApplicationUpgradeBoxResult.DoNotAskAgain;
                }
                else
                {
                    return Utilities.ApplicationUpgradeBoxResult.Remind;
                }
            }
            else
            {
                // SoftwareUpgrade returns OK for Download and Ignore for Remind. Its cancel button
                // returns Cancel only when the do-not-ask box is checked, and Ignore otherwise, so
                // an unchecked cancel counts as Remind.
                switch(messageBox.Show(owner))
                {
                    case DialogResult.OK:
                        return Utilities.ApplicationUpgradeBoxResult.Download;
                    case DialogResult.Cancel:
                        return Utilities.ApplicationUpgradeBoxResult.DoNotAskAgain;
                    default:
                        return Utilities.ApplicationUpgradeBoxResult.Remind;
                }
            }
        }
    }
}
