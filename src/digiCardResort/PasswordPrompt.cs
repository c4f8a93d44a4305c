/*
 * Builds a fixed-size password dialog entirely in code, with one masked entry or two depending on
 * the mode. Both text boxes share one TextChanged handler that decides whether OK is enabled.
 * Password reads only the first box. OK and Cancel close the form through their DialogResult
 * values, and Enter and Escape press them through AcceptButton and CancelButton.
 */
using ObveRix.Utilities;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace digiCardResort
{
    /// <summary>
    /// Asks for the password of an exported configuration file: a new one twice
    /// (<see cref="PromptFor.CreatePassword"/>) or the existing one once
    /// (<see cref="PromptFor.EnterPassword"/>). OK is enabled only for an entry that is not empty
    /// and, for a new password, only while both entries are equal.
    /// </summary>
    public class PasswordPrompt : Form
    {
        private readonly PromptFor promptFor;
        private readonly TextBox textBoxPassword;
        private readonly TextBox textBoxConfirm;
        private readonly Button buttonOK;

        public PasswordPrompt(PromptFor promptFor, string title)
        {
            this.promptFor = promptFor;
            bool create = promptFor == PromptFor.CreatePassword;
            // The buttons sit under the confirm row when a new password is asked for, so the
            // client height is 115 in that mode and 86 otherwise.
            int buttonTop = create ? 80 : 51;

            this.Text = title;
            this.Icon = Properties.Resources.App;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(320, buttonTop + 35);

            this.textBoxPassword = new TextBox() { Location = new Point(130, 12), Size = new Size(178, 20), UseSystemPasswordChar = true, TabIndex = 0 };
            // Always created, but added to the form only in create mode; in enter mode it stays
            // empty and the handler never compares against it.
            this.textBoxConfirm = new TextBox() { Location = new Point(130, 41), Size = new Size(178, 20), UseSystemPasswordChar = true, TabIndex = 1, Visible = create };
            // Starts disabled because both entries start empty; only textBox_TextChanged turns it
            // on.
            this.buttonOK = new Button() { Location = new Point(152, buttonTop), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK, Enabled = false, TabIndex = 2 };
            var buttonCancel = new Button() { Location = new Point(233, buttonTop), Size = new Size(75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel, TabIndex = 3 };

            this.textBoxPassword.TextChanged += this.textBox_TextChanged;
            this.textBoxConfirm.TextChanged += this.textBox_TextChanged;

            this.Controls.Add(new Label() { Location = new Point(12, 15), AutoSize = true, Text = create ? "New password:" : "Password:" });
            this.Controls.Add(this.textBoxPassword);
            if (create)
            {
                this.Controls.Add(new Label() { Location = new Point(12, 44), AutoSize = true, Text = "Confirm password:" });
                this.Controls.Add(this.textBoxConfirm);
            }
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(buttonCancel);

            this.AcceptButton = this.buttonOK;
            this.CancelButton = buttonCancel;

            // Called last, once every control has been added to Controls.
            FontHelper.UseStandardFont(this.Controls);
        }

        /// <summary>
        /// The password entered, read after the dialog has closed with OK.
        /// </summary>
        public string Password
        {
            get { return this.textBoxPassword.Text; }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            // In create mode, "abc" in both boxes enables OK, while "abc" and "ab" disables it. In
            // enter mode, any entry that is not empty enables it.
            this.buttonOK.Enabled = this.textBoxPassword.Text.Length > 0 &&
                (this.promptFor == PromptFor.EnterPassword || this.textBoxPassword.Text == this.textBoxConfirm.Text);
        }
    }
}
