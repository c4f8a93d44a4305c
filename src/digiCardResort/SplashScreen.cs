using ObveRix.Utilities;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace digiCardResort
{
	public class SplashScreen : Form
	{
		private System.ComponentModel.IContainer components;

		private Label applicationTitle;
		private Label version;
		private Label copyright;
		private Font fontBanner;

		public SplashScreen()
		{
			InitializeComponent();
			Icon = global::digiCardResort.Properties.Resources.App;
			FontHelper.UseStandardFont(Controls);
			fontBanner = new Font(PrivateFonts.Families[0], 16, FontStyle.Bold);
			applicationTitle.Text = ApplicationInfo.Title;
			applicationTitle.Font = fontBanner;
			// The label's designer text serves as the format string, receiving major, minor, build
			// and revision as arguments 0 to 3.
			version.Text = string.Format(version.Text, ApplicationInfo.Version.Major, ApplicationInfo.Version.Minor, ApplicationInfo.Version.Build, ApplicationInfo.Version.Revision);
			copyright.Text = ApplicationInfo.Copyright;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			// The code-created banner font isn't held in components, so it is disposed separately.
			if (disposing)
			{
				fontBanner?.Dispose();
			}
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.applicationTitle = new System.Windows.Forms.Label();
			var layoutPanelMain = new TableLayoutPanel();
			var detailsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.version = new System.Windows.Forms.Label();
			this.copyright = new System.Windows.Forms.Label();
			layoutPanelMain.SuspendLayout();
			detailsLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutPanelMain
			// 
			resources.ApplyResources(layoutPanelMain, "layoutPanelMain");
			layoutPanelMain.Controls.Add(this.applicationTitle, 1, 0);
			layoutPanelMain.Controls.Add(detailsLayoutPanel, 1, 1);
			layoutPanelMain.Name = "layoutPanelMain";
			// 
			// applicationTitle
			// 
			resources.ApplyResources(this.applicationTitle, "applicationTitle");
			this.applicationTitle.BackColor = System.Drawing.Color.Transparent;
			this.applicationTitle.ForeColor = System.Drawing.Color.White;
			this.applicationTitle.Name = "applicationTitle";
			// 
			// detailsLayoutPanel
			// 
			resources.ApplyResources(detailsLayoutPanel, "detailsLayoutPanel");
			detailsLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			detailsLayoutPanel.Controls.Add(this.version, 0, 0);
			detailsLayoutPanel.Controls.Add(this.copyright, 0, 1);
			detailsLayoutPanel.Name = "detailsLayoutPanel";
			// 
			// version
			// 
			resources.ApplyResources(this.version, "version");
			this.version.ForeColor = System.Drawing.Color.White;
			this.version.Name = "version";
			// 
			// copyright
			// 
			resources.ApplyResources(this.copyright, "copyright");
			this.copyright.ForeColor = System.Drawing.Color.White;
			this.copyright.Name = "copyright";
			// 
			// SplashScreen
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(layoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			layoutPanelMain.ResumeLayout(false);
			detailsLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
