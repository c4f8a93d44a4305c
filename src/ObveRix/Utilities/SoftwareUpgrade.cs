/*
 * Provides the modal upgrade prompt used where task dialogs are unavailable. Download returns OK,
 * Remind returns Ignore, and the cancel button returns Cancel only when the do-not-ask box is
 * checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObveRix.Utilities
{
    public class SoftwareUpgrade: Form
    {
        public SoftwareUpgrade()
        {
            InitializeComponent();
        }

        public DialogResult Show(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        public DialogResult Show(IWin32Window owner, String prompt)
        {
            Prompt = prompt;

            return Show(owner);
        }

        public String Prompt
        {
            get { return labelPrompt.Text; }

            set
            {
                labelPrompt.Text = value;
                var size = TextRenderer.MeasureText(labelPrompt.Text, labelPrompt.Font, labelPrompt.Size, TextFormatFlags.WordBreak);
                // Adjusts the form by the difference between the label's designed height and the
                // measured text height, never going below the icon height; for example, a label of
                // 100, text of 40 and an icon of 32 give Height -= 60.
                Height -= labelPrompt.Height - Math.Max(size.Height, pictureIcon.Height);
            }
        }

        public String Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            // Overrides the button's designed Cancel result: with the box unchecked it yields
            // Ignore, the same as Remind.
            DialogResult = checkDoNotAsk.Checked ? DialogResult.Cancel : DialogResult.Ignore;
        }

        private void pictureIcon_Paint(Object sender, PaintEventArgs e)
        {
            // Draws the system information icon at the picture box's top left corner.
            e.Graphics.DrawIcon(SystemIcons.Information, 0, 0);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        System.ComponentModel.IContainer components;
        PictureBox pictureIcon;
        Label labelPrompt;
        internal Button buttonCancel;
        CheckBox checkDoNotAsk;
        Button buttonDownload;
        Button buttonRemind;

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SoftwareUpgrade));
            pictureIcon = new PictureBox();
            labelPrompt = new Label();
            buttonCancel = new Button();
            checkDoNotAsk = new CheckBox();
            buttonDownload = new Button();
            buttonRemind = new Button();
            var tableLayoutPanel = new TableLayoutPanel();
            var tableLayoutPanelFooter = new TableLayoutPanel();
            var tableLayoutPanelButtons = new TableLayoutPanel();
            tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureIcon).BeginInit();
            tableLayoutPanelFooter.SuspendLayout();
            tableLayoutPanelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanelDialog
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanelDialog");
            tableLayoutPanel.Controls.Add(pictureIcon, 0, 0);
            tableLayoutPanel.Controls.Add(labelPrompt, 1, 0);
            tableLayoutPanel.Controls.Add(tableLayoutPanelFooter, 1, 2);
            tableLayoutPanel.Controls.Add(tableLayoutPanelButtons, 1, 1);
            tableLayoutPanel.Name = "tableLayoutPanelDialog";
            // 
            // pictureIcon
            // 
            resources.ApplyResources(pictureIcon, "pictureIcon");
            pictureIcon.Name = "pictureIcon";
            pictureIcon.TabStop = false;
            pictureIcon.Paint += pictureIcon_Paint;
            // 
            // labelPrompt
            // 
            resources.ApplyResources(labelPrompt, "labelPrompt");
            labelPrompt.Name = "labelPrompt";
            labelPrompt.UseMnemonic = false;
            // 
            // tableLayoutPanelFooter
            // 
            resources.ApplyResources(tableLayoutPanelFooter, "tableLayoutPanelFooter");
            tableLayoutPanelFooter.Controls.Add(buttonCancel, 1, 0);
            tableLayoutPanelFooter.Controls.Add(checkDoNotAsk, 0, 0);
            tableLayoutPanelFooter.Name = "tableLayoutPanelFooter";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // checkDoNotAsk
            // 
            resources.ApplyResources(checkDoNotAsk, "checkDoNotAsk");
            checkDoNotAsk.Name = "checkDoNotAsk";
            checkDoNotAsk.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelButtons
            // 
            resources.ApplyResources(tableLayoutPanelButtons, "tableLayoutPanelButtons");
            tableLayoutPanelButtons.Controls.Add(buttonDownload, 0, 0);
            tableLayoutPanelButtons.Controls.Add(buttonRemind, 1, 0);
            tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            // 
            // buttonDownload
            // 
            resources.ApplyResources(buttonDownload, "buttonDownload");
            buttonDownload.DialogResult = DialogResult.OK;
            buttonDownload.Name = "buttonDownload";
            buttonDownload.UseVisualStyleBackColor = true;
            // 
            // buttonRemind
            // 
            resources.ApplyResources(buttonRemind, "buttonRemind");
            buttonRemind.DialogResult = DialogResult.Ignore;
            buttonRemind.Name = "buttonRemind";
            buttonRemind.UseVisualStyleBackColor = true;
            // 
            // SoftwareUpgrade
            // 
            AcceptButton = buttonDownload;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(tableLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SoftwareUpgrade";
            ShowInTaskbar = false;
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureIcon).EndInit();
            tableLayoutPanelFooter.ResumeLayout(false);
            tableLayoutPanelFooter.PerformLayout();
            tableLayoutPanelButtons.ResumeLayout(false);
            tableLayoutPanelButtons.PerformLayout();
            ResumeLayout(false);
        }
    }
}
