using ObveRix.Utilities;
using System;
using System.Windows.Forms;

namespace digiCardResort
{
    partial class PasswordPopupPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordPopupPanel));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.panelIcon = new digiCardResort.ImagePanel();
            this.imageButtonDone = new digiCardResort.ImageButton();
            this.labelException = new ObveRix.Utilities.AutoGrowLabel();
            this.labelPassword = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(226)))), ((int)(((byte)(225)))));
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(this.textBoxPassword, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.panelIcon, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.imageButtonDone, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.labelException, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.labelPassword, 1, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPassword_KeyDown);
            // 
            // panelIcon
            // 
            this.panelIcon.Image = global::digiCardResort.Properties.Resources.lock_25abe0;
            resources.ApplyResources(this.panelIcon, "panelIcon");
            this.panelIcon.Name = "panelIcon";
            this.tableLayoutPanel.SetRowSpan(this.panelIcon, 4);
            // 
            // imageButtonDone
            // 
            resources.ApplyResources(this.imageButtonDone, "imageButtonDone");
            this.imageButtonDone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonDone.HoverImage = global::digiCardResort.Properties.Resources.done_166686_white;
            this.imageButtonDone.Image = global::digiCardResort.Properties.Resources.done_166686_25abe0;
            this.imageButtonDone.Name = "imageButtonDone";
            this.imageButtonDone.Click += new System.EventHandler(this.imageButtonDone_Click);
            // 
            // labelException
            // 
            resources.ApplyResources(this.labelException, "labelException");
            this.tableLayoutPanel.SetColumnSpan(this.labelException, 2);
            this.labelException.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.labelException.Name = "labelException";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.labelPassword.Name = "labelPassword";
            // 
            // PasswordPopupPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PasswordPopupPanel";
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TextBox textBoxPassword;
        private ImageButton imageButtonDone;
        private ImagePanel panelIcon;
        private TableLayoutPanel tableLayoutPanel;
        private Label labelPassword;
        private AutoGrowLabel labelException;
    }
}
