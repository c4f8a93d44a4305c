using ObveRix.Utilities;
using System;
using System.Windows.Forms;

namespace digiCardResort
{
    partial class NetworkPopupPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkPopupPanel));
            this.imageButtonDone = new digiCardResort.ImageButton();
            this.textBoxVersion = new System.Windows.Forms.TextBox();
            this.textBoxMACAddress = new System.Windows.Forms.TextBox();
            this.textBoxIPAddress = new System.Windows.Forms.TextBox();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            digiCardResort.ImagePanel imagePanel1 = new digiCardResort.ImagePanel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(226)))), ((int)(((byte)(225)))));
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(this.imageButtonDone, 3, 3);
            tableLayoutPanel.Controls.Add(this.textBoxVersion, 2, 2);
            tableLayoutPanel.Controls.Add(label3, 1, 2);
            tableLayoutPanel.Controls.Add(this.textBoxMACAddress, 2, 1);
            tableLayoutPanel.Controls.Add(this.textBoxIPAddress, 2, 0);
            tableLayoutPanel.Controls.Add(imagePanel1, 0, 0);
            tableLayoutPanel.Controls.Add(label1, 1, 0);
            tableLayoutPanel.Controls.Add(label2, 1, 1);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // imageButtonDone
            // 
            this.imageButtonDone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonDone.HoverImage = global::digiCardResort.Properties.Resources.done_166686_white;
            this.imageButtonDone.Image = global::digiCardResort.Properties.Resources.done_166686_25abe0;
            resources.ApplyResources(this.imageButtonDone, "imageButtonDone");
            this.imageButtonDone.Name = "imageButtonDone";
            this.imageButtonDone.Click += new System.EventHandler(this.imageButtonDone_Click);
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxVersion, "textBoxVersion");
            this.textBoxVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.ReadOnly = true;
            this.textBoxVersion.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label3.Name = "label3";
            // 
            // textBoxMACAddress
            // 
            this.textBoxMACAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxMACAddress, "textBoxMACAddress");
            this.textBoxMACAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxMACAddress.Name = "textBoxMACAddress";
            this.textBoxMACAddress.ReadOnly = true;
            this.textBoxMACAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // textBoxIPAddress
            // 
            this.textBoxIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxIPAddress, "textBoxIPAddress");
            this.textBoxIPAddress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxIPAddress.Name = "textBoxIPAddress";
            this.textBoxIPAddress.ReadOnly = true;
            this.textBoxIPAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // imagePanel1
            // 
            imagePanel1.Image = global::digiCardResort.Properties.Resources.cable_25abe0;
            resources.ApplyResources(imagePanel1, "panel1");
            imagePanel1.Name = "panel1";
            tableLayoutPanel.SetRowSpan(imagePanel1, 3);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label2.Name = "label2";
            // 
            // NetworkPopupPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(tableLayoutPanel);
            this.Name = "NetworkPopupPanel";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private TextBox textBoxVersion;
        private TextBox textBoxMACAddress;
        private TextBox textBoxIPAddress;
        private ImageButton imageButtonDone;
    }
}
