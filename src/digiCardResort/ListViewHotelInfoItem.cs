/*
 * Represents a discovered device as a list view row whose text is its IP address, keeping the
 * address, MAC address and serial number for sorting through ListViewHotelInfoItemComparer.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace digiCardResort
{
	internal class ListViewHotelInfoItem : ListViewItem
	{
		public ListViewHotelInfoItem(IPAddress ipAddress, digiCardHotel.DeviceInfo info) : base(ipAddress.ToString())
		{
			IPAddress = ipAddress;
			MACAddress = info.MACAddress;
			SerialNumber = info.SerialNumber;
			SubItems.AddRange(new string[] { info.SerialNumber, info.MACAddress.ToString(), info.Version, info.PasswordProtected ? Properties.Resources.Yes : Properties.Resources.No });
		}

		/// <summary>
		/// Fills only the serial and MAC columns, leaving the version and password-protected cells
		/// absent.
		/// </summary>
		public ListViewHotelInfoItem(IPAddress ipAddress, Tachosys.System.MACAddress macAddress, string serialNumber) : base(ipAddress.ToString())
		{
			IPAddress = ipAddress;
			MACAddress = macAddress;
			SerialNumber = serialNumber;
			SubItems.AddRange(new string[] { serialNumber, macAddress.ToString() });
		}

		public IPAddress IPAddress { get; private set; }

		public Tachosys.System.MACAddress MACAddress { get; private set; }

		public string SerialNumber { get; private set; }

		public enum SortBy
		{
			IPAddress,
			MACAddress,
			SerialNumber
		}

		/// <summary>
		/// The values are multipliers: the comparer multiplies its result by -1 to reverse the
		/// order.
		/// </summary>
		public enum SortOrder
		{
			Ascending = 1,
			Descending = -1
		}
	}
}
