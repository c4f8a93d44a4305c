namespace digiCardResort
{
    partial class LayoutDiagramPanel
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
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.imageButtonAdd = new ImageButton();
            this.labelDiagramName = new System.Windows.Forms.Label();
            this.imageButtonCollapse = new ImageButton();
            this.panelDiagram = new System.Windows.Forms.Panel();
            this.openFirmwareFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(225, 226, 225);
            this.tableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel.Controls.Add(this.imageButtonAdd, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDiagramName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.imageButtonCollapse, 2, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 1;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(352, 48);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // imageButtonAdd
            // 
            this.imageButtonAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.imageButtonAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonAdd.HoverImage = global::digiCardResort.Properties.Resources.add_166686_white;
            this.imageButtonAdd.Image = global::digiCardResort.Properties.Resources.add_166686_25abe0;
            this.imageButtonAdd.Location = new System.Drawing.Point(311, 8);
            this.imageButtonAdd.Name = "imageButtonAdd";
            this.imageButtonAdd.Size = new System.Drawing.Size(32, 32);
            this.imageButtonAdd.TabIndex = 4;
            this.imageButtonAdd.Click += new System.EventHandler(this.imageButtonAdd_Click);
            // 
            // labelDiagramName
            // 
            this.labelDiagramName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelDiagramName.AutoSize = true;
            this.labelDiagramName.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.labelDiagramName.Location = new System.Drawing.Point(3, 17);
            this.labelDiagramName.Name = "labelDiagramName";
            this.labelDiagramName.Size = new System.Drawing.Size(96, 13);
            this.labelDiagramName.TabIndex = 5;
            this.labelDiagramName.Text = "labelDiagramName";
            // 
            // imageButtonCollapse
            // 
            this.imageButtonCollapse.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.imageButtonCollapse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonCollapse.HoverImage = global::digiCardResort.Properties.Resources.expand_less_166686_white;
            this.imageButtonCollapse.Image = global::digiCardResort.Properties.Resources.expand_less_166686_25abe0;
            this.imageButtonCollapse.Location = new System.Drawing.Point(273, 8);
            this.imageButtonCollapse.Name = "imageButtonCollapse";
            this.imageButtonCollapse.Size = new System.Drawing.Size(32, 32);
            this.imageButtonCollapse.TabIndex = 6;
            this.imageButtonCollapse.Visible = false;
            this.imageButtonCollapse.Click += new System.EventHandler(this.imageButtonCollapse_Click);
            // 
            // panelDiagram
            // 
            this.panelDiagram.AutoScroll = true;
            this.panelDiagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDiagram.Location = new System.Drawing.Point(0, 48);
            this.panelDiagram.Name = "panelDiagram";
            this.panelDiagram.Size = new System.Drawing.Size(352, 235);
            this.panelDiagram.TabIndex = 1;
            // 
            // openFirmwareFileDialog
            // 
            this.openFirmwareFileDialog.Filter = "Firmware Files (*.bin)|*.bin|All Files|*.*";
            this.openFirmwareFileDialog.Title = "Open firmware file";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "json";
            this.saveFileDialog.Filter = "Configuration File|*.json|All Files|*.*";
            this.saveFileDialog.SupportMultiDottedExtensions = true;
            this.saveFileDialog.Title = "Export slot settings";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "json";
            this.openFileDialog.Filter = "Configuration File|*.json|All Files|*.*";
            this.openFileDialog.SupportMultiDottedExtensions = true;
            this.openFileDialog.Title = "Import slot settings";
            // 
            // LayoutDiagramPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(245, 245, 246);
            this.Controls.Add(this.panelDiagram);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "LayoutDiagramPanel";
            this.Size = new System.Drawing.Size(352, 283);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private ImageButton imageButtonAdd;
        private System.Windows.Forms.Label labelDiagramName;
        private System.Windows.Forms.Panel panelDiagram;
        private ImageButton imageButtonCollapse;
        private System.Windows.Forms.OpenFileDialog openFirmwareFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
