namespace digiCardResort
{
partial class Settings
{
private System.ComponentModel.IContainer components = null;

#region Windows Form Designer generated code

private void InitializeComponent()
{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            System.Windows.Forms.Label label2;
            this.checkBoxSnapToGrid = new System.Windows.Forms.CheckBox();
            this.numericUpDownGridSize = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.labelApplicationUpgrade = new ObveRix.Utilities.AutoGrowLabel();
            this.labelUpgradeServiceFailure = new ObveRix.Utilities.AutoGrowLabel();
            this.linkApplication = new System.Windows.Forms.LinkLabel();
            this.linkWebServiceError = new System.Windows.Forms.LinkLabel();
            this.buttonResetLEDs = new ImageButton();
            this.buttonImport = new ImageButton();
            this.buttonExport = new ImageButton();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            ImagePanel panel1 = new ImagePanel();
            ImagePanel imagePanel1 = new ImagePanel();
            ImagePanel imagePanel2 = new ImagePanel();
            System.Windows.Forms.Label label1 = new ObveRix.Utilities.AutoGrowLabel();
            System.Windows.Forms.Label label4 = new ObveRix.Utilities.AutoGrowLabel();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ImagePanel imagePanel4 = new ImagePanel();
            ImagePanel imagePanel3 = new ImagePanel();
            ObveRix.Utilities.AutoGrowLabel label6 = new ObveRix.Utilities.AutoGrowLabel();
            System.Windows.Forms.Label autoGrowLabel1 = new ObveRix.Utilities.AutoGrowLabel();
            System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // panel1
            // 
            panel1.Image = global::digiCardResort.Properties.Resources.grid_25abe0;
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            tableLayoutPanel.SetRowSpan(panel1, 3);
            // 
            // imagePanel1
            // 
            imagePanel1.Image = global::digiCardResort.Properties.Resources.cached_25abe0;
            resources.ApplyResources(imagePanel1, "imagePanel1");
            imagePanel1.Name = "imagePanel1";
            tableLayoutPanel.SetRowSpan(imagePanel1, 3);
            // 
            // imagePanel2
            // 
            imagePanel2.Image = global::digiCardResort.Properties.Resources.update_25abe0;
            resources.ApplyResources(imagePanel2, "imagePanel2");
            imagePanel2.Name = "imagePanel2";
            tableLayoutPanel.SetRowSpan(imagePanel2, 5);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            tableLayoutPanel.SetColumnSpan(label1, 4);
            label1.Name = "label1";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            tableLayoutPanel.SetColumnSpan(label4, 4);
            label4.Name = "label4";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(imagePanel4, 0, 10);
            tableLayoutPanel.Controls.Add(imagePanel2, 0, 13);
            tableLayoutPanel.Controls.Add(imagePanel1, 0, 4);
            tableLayoutPanel.Controls.Add(panel1, 0, 0);
            tableLayoutPanel.Controls.Add(label1, 1, 0);
            tableLayoutPanel.Controls.Add(label2, 2, 1);
            tableLayoutPanel.Controls.Add(this.checkBoxSnapToGrid, 3, 1);
            tableLayoutPanel.Controls.Add(label3, 2, 2);
            tableLayoutPanel.Controls.Add(this.numericUpDownGridSize, 3, 2);
            tableLayoutPanel.Controls.Add(label4, 1, 4);
            tableLayoutPanel.Controls.Add(label5, 2, 5);
            tableLayoutPanel.Controls.Add(this.numericUpDownInterval, 3, 5);
            tableLayoutPanel.Controls.Add(this.labelApplicationUpgrade, 1, 13);
            tableLayoutPanel.Controls.Add(this.labelUpgradeServiceFailure, 1, 15);
            tableLayoutPanel.Controls.Add(this.linkApplication, 2, 14);
            tableLayoutPanel.Controls.Add(this.linkWebServiceError, 2, 16);
            tableLayoutPanel.Controls.Add(imagePanel3, 0, 7);
            tableLayoutPanel.Controls.Add(label6, 1, 7);
            tableLayoutPanel.Controls.Add(autoGrowLabel1, 1, 10);
            tableLayoutPanel.Controls.Add(this.buttonResetLEDs, 3, 8);
            tableLayoutPanel.Controls.Add(this.buttonImport, 4, 11);
            tableLayoutPanel.Controls.Add(this.buttonExport, 3, 11);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPanel_CellPaint);
            // 
            // imagePanel4
            // 
            imagePanel4.Image = global::digiCardResort.Properties.Resources.article_25abe0;
            resources.ApplyResources(imagePanel4, "imagePanel4");
            imagePanel4.Name = "imagePanel4";
            tableLayoutPanel.SetRowSpan(imagePanel4, 2);
            // 
            // checkBoxSnapToGrid
            // 
            resources.ApplyResources(this.checkBoxSnapToGrid, "checkBoxSnapToGrid");
            this.checkBoxSnapToGrid.Name = "checkBoxSnapToGrid";
            this.checkBoxSnapToGrid.UseVisualStyleBackColor = true;
            // 
            // numericUpDownGridSize
            // 
            resources.ApplyResources(this.numericUpDownGridSize, "numericUpDownGridSize");
            this.numericUpDownGridSize.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDownGridSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownGridSize.Name = "numericUpDownGridSize";
            this.numericUpDownGridSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericUpDownInterval
            // 
            resources.ApplyResources(this.numericUpDownInterval, "numericUpDownInterval");
            this.numericUpDownInterval.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDownInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // labelApplicationUpgrade
            // 
            resources.ApplyResources(this.labelApplicationUpgrade, "labelApplicationUpgrade");
            tableLayoutPanel.SetColumnSpan(this.labelApplicationUpgrade, 4);
            this.labelApplicationUpgrade.Name = "labelApplicationUpgrade";
            // 
            // labelUpgradeServiceFailure
            // 
            resources.ApplyResources(this.labelUpgradeServiceFailure, "labelUpgradeServiceFailure");
            tableLayoutPanel.SetColumnSpan(this.labelUpgradeServiceFailure, 4);
            this.labelUpgradeServiceFailure.Name = "labelUpgradeServiceFailure";
            // 
            // linkApplication
            // 
            resources.ApplyResources(this.linkApplication, "linkApplication");
            this.linkApplication.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkApplication.LinkColor = System.Drawing.Color.Blue;
            this.linkApplication.Name = "linkApplication";
            this.linkApplication.TabStop = true;
            this.linkApplication.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkApplication_LinkClicked);
            // 
            // linkWebServiceError
            // 
            resources.ApplyResources(this.linkWebServiceError, "linkWebServiceError");
            this.linkWebServiceError.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkWebServiceError.LinkColor = System.Drawing.Color.Blue;
            this.linkWebServiceError.Name = "linkWebServiceError";
            this.linkWebServiceError.TabStop = true;
            this.linkWebServiceError.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebServiceError_LinkClicked);
            // 
            // imagePanel3
            // 
            imagePanel3.Image = global::digiCardResort.Properties.Resources.clear_led_25abe0;
            resources.ApplyResources(imagePanel3, "imagePanel3");
            imagePanel3.Name = "imagePanel3";
            tableLayoutPanel.SetRowSpan(imagePanel3, 2);
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            tableLayoutPanel.SetColumnSpan(label6, 4);
            label6.Name = "label6";
            // 
            // autoGrowLabel1
            // 
            resources.ApplyResources(autoGrowLabel1, "autoGrowLabel1");
            tableLayoutPanel.SetColumnSpan(autoGrowLabel1, 4);
            autoGrowLabel1.Name = "autoGrowLabel1";
            // 
            // buttonResetLEDs
            // 
            resources.ApplyResources(this.buttonResetLEDs, "buttonResetLEDs");
            this.buttonResetLEDs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonResetLEDs.HoverImage = global::digiCardResort.Properties.Resources.restart_25abe0;
            this.buttonResetLEDs.Image = global::digiCardResort.Properties.Resources.restart_black;
            this.buttonResetLEDs.Name = "buttonResetLEDs";
            toolTip1.SetToolTip(this.buttonResetLEDs, resources.GetString("buttonResetLEDs.ToolTip"));
            this.buttonResetLEDs.Click += new System.EventHandler(this.buttonResetLEDs_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonImport.HoverImage = global::digiCardResort.Properties.Resources.file_download_25abe0;
            this.buttonImport.Image = global::digiCardResort.Properties.Resources.file_download_black;
            this.buttonImport.Name = "buttonImport";
            toolTip1.SetToolTip(this.buttonImport, resources.GetString("buttonImport.ToolTip"));
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExport.HoverImage = global::digiCardResort.Properties.Resources.file_upload_25abe0;
            this.buttonExport.Image = global::digiCardResort.Properties.Resources.file_upload_black;
            this.buttonExport.Name = "buttonExport";
            toolTip1.SetToolTip(this.buttonExport, resources.GetString("buttonExport.ToolTip"));
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "json";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            this.openFileDialog.SupportMultiDottedExtensions = true;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "json";
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            this.saveFileDialog.SupportMultiDottedExtensions = true;
            // 
            // Settings
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(tableLayoutPanel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            this.ResumeLayout(false);

}
ImageButton buttonResetLEDs;
#endregion

private System.Windows.Forms.Button buttonOK;
private System.Windows.Forms.Button buttonCancel;
private System.Windows.Forms.Button buttonApply;
private System.Windows.Forms.CheckBox checkBoxSnapToGrid;
private System.Windows.Forms.NumericUpDown numericUpDownGridSize;
private System.Windows.Forms.NumericUpDown numericUpDownInterval;
private ObveRix.Utilities.AutoGrowLabel labelApplicationUpgrade;
private System.Windows.Forms.LinkLabel linkApplication;
private ObveRix.Utilities.AutoGrowLabel labelUpgradeServiceFailure;
private System.Windows.Forms.LinkLabel linkWebServiceError;
ImageButton buttonExport;
ImageButton buttonImport;
private System.Windows.Forms.OpenFileDialog openFileDialog;
private System.Windows.Forms.SaveFileDialog saveFileDialog;
}
}
