/*
 * Sorts list view items so that those whose text starts with the application's assembly name or
 * company name come before all others.
 */
using ObveRix.Utilities;
using System;
using System.Collections;
using System.Windows.Forms;

namespace digiCardResort
{
	internal class ListViewAssemblyComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			ListViewItem item1 = (ListViewItem)x, item2 = (ListViewItem)y;
			var item1Source = item1.Text.StartsWith(ApplicationInfo.AssemblyName) | item1.Text.StartsWith(ApplicationInfo.CompanyName);
			var item2Source = item2.Text.StartsWith(ApplicationInfo.AssemblyName) | item2.Text.StartsWith(ApplicationInfo.CompanyName);
			// Within the same group, items compare by text; otherwise the matching item comes
			// first.
			if (!(item1Source ^ item2Source))
				return string.Compare(item1.Text, item2.Text);
			return item1Source ? -1 : 1;
		}
	}
}
