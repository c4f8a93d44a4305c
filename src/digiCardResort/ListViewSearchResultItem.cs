using Tachosys.System;
using System.Windows.Forms;

namespace digiCardResort
{
	internal class ListViewSearchResultItem : ListViewItem
	{
		public ListViewSearchResultItem(SearchResultInfo info) : base(info.Layout.Name)
		{
			Info = info;
			// The minimum TimeReal means no expiry date and is shown as a blank cell.
			var expiryDateString = info.CardExpiryDate == TimeReal.MinValue ? "" : info.CardExpiryDate.ToString("d");
			// The sub-items follow the SortBy members in order, after the layout name in Text. A
			// missing value is an empty cell, so that each value stays in its column.
			SubItems.AddRange(new string[] { info.Hotel.IPAddress, info.AccountID ?? "", info.Key ?? "", info.Description ?? "", info.CompanyName ?? "", info.CardNumber ?? "", expiryDateString });
		}

		public SearchResultInfo Info { get; private set; }

		public enum SortBy
		{
			LayoutName,
			IPAddress,
			AccountID,
			Key,
			Description,
			CompanyName,
			CardNumber,
			ExpiryDate
		}

		public enum SortOrder
		{
			Ascending = 1,
			Descending = -1
		}
	}
}
