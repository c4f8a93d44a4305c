using System.Windows.Forms;

namespace digiCardResort
{
    partial class CardSlotSettingsPanel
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
            this.textBoxAccountID = new System.Windows.Forms.TextBox();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxCompanyName = new System.Windows.Forms.TextBox();
            this.textBoxCardNumber = new System.Windows.Forms.TextBox();
            this.textBoxHostName = new System.Windows.Forms.TextBox();
            this.comboBoxHostName = new System.Windows.Forms.ComboBox();
            this.dateTimePickerExpiryDate = new System.Windows.Forms.DateTimePicker();
            this.imageButtonDone = new digiCardResort.ImageButton();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel panelHostName = new System.Windows.Forms.Panel();
            digiCardResort.ImagePanel imagePanelConnection = new digiCardResort.ImagePanel();
            digiCardResort.ImagePanel imagePanelCompanyCard = new digiCardResort.ImagePanel();
            System.Windows.Forms.Label labelAccountID = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelKey = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelHostName = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelDescription = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelCompanyName = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelCardNumber = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelExpiryDate = new System.Windows.Forms.Label();
            tableLayoutPanel.SuspendLayout();
            panelHostName.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            tableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            tableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(226)))), ((int)(((byte)(225)))));
            tableLayoutPanel.ColumnCount = 4;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            tableLayoutPanel.RowCount = 9;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tableLayoutPanel.Controls.Add(imagePanelConnection, 0, 0);
            tableLayoutPanel.Controls.Add(imagePanelCompanyCard, 0, 5);
            tableLayoutPanel.Controls.Add(labelAccountID, 1, 0);
            tableLayoutPanel.Controls.Add(labelKey, 1, 1);
            tableLayoutPanel.Controls.Add(labelHostName, 1, 2);
            tableLayoutPanel.Controls.Add(labelDescription, 1, 3);
            tableLayoutPanel.Controls.Add(labelCompanyName, 1, 5);
            tableLayoutPanel.Controls.Add(labelCardNumber, 1, 6);
            tableLayoutPanel.Controls.Add(labelExpiryDate, 1, 7);
            tableLayoutPanel.Controls.Add(this.textBoxAccountID, 2, 0);
            tableLayoutPanel.Controls.Add(this.textBoxKey, 2, 1);
            tableLayoutPanel.Controls.Add(panelHostName, 2, 2);
            tableLayoutPanel.Controls.Add(this.textBoxDescription, 2, 3);
            tableLayoutPanel.Controls.Add(this.textBoxCompanyName, 2, 5);
            tableLayoutPanel.Controls.Add(this.textBoxCardNumber, 2, 6);
            tableLayoutPanel.Controls.Add(this.dateTimePickerExpiryDate, 2, 7);
            tableLayoutPanel.Controls.Add(this.imageButtonDone, 3, 8);
            tableLayoutPanel.Location = new System.Drawing.Point(4, 27);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.Size = new System.Drawing.Size(352, 236);
            // 
            // imagePanelConnection
            // 
            imagePanelConnection.Anchor = System.Windows.Forms.AnchorStyles.Top;
            imagePanelConnection.Image = global::digiCardResort.Properties.Resources.cable_25abe0;
            imagePanelConnection.Name = "imagePanelConnection";
            imagePanelConnection.Size = new System.Drawing.Size(32, 32);
            tableLayoutPanel.SetRowSpan(imagePanelConnection, 4);
            // 
            // imagePanelCompanyCard
            // 
            imagePanelCompanyCard.Anchor = System.Windows.Forms.AnchorStyles.Top;
            imagePanelCompanyCard.Image = global::digiCardResort.Properties.Resources.smart_card_25abe0;
            imagePanelCompanyCard.Name = "imagePanelCompanyCard";
            imagePanelCompanyCard.Size = new System.Drawing.Size(32, 32);
            tableLayoutPanel.SetRowSpan(imagePanelCompanyCard, 3);
            // 
            // labelAccountID
            // 
            labelAccountID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelAccountID.AutoSize = true;
            labelAccountID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelAccountID.Name = "labelAccountID";
            labelAccountID.Text = "Account ID";
            // 
            // labelKey
            // 
            labelKey.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelKey.AutoSize = true;
            labelKey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelKey.Name = "labelKey";
            labelKey.Text = "Key";
            // 
            // labelHostName
            // 
            labelHostName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelHostName.AutoSize = true;
            labelHostName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelHostName.Name = "labelHostName";
            labelHostName.Text = "Host name";
            // 
            // labelDescription
            // 
            labelDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelDescription.AutoSize = true;
            labelDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelDescription.Name = "labelDescription";
            labelDescription.Text = "Description";
            // 
            // labelCompanyName
            // 
            labelCompanyName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelCompanyName.AutoSize = true;
            labelCompanyName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelCompanyName.Name = "labelCompanyName";
            labelCompanyName.Text = "Company name";
            // 
            // labelCardNumber
            // 
            labelCardNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelCardNumber.AutoSize = true;
            labelCardNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelCardNumber.Name = "labelCardNumber";
            labelCardNumber.Text = "Card number";
            // 
            // labelExpiryDate
            // 
            labelExpiryDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            labelExpiryDate.AutoSize = true;
            labelExpiryDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            labelExpiryDate.Name = "labelExpiryDate";
            labelExpiryDate.Text = "Expiry date";
            // 
            // textBoxAccountID
            // 
            this.textBoxAccountID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAccountID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxAccountID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxAccountID.Name = "textBoxAccountID";
            this.textBoxAccountID.TabIndex = 0;
            this.textBoxAccountID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // textBoxKey
            // 
            this.textBoxKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxKey.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.TabIndex = 1;
            this.textBoxKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // panelHostName
            // 
            panelHostName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            panelHostName.Controls.Add(this.comboBoxHostName);
            panelHostName.Controls.Add(this.textBoxHostName);
            panelHostName.Name = "panelHostName";
            panelHostName.Size = new System.Drawing.Size(100, 22);
            panelHostName.TabIndex = 2;
            // 
            // textBoxHostName
            // 
            this.textBoxHostName.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxHostName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxHostName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxHostName.Name = "textBoxHostName";
            this.textBoxHostName.TabIndex = 0;
            this.textBoxHostName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // comboBoxHostName
            // 
            this.comboBoxHostName.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxHostName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHostName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.comboBoxHostName.Name = "comboBoxHostName";
            this.comboBoxHostName.TabIndex = 1;
            this.comboBoxHostName.Visible = false;
            this.comboBoxHostName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TabIndex = 3;
            this.textBoxDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // textBoxCompanyName
            // 
            this.textBoxCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCompanyName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxCompanyName.Name = "textBoxCompanyName";
            this.textBoxCompanyName.TabIndex = 4;
            this.textBoxCompanyName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // textBoxCardNumber
            // 
            this.textBoxCardNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCardNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCardNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(102)))), ((int)(((byte)(134)))));
            this.textBoxCardNumber.Name = "textBoxCardNumber";
            this.textBoxCardNumber.TabIndex = 5;
            this.textBoxCardNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // dateTimePickerExpiryDate
            // 
            this.dateTimePickerExpiryDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerExpiryDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerExpiryDate.Name = "dateTimePickerExpiryDate";
            this.dateTimePickerExpiryDate.ShowCheckBox = true;
            this.dateTimePickerExpiryDate.TabIndex = 6;
            this.dateTimePickerExpiryDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // imageButtonDone
            // 
            this.imageButtonDone.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.imageButtonDone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonDone.HoverImage = global::digiCardResort.Properties.Resources.done_166686_white;
            this.imageButtonDone.Image = global::digiCardResort.Properties.Resources.done_166686_25abe0;
            this.imageButtonDone.Name = "imageButtonDone";
            this.imageButtonDone.Size = new System.Drawing.Size(24, 24);
            this.imageButtonDone.TabIndex = 7;
            this.imageButtonDone.Click += new System.EventHandler(this.imageButtonDone_Click);
            // 
            // CardSlotSettingsPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.Controls.Add(tableLayoutPanel);
            this.Name = "CardSlotSettingsPanel";
            this.Size = new System.Drawing.Size(360, 268);
            panelHostName.ResumeLayout(false);
            panelHostName.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private TextBox textBoxAccountID;
        private TextBox textBoxKey;
        private TextBox textBoxDescription;
        private TextBox textBoxCompanyName;
        private TextBox textBoxCardNumber;
        private TextBox textBoxHostName;
        private ComboBox comboBoxHostName;
        private DateTimePicker dateTimePickerExpiryDate;
        private ImageButton imageButtonDone;
    }
}
