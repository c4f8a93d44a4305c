/*
 * A modal About dialog. The constructor first sets fixed dialog chrome. It then fills a
 * single-column table with three auto-sized label rows, a list that takes the remaining height,
 * and an OK button. The list is filled once, in the constructor, so it shows only the assemblies
 * already loaded into the application domain when the dialog is created.
 */
using ObveRix.Utilities;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace digiCardResort
{
	/// <summary>
	/// Built in code, with no designer file: the title, version and copyright, and the loaded
	/// assemblies with their versions.
	/// </summary>
	public class AboutBox : Form
	{
		public AboutBox()
		{
			Text = "About " + ApplicationInfo.Title;
			Icon = Properties.Resources.App;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(420, 340);

			TableLayoutPanel table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			// The list's row takes all the height left after the auto-sized rows.
			table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			table.RowStyles.Add(new RowStyle(SizeType.AutoSize));

			// The bold font is derived from the form's Font as it stands at this point in the
			// constructor.
			table.Controls.Add(new Label() { AutoSize = true, Text = ApplicationInfo.Title, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) }, 0, 0);
			table.Controls.Add(new Label() { AutoSize = true, Text = "Version " + ApplicationInfo.Version }, 0, 1);
			table.Controls.Add(new Label() { AutoSize = true, Text = ApplicationInfo.Copyright }, 0, 2);

			// ListViewAssemblyComparer sets the order of the assembly rows.
			ListView listView = new ListView()
			{
				Dock = DockStyle.Fill,
				View = View.Details,
				FullRowSelect = true,
				HeaderStyle = ColumnHeaderStyle.Nonclickable,
				ListViewItemSorter = new ListViewAssemblyComparer()
			};
			listView.Columns.Add("Assembly", 250);
			listView.Columns.Add("Version", 120);

			// A snapshot of the assemblies loaded at this moment.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				AssemblyName name = assembly.GetName();
				listView.Items.Add(new ListViewItem(new string[] { name.Name, name.Version.ToString() }));
			}

			table.Controls.Add(listView, 0, 3);

			Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
			table.Controls.Add(buttonOK, 0, 4);
			// OK is both the accept and the cancel button, so Enter and Esc both close the dialog
			// with DialogResult.OK.
			AcceptButton = buttonOK;
			CancelButton = buttonOK;

			Controls.Add(table);
			// Called last, after the table and all its controls have been added to the form.
			FontHelper.UseStandardFont(Controls);
		}
	}
}
