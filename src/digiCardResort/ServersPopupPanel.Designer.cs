namespace digiCardResort
{
    partial class ServersPopupPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServersPopupPanel));
            this.textBoxHostName8 = new System.Windows.Forms.TextBox();
            this.textBoxHostName7 = new System.Windows.Forms.TextBox();
            this.textBoxHostName6 = new System.Windows.Forms.TextBox();
            this.textBoxHostName5 = new System.Windows.Forms.TextBox();
            this.textBoxHostName4 = new System.Windows.Forms.TextBox();
            this.imageButtonDone = new digiCardResort.ImageButton();
            this.textBoxHostName3 = new System.Windows.Forms.TextBox();
            this.textBoxHostName2 = new System.Windows.Forms.TextBox();
            this.textBoxHostName1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            digiCardResort.ImagePanel panel1 = new digiCardResort.ImagePanel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(226)))), ((int)(((byte)(225)))));
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(this.textBoxHostName8, 2, 8);
            tableLayoutPanel.Controls.Add(this.textBoxHostName7, 2, 7);
            tableLayoutPanel.Controls.Add(this.textBoxHostName6, 2, 6);
            tableLayoutPanel.Controls.Add(this.textBoxHostName5, 2, 5);
            tableLayoutPanel.Controls.Add(this.textBoxHostName4, 2, 4);
            tableLayoutPanel.Controls.Add(this.imageButtonDone, 3, 9);
            tableLayoutPanel.Controls.Add(this.textBoxHostName3, 2, 3);
            tableLayoutPanel.Controls.Add(label3, 1, 3);
            tableLayoutPanel.Controls.Add(this.textBoxHostName2, 2, 2);
            tableLayoutPanel.Controls.Add(this.textBoxHostName1, 2, 1);
            tableLayoutPanel.Controls.Add(panel1, 0, 0);
            tableLayoutPanel.Controls.Add(label1, 1, 1);
            tableLayoutPanel.Controls.Add(label2, 1, 2);
            tableLayoutPanel.Controls.Add(this.label4, 1, 0);
            tableLayoutPanel.Controls.Add(label5, 1, 4);
            tableLayoutPanel.Controls.Add(label6, 1, 5);
            tableLayoutPanel.Controls.Add(label7, 1, 6);
            tableLayoutPanel.Controls.Add(label8, 1, 7);
            tableLayoutPanel.Controls.Add(label9, 1, 8);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // textBoxHostName8
            // 
            this.textBoxHostName8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName8, "textBoxHostName8");
            this.textBoxHostName8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName8.Name = "textBoxHostName8";
            // 
            // textBoxHostName7
            // 
            this.textBoxHostName7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName7, "textBoxHostName7");
            this.textBoxHostName7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName7.Name = "textBoxHostName7";
            // 
            // textBoxHostName6
            // 
            this.textBoxHostName6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName6, "textBoxHostName6");
            this.textBoxHostName6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName6.Name = "textBoxHostName6";
            // 
            // textBoxHostName5
            // 
            this.textBoxHostName5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName5, "textBoxHostName5");
            this.textBoxHostName5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName5.Name = "textBoxHostName5";
            // 
            // textBoxHostName4
            // 
            this.textBoxHostName4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName4, "textBoxHostName4");
            this.textBoxHostName4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName4.Name = "textBoxHostName4";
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
            // textBoxHostName3
            // 
            this.textBoxHostName3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName3, "textBoxHostName3");
            this.textBoxHostName3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName3.Name = "textBoxHostName3";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label3.Name = "label3";
            // 
            // textBoxHostName2
            // 
            this.textBoxHostName2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName2, "textBoxHostName2");
            this.textBoxHostName2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName2.Name = "textBoxHostName2";
            // 
            // textBoxHostName1
            // 
            this.textBoxHostName1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxHostName1, "textBoxHostName1");
            this.textBoxHostName1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName1.Name = "textBoxHostName1";
            // 
            // panel1
            // 
            panel1.Image = global::digiCardResort.Properties.Resources.server_25abe0;
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            tableLayoutPanel.SetRowSpan(panel1, 3);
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
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            tableLayoutPanel.SetColumnSpan(this.label4, 2);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            label9.Name = "label9";
            // 
            // ServersPopupPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(tableLayoutPanel);
            this.Name = "ServersPopupPanel";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private digiCardResort.ImageButton imageButtonDone;
        private System.Windows.Forms.TextBox textBoxHostName3;
        private System.Windows.Forms.TextBox textBoxHostName2;
        private System.Windows.Forms.TextBox textBoxHostName1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxHostName5;
        private System.Windows.Forms.TextBox textBoxHostName4;
        private System.Windows.Forms.TextBox textBoxHostName8;
        private System.Windows.Forms.TextBox textBoxHostName7;
        private System.Windows.Forms.TextBox textBoxHostName6;
    }
}
