/*
 * Orders search result rows by the column chosen in SortBy, then breaks ties through a fixed chain
 * of further columns. Layout name falls to IP address and IP to account ID. Account ID, key and
 * description all fall to company name, which falls to card number; card number and expiry date
 * end the chain. Text columns compare case-insensitively and put empty values first, while a
 * missing expiry date goes last. Compare multiplies the whole chained result by SortOrder, so
 * descending order also reverses the tie-breakers.
 */
using Tachosys.System;
using System;
using System.Collections;
using System.Net;

namespace digiCardResort
{
	internal class ListViewSearchResultItemComparer : IComparer
	{
		public ListViewSearchResultItemComparer() : this(ListViewSearchResultItem.SortBy.LayoutName) { }

		public ListViewSearchResultItemComparer(ListViewSearchResultItem.SortBy by)
		{
			SortBy = by;
			SortOrder = ListViewSearchResultItem.SortOrder.Ascending;
		}
		
		public ListViewSearchResultItem.SortBy SortBy { get; set; }

		public ListViewSearchResultItem.SortOrder SortOrder { get; set; }

		/// <summary>
		/// The cast assumes every row in the list is a ListViewSearchResultItem, and the sign is
		/// flipped once here, not inside the helpers.
		/// </summary>
		public int Compare(object x, object y)
		{
			ListViewSearchResultItem item1 = (ListViewSearchResultItem)x, item2 = (ListViewSearchResultItem)y;
			switch (SortBy)
			{
				case ListViewSearchResultItem.SortBy.LayoutName:
					return (int)SortOrder * CompareLayoutName(item1, item2);
				case ListViewSearchResultItem.SortBy.IPAddress:
					return (int)SortOrder * CompareIPAddress(item1, item2);
				case ListViewSearchResultItem.SortBy.AccountID:
					return (int)SortOrder * CompareAccountID(item1, item2);
				case ListViewSearchResultItem.SortBy.Key:
					return (int)SortOrder * CompareKey(item1, item2);
				case ListViewSearchResultItem.SortBy.Description:
					return (int)SortOrder * CompareDescription(item1, item2);
				case ListViewSearchResultItem.SortBy.CompanyName:
					return (int)SortOrder * CompareCompanyName(item1, item2);
				case ListViewSearchResultItem.SortBy.CardNumber:
					return (int)SortOrder * CompareCardNumber(item1, item2);
				case ListViewSearchResultItem.SortBy.ExpiryDate:
					return (int)SortOrder * CompareExpiryDate(item1, item2);
				default:
					return 0;
			}
		}

		/// <summary>
		/// Example: layouts "Lobby" and "lobby" compare equal when case is ignored, so those rows
		/// order by hotel address instead.
		/// </summary>
		private int CompareLayoutName(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			var result = string.Compare(item1.Info.Layout.Name, item2.Info.Layout.Name, true);
			if (result != 0)
				return result;
			return CompareIPAddress(item1, item2);
		}

		private int CompareIPAddress(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			var item1Address = IPAddress.Parse(item1.Info.Hotel.IPAddress).GetAddressBytes();
			var item2Address = IPAddress.Parse(item2.Info.Hotel.IPAddress).GetAddressBytes();
			for (int i = 0; i < 4; i++)
			{
				var result = item1Address[i].CompareTo(item2Address[i]);
				if (result != 0)
					return result;
			}
			return CompareAccountID(item1, item2);
		}

		/// <summary>
		/// Example: account IDs "a10" and "A2" are compared ignoring case and differ at the second
		/// character, where '1' comes before '2', so "a10" sorts first; an empty ID sorts before
		/// both.
		/// </summary>
		private int CompareAccountID(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (string.IsNullOrEmpty(item1.Info.AccountID) && string.IsNullOrEmpty(item2.Info.AccountID))
				return CompareCompanyName(item1, item2);
			if (string.IsNullOrEmpty(item1.Info.AccountID))
				return -1;
			if (string.IsNullOrEmpty(item2.Info.AccountID))
				return 1;
			var result = string.Compare(item1.Info.AccountID, item2.Info.AccountID, true);
			if (result != 0)
				return result;
			return CompareCompanyName(item1, item2);
		}

		/// <summary>
		/// Key and description sort the same way as account ID, each handing ties to company name.
		/// </summary>
		private int CompareKey(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (string.IsNullOrEmpty(item1.Info.Key) && string.IsNullOrEmpty(item2.Info.Key))
				return CompareCompanyName(item1, item2);
			if (string.IsNullOrEmpty(item1.Info.Key))
				return -1;
			if (string.IsNullOrEmpty(item2.Info.Key))
				return 1;
			var result = string.Compare(item1.Info.Key, item2.Info.Key, true);
			if (result != 0)
				return result;
			return CompareCompanyName(item1, item2);
		}

		private int CompareDescription(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (string.IsNullOrEmpty(item1.Info.Description) && string.IsNullOrEmpty(item2.Info.Description))
				return CompareCompanyName(item1, item2);
			if (string.IsNullOrEmpty(item1.Info.Description))
				return -1;
			if (string.IsNullOrEmpty(item2.Info.Description))
				return 1;
			var result = string.Compare(item1.Info.Description, item2.Info.Description, true);
			if (result != 0)
				return result;
			return CompareCompanyName(item1, item2);
		}

		private int CompareCompanyName(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (string.IsNullOrEmpty(item1.Info.CompanyName) && string.IsNullOrEmpty(item2.Info.CompanyName))
				return CompareCardNumber(item1, item2);
			if (string.IsNullOrEmpty(item1.Info.CompanyName))
				return -1;
			if (string.IsNullOrEmpty(item2.Info.CompanyName))
				return 1;
			var result = string.Compare(item1.Info.CompanyName, item2.Info.CompanyName, true);
			if (result != 0)
				return result;
			return CompareCardNumber(item1, item2);
		}

		/// <summary>
		/// As the last tie-breaker, two empty card numbers are equal rather than falling through to
		/// any further column.
		/// </summary>
		private int CompareCardNumber(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (string.IsNullOrEmpty(item1.Info.CardNumber) && string.IsNullOrEmpty(item2.Info.CardNumber))
				return 0;
			if (string.IsNullOrEmpty(item1.Info.CardNumber))
				return -1;
			if (string.IsNullOrEmpty(item2.Info.CardNumber))
				return 1;
			return string.Compare(item1.Info.CardNumber, item2.Info.CardNumber, true);
		}

		/// <summary>
		/// TimeReal.MinValue marks a missing date, matching the blank cell shown for it, and sorts
		/// after every real date in ascending order; two missing dates are equal, with no further
		/// tie-break.
		/// </summary>
		private int CompareExpiryDate(ListViewSearchResultItem item1, ListViewSearchResultItem item2)
		{
			if (item1.Info.CardExpiryDate == TimeReal.MinValue && item2.Info.CardExpiryDate == TimeReal.MinValue)
				return 0;
			if (item1.Info.CardExpiryDate == TimeReal.MinValue)
				return 1;
			if (item2.Info.CardExpiryDate == TimeReal.MinValue)
				return -1;
			return item1.Info.CardExpiryDate.CompareTo(item2.Info.CardExpiryDate);
		}
	}
}
