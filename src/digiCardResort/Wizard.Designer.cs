namespace digiCardResort
{
    partial class Wizard
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TableLayoutPanel tableLayoutBanner;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.labelApplicationTitle = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.imageButtonSettings = new digiCardResort.ImageButton();
            this.imageButtonAbout = new digiCardResort.ImageButton();
            this.tableLayoutSidePanel = new System.Windows.Forms.TableLayoutPanel();
            this.sideBarItemLayouts = new digiCardResort.SideBarItem();
            this.sideBarItemCompanyCards = new digiCardResort.SideBarItem();
            this.sideBarItemCompanyCardsExpiring = new digiCardResort.SideBarItem();
            this.sideBarItemCompanyCardsSearch = new digiCardResort.SideBarItem();
            this.tableLayoutWorkspace = new System.Windows.Forms.TableLayoutPanel();
            this.layoutDiagramPanel = new digiCardResort.LayoutDiagramPanel();
            this.imageButtonSearch = new digiCardResort.ImageButton();
            this.panelSplitter = new System.Windows.Forms.Panel();
            this.listViewResults = new System.Windows.Forms.ListView();
            this.columnHeaderLayoutName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderIPAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAccountID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderKey = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCompanyName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCardNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderExpiryDate = new System.Windows.Forms.ColumnHeader();
            this.labelExpires = new System.Windows.Forms.Label();
            this.numericUpDownPlaceholder = new System.Windows.Forms.NumericUpDown();
            this.labelSearch = new System.Windows.Forms.Label();
            this.labelExpiresInterval = new System.Windows.Forms.Label();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.imageButtonRefresh = new digiCardResort.ImageButton();
            this.timerSoftwareUpgrade = new System.Windows.Forms.Timer(this.components);
            tableLayoutBanner = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel panelLogo = new System.Windows.Forms.Panel();
            System.Windows.Forms.TableLayoutPanel tableLayoutWizard = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutBanner.SuspendLayout();
            tableLayoutWizard.SuspendLayout();
            this.tableLayoutSidePanel.SuspendLayout();
            this.tableLayoutWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlaceholder)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutBanner
            // 
            tableLayoutBanner.BackColor = System.Drawing.Color.FromArgb(6, 30, 40);
            resources.ApplyResources(tableLayoutBanner, "tableLayoutBanner");
            tableLayoutBanner.Controls.Add(panelLogo, 0, 0);
            tableLayoutBanner.Controls.Add(this.labelApplicationTitle, 1, 0);
            tableLayoutBanner.Controls.Add(this.labelVersion, 2, 0);
            tableLayoutBanner.Controls.Add(this.imageButtonSettings, 3, 0);
            tableLayoutBanner.Controls.Add(this.imageButtonAbout, 4, 0);
            tableLayoutBanner.Name = "tableLayoutBanner";
            // 
            // panelLogo
            // 
            resources.ApplyResources(panelLogo, "panelLogo");
            panelLogo.Name = "panelLogo";
            // 
            // labelApplicationTitle
            // 
            resources.ApplyResources(this.labelApplicationTitle, "labelApplicationTitle");
            this.labelApplicationTitle.ForeColor = System.Drawing.Color.White;
            this.labelApplicationTitle.Name = "labelApplicationTitle";
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Name = "labelVersion";
            // 
            // imageButtonSettings
            // 
            resources.ApplyResources(this.imageButtonSettings, "imageButtonSettings");
            this.imageButtonSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonSettings.HoverImage = global::digiCardResort.Properties.Resources.settings_25abe0;
            this.imageButtonSettings.Image = global::digiCardResort.Properties.Resources.settings_166686;
            this.imageButtonSettings.Name = "imageButtonSettings";
            this.imageButtonSettings.Click += new System.EventHandler(this.imageButtonSettings_Click);
            // 
            // imageButtonAbout
            // 
            resources.ApplyResources(this.imageButtonAbout, "imageButtonAbout");
            this.imageButtonAbout.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonAbout.HoverImage = global::digiCardResort.Properties.Resources.info_25abe0;
            this.imageButtonAbout.Image = global::digiCardResort.Properties.Resources.info_166686;
            this.imageButtonAbout.Name = "imageButtonAbout";
            this.imageButtonAbout.Click += new System.EventHandler(this.imageButtonAbout_Click);
            // 
            // tableLayoutWizard
            // 
            resources.ApplyResources(tableLayoutWizard, "tableLayoutWizard");
            tableLayoutWizard.Controls.Add(this.tableLayoutSidePanel, 0, 0);
            tableLayoutWizard.Controls.Add(this.tableLayoutWorkspace, 1, 0);
            tableLayoutWizard.Name = "tableLayoutWizard";
            // 
            // tableLayoutSidePanel
            // 
            this.tableLayoutSidePanel.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            resources.ApplyResources(this.tableLayoutSidePanel, "tableLayoutSidePanel");
            this.tableLayoutSidePanel.Controls.Add(this.sideBarItemLayouts, 0, 1);
            this.tableLayoutSidePanel.Controls.Add(this.sideBarItemCompanyCards, 0, 2);
            this.tableLayoutSidePanel.Controls.Add(this.sideBarItemCompanyCardsExpiring, 0, 3);
            this.tableLayoutSidePanel.Controls.Add(this.sideBarItemCompanyCardsSearch, 0, 4);
            this.tableLayoutSidePanel.Name = "tableLayoutSidePanel";
            this.tableLayoutSidePanel.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutSidePanel_CellPaint);
            // 
            // sideBarItemLayouts
            // 
            this.sideBarItemLayouts.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            this.sideBarItemLayouts.Button1 = null;
            this.sideBarItemLayouts.Button2 = null;
            this.sideBarItemLayouts.Button3 = null;
            resources.ApplyResources(this.sideBarItemLayouts, "sideBarItemLayouts");
            this.sideBarItemLayouts.ForeColor = System.Drawing.Color.FromArgb(37, 171, 224);
            this.sideBarItemLayouts.HoverBackcolor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.sideBarItemLayouts.HoverForecolor = System.Drawing.Color.White;
            this.sideBarItemLayouts.HoverImage = global::digiCardResort.Properties.Resources.layouts_white;
            this.sideBarItemLayouts.Image = global::digiCardResort.Properties.Resources.layouts_25abe0;
            this.sideBarItemLayouts.Indent = 18;
            this.sideBarItemLayouts.IsSelected = false;
            this.sideBarItemLayouts.Name = "sideBarItemLayouts";
            this.sideBarItemLayouts.Click += new System.EventHandler(this.sideBarItemLayouts_Click);
            // 
            // sideBarItemCompanyCards
            // 
            this.sideBarItemCompanyCards.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            this.sideBarItemCompanyCards.Button1 = null;
            this.sideBarItemCompanyCards.Button2 = null;
            this.sideBarItemCompanyCards.Button3 = null;
            resources.ApplyResources(this.sideBarItemCompanyCards, "sideBarItemCompanyCards");
            this.sideBarItemCompanyCards.ForeColor = System.Drawing.Color.FromArgb(37, 171, 224);
            this.sideBarItemCompanyCards.HoverBackcolor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.sideBarItemCompanyCards.HoverForecolor = System.Drawing.Color.White;
            this.sideBarItemCompanyCards.HoverImage = global::digiCardResort.Properties.Resources.smart_cards_white;
            this.sideBarItemCompanyCards.Image = global::digiCardResort.Properties.Resources.smart_cards_25abe0;
            this.sideBarItemCompanyCards.Indent = 18;
            this.sideBarItemCompanyCards.IsSelected = false;
            this.sideBarItemCompanyCards.Name = "sideBarItemCompanyCards";
            this.sideBarItemCompanyCards.Click += new System.EventHandler(this.sideBarItemCompanyCards_Click);
            // 
            // sideBarItemCompanyCardsExpiring
            // 
            this.sideBarItemCompanyCardsExpiring.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            this.sideBarItemCompanyCardsExpiring.Button1 = null;
            this.sideBarItemCompanyCardsExpiring.Button2 = null;
            this.sideBarItemCompanyCardsExpiring.Button3 = null;
            resources.ApplyResources(this.sideBarItemCompanyCardsExpiring, "sideBarItemCompanyCardsExpiring");
            this.sideBarItemCompanyCardsExpiring.ForeColor = System.Drawing.Color.FromArgb(37, 171, 224);
            this.sideBarItemCompanyCardsExpiring.HoverBackcolor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.sideBarItemCompanyCardsExpiring.HoverForecolor = System.Drawing.Color.White;
            this.sideBarItemCompanyCardsExpiring.HoverImage = global::digiCardResort.Properties.Resources.expiry_warning_white;
            this.sideBarItemCompanyCardsExpiring.Image = global::digiCardResort.Properties.Resources.expiry_warning_25abe0;
            this.sideBarItemCompanyCardsExpiring.Indent = 32;
            this.sideBarItemCompanyCardsExpiring.IsSelected = false;
            this.sideBarItemCompanyCardsExpiring.Name = "sideBarItemCompanyCardsExpiring";
            this.sideBarItemCompanyCardsExpiring.Click += new System.EventHandler(this.sideBarItemCompanyCardsExpiring_Click);
            // 
            // sideBarItemCompanyCardsSearch
            // 
            this.sideBarItemCompanyCardsSearch.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            this.sideBarItemCompanyCardsSearch.Button1 = null;
            this.sideBarItemCompanyCardsSearch.Button2 = null;
            this.sideBarItemCompanyCardsSearch.Button3 = null;
            resources.ApplyResources(this.sideBarItemCompanyCardsSearch, "sideBarItemCompanyCardsSearch");
            this.sideBarItemCompanyCardsSearch.ForeColor = System.Drawing.Color.FromArgb(37, 171, 224);
            this.sideBarItemCompanyCardsSearch.HoverBackcolor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.sideBarItemCompanyCardsSearch.HoverForecolor = System.Drawing.Color.White;
            this.sideBarItemCompanyCardsSearch.HoverImage = global::digiCardResort.Properties.Resources.search_white;
            this.sideBarItemCompanyCardsSearch.Image = global::digiCardResort.Properties.Resources.search_25abe0;
            this.sideBarItemCompanyCardsSearch.Indent = 32;
            this.sideBarItemCompanyCardsSearch.IsSelected = false;
            this.sideBarItemCompanyCardsSearch.Name = "sideBarItemCompanyCardsSearch";
            this.sideBarItemCompanyCardsSearch.Click += new System.EventHandler(this.sideBarItemCompanyCardsSearch_Click);
            // 
            // tableLayoutWorkspace
            // 
            this.tableLayoutWorkspace.BackColor = System.Drawing.Color.FromArgb(225, 226, 225);
            resources.ApplyResources(this.tableLayoutWorkspace, "tableLayoutWorkspace");
            this.tableLayoutWorkspace.Controls.Add(this.layoutDiagramPanel, 0, 5);
            this.tableLayoutWorkspace.Controls.Add(this.imageButtonSearch, 4, 2);
            this.tableLayoutWorkspace.Controls.Add(this.panelSplitter, 0, 4);
            this.tableLayoutWorkspace.Controls.Add(this.listViewResults, 0, 3);
            this.tableLayoutWorkspace.Controls.Add(this.labelExpires, 0, 1);
            this.tableLayoutWorkspace.Controls.Add(this.numericUpDownPlaceholder, 1, 1);
            this.tableLayoutWorkspace.Controls.Add(this.labelSearch, 0, 2);
            this.tableLayoutWorkspace.Controls.Add(this.labelExpiresInterval, 2, 1);
            this.tableLayoutWorkspace.Controls.Add(this.textBoxSearch, 1, 2);
            this.tableLayoutWorkspace.Controls.Add(this.imageButtonRefresh, 3, 1);
            this.tableLayoutWorkspace.Name = "tableLayoutWorkspace";
            // 
            // layoutDiagramPanel
            // 
            this.layoutDiagramPanel.BackColor = System.Drawing.Color.FromArgb(245, 245, 246);
            this.tableLayoutWorkspace.SetColumnSpan(this.layoutDiagramPanel, 6);
            resources.ApplyResources(this.layoutDiagramPanel, "layoutDiagramPanel");
            this.layoutDiagramPanel.LayoutDiagram = null;
            this.layoutDiagramPanel.Name = "layoutDiagramPanel";
            this.layoutDiagramPanel.ShowCollapseButton = true;
            this.layoutDiagramPanel.CollapseButtonClick += new System.EventHandler(this.layoutDiagramPanel_CollapseButtonClick);
            // 
            // imageButtonSearch
            // 
            resources.ApplyResources(this.imageButtonSearch, "imageButtonSearch");
            this.imageButtonSearch.HoverImage = global::digiCardResort.Properties.Resources.search_166686_white;
            this.imageButtonSearch.Image = global::digiCardResort.Properties.Resources.search_166686_25abe0;
            this.imageButtonSearch.Name = "imageButtonSearch";
            this.imageButtonSearch.Click += new System.EventHandler(this.imageButtonSearch_Click);
            // 
            // panelSplitter
            // 
            this.panelSplitter.BackColor = System.Drawing.Color.FromArgb(13, 61, 80);
            this.tableLayoutWorkspace.SetColumnSpan(this.panelSplitter, 6);
            this.panelSplitter.Cursor = System.Windows.Forms.Cursors.SizeNS;
            resources.ApplyResources(this.panelSplitter, "panelSplitter");
            this.panelSplitter.Name = "panelSplitter";
            this.panelSplitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelSplitter_MouseDown);
            this.panelSplitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelSplitter_MouseMove);
            this.panelSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelSplitter_MouseUp);
            // 
            // listViewResults
            // 
            this.listViewResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLayoutName,
            this.columnHeaderIPAddress,
            this.columnHeaderAccountID,
            this.columnHeaderKey,
            this.columnHeaderDescription,
            this.columnHeaderCompanyName,
            this.columnHeaderCardNumber,
            this.columnHeaderExpiryDate});
            this.tableLayoutWorkspace.SetColumnSpan(this.listViewResults, 6);
            resources.ApplyResources(this.listViewResults, "listViewResults");
            this.listViewResults.FullRowSelect = true;
            this.listViewResults.HideSelection = false;
            this.listViewResults.MultiSelect = false;
            this.listViewResults.Name = "listViewResults";
            this.listViewResults.UseCompatibleStateImageBehavior = false;
            this.listViewResults.View = System.Windows.Forms.View.Details;
            this.listViewResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewResults_ColumnClick);
            this.listViewResults.Click += new System.EventHandler(this.listViewResults_Click);
            this.listViewResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewResults_KeyDown);
            this.listViewResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewResults_MouseDown);
            // 
            // columnHeaderLayoutName
            // 
            resources.ApplyResources(this.columnHeaderLayoutName, "columnHeaderLayoutName");
            // 
            // columnHeaderIPAddress
            // 
            resources.ApplyResources(this.columnHeaderIPAddress, "columnHeaderIPAddress");
            // 
            // columnHeaderAccountID
            // 
            resources.ApplyResources(this.columnHeaderAccountID, "columnHeaderAccountID");
            // 
            // columnHeaderKey
            // 
            resources.ApplyResources(this.columnHeaderKey, "columnHeaderKey");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // columnHeaderCompanyName
            // 
            resources.ApplyResources(this.columnHeaderCompanyName, "columnHeaderCompanyName");
            // 
            // columnHeaderCardNumber
            // 
            resources.ApplyResources(this.columnHeaderCardNumber, "columnHeaderCardNumber");
            // 
            // columnHeaderExpiryDate
            // 
            resources.ApplyResources(this.columnHeaderExpiryDate, "columnHeaderExpiryDate");
            // 
            // labelExpires
            // 
            resources.ApplyResources(this.labelExpires, "labelExpires");
            this.labelExpires.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.labelExpires.Name = "labelExpires";
            // 
            // numericUpDownPlaceholder
            // 
            resources.ApplyResources(this.numericUpDownPlaceholder, "numericUpDownPlaceholder");
            this.numericUpDownPlaceholder.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.numericUpDownPlaceholder.Name = "numericUpDownPlaceholder";
            // 
            // labelSearch
            // 
            resources.ApplyResources(this.labelSearch, "labelSearch");
            this.labelSearch.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.labelSearch.Name = "labelSearch";
            // 
            // labelExpiresInterval
            // 
            resources.ApplyResources(this.labelExpiresInterval, "labelExpiresInterval");
            this.labelExpiresInterval.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.labelExpiresInterval.Name = "labelExpiresInterval";
            // 
            // textBoxSearch
            // 
            resources.ApplyResources(this.textBoxSearch, "textBoxSearch");
            this.textBoxSearch.BackColor = System.Drawing.Color.FromArgb(245, 245, 246);
            this.tableLayoutWorkspace.SetColumnSpan(this.textBoxSearch, 3);
            this.textBoxSearch.ForeColor = System.Drawing.Color.FromArgb(22, 102, 134);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
            // 
            // imageButtonRefresh
            // 
            resources.ApplyResources(this.imageButtonRefresh, "imageButtonRefresh");
            this.imageButtonRefresh.HoverImage = global::digiCardResort.Properties.Resources.cached_166686_white;
            this.imageButtonRefresh.Image = global::digiCardResort.Properties.Resources.cached_166686_25abe0;
            this.imageButtonRefresh.Name = "imageButtonRefresh";
            this.imageButtonRefresh.Click += new System.EventHandler(this.imageButtonRefresh_Click);
            // 
            // timerSoftwareUpgrade
            // 
            this.timerSoftwareUpgrade.Interval = 1000;
            this.timerSoftwareUpgrade.Tick += new System.EventHandler(this.timerSoftwareUpgrade_Tick);
            // 
            // Wizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(tableLayoutWizard);
            this.Controls.Add(tableLayoutBanner);
            this.Name = "Wizard";
            tableLayoutBanner.ResumeLayout(false);
            tableLayoutBanner.PerformLayout();
            tableLayoutWizard.ResumeLayout(false);
            this.tableLayoutSidePanel.ResumeLayout(false);
            this.tableLayoutWorkspace.ResumeLayout(false);
            this.tableLayoutWorkspace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPlaceholder)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelApplicationTitle;
        private System.Windows.Forms.Label labelVersion;
        private ImageButton imageButtonSettings;
        private ImageButton imageButtonAbout;
        private SideBarItem sideBarItemLayouts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutSidePanel;
        private SideBarItem sideBarItemCompanyCards;
        private SideBarItem sideBarItemCompanyCardsExpiring;
        private SideBarItem sideBarItemCompanyCardsSearch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutWorkspace;
        private LayoutDiagramPanel layoutDiagramPanel;
        private System.Windows.Forms.Label labelSearch;
        private System.Windows.Forms.TextBox textBoxSearch;
        private ImageButton imageButtonSearch;
        private System.Windows.Forms.Panel panelSplitter;
        private System.Windows.Forms.ListView listViewResults;
        private System.Windows.Forms.ColumnHeader columnHeaderLayoutName;
        private System.Windows.Forms.ColumnHeader columnHeaderIPAddress;
        private System.Windows.Forms.ColumnHeader columnHeaderAccountID;
        private System.Windows.Forms.ColumnHeader columnHeaderKey;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        private System.Windows.Forms.ColumnHeader columnHeaderCompanyName;
        private System.Windows.Forms.ColumnHeader columnHeaderCardNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderExpiryDate;
        private ImageButton imageButtonRefresh;
        private System.Windows.Forms.Label labelExpires;
        private System.Windows.Forms.NumericUpDown numericUpDownPlaceholder;
        private System.Windows.Forms.Label labelExpiresInterval;
        private System.Windows.Forms.Timer timerSoftwareUpgrade;
    }
}
