/*
 * Orders device rows by IP address, MAC address or serial number, and reverses any result through
 * SortOrder. Serial ties and empty serials fall back to IP order, so rows with equal serials still
 * come out in a fixed address order.
 */
using System.Collections;

namespace digiCardResort
{
	internal class ListViewHotelInfoItemComparer : IComparer
	{
		public ListViewHotelInfoItemComparer() : this(ListViewHotelInfoItem.SortBy.IPAddress) { }

		public ListViewHotelInfoItemComparer(ListViewHotelInfoItem.SortBy by)
		{
			SortBy = by;
			SortOrder = ListViewHotelInfoItem.SortOrder.Ascending;
		}

		public ListViewHotelInfoItem.SortBy SortBy { get; set; }

		public ListViewHotelInfoItem.SortOrder SortOrder { get; set; }

		public int Compare(object x, object y)
		{
			ListViewHotelInfoItem item1 = (ListViewHotelInfoItem)x, item2 = (ListViewHotelInfoItem)y;
			switch (SortBy)
			{
				case
					ListViewHotelInfoItem.SortBy.IPAddress:
					return (int)SortOrder * CompareIPAddress(item1, item2);
				case
					ListViewHotelInfoItem.SortBy.MACAddress:
					return (int)SortOrder * CompareMACAddress(item1, item2);
				case
					ListViewHotelInfoItem.SortBy.SerialNumber:
					return (int)SortOrder * CompareSerialNumber(item1, item2);
				// An unknown SortBy leaves every pair equal.
				default:
					return 0;
			}
		}

		private int CompareIPAddress(ListViewHotelInfoItem item1, ListViewHotelInfoItem item2)
		{
			var item1Address = item1.IPAddress.GetAddressBytes();
			var item2Address = item2.IPAddress.GetAddressBytes();
			for (int i = 0; i < 4; i++)
			{
				var result = item1Address[i].CompareTo(item2Address[i]);
				if (result != 0)
					return result;
			}
			return 0;
		}

		private int CompareMACAddress(ListViewHotelInfoItem item1, ListViewHotelInfoItem item2)
		{
			return item1.MACAddress.CompareTo(item2.MACAddress);
		}

		private int CompareSerialNumber(ListViewHotelInfoItem item1, ListViewHotelInfoItem item2)
		{
			// Two empty serials fall back to IP order, and one empty serial sorts before any
			// non-empty one.
			if (string.IsNullOrEmpty(item1.SerialNumber) && string.IsNullOrEmpty(item2.SerialNumber))
				return CompareIPAddress(item1, item2);
			if (string.IsNullOrEmpty(item1.SerialNumber))
				return -1;
			if (string.IsNullOrEmpty(item2.SerialNumber))
				return 1;
			// Serials compare by culture-sensitive text order, and equal serials are tie-broken on
			// IP.
			var result = item1.SerialNumber.CompareTo(item2.SerialNumber);
			if (result != 0)
				return result;
			return CompareIPAddress(item1, item2);
		}
	}
}
