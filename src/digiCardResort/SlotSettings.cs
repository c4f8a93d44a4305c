namespace digiCardResort
{
	/// <summary>
	/// The slot settings of one hotel as exported to and imported from a .json file.
	/// </summary>
	public class SlotSettings
	{
		private int slotCount;
		private digiCardHotel.ConnectionDetail[] connectionDetails;

		public string SerialNumber { get; set; }

		/// <summary>
		/// Setting it sizes ConnectionDetails to match, keeping the details already held.
		/// </summary>
		public int SlotCount
		{
			get { return slotCount; }
			set
			{
				slotCount = value;
				System.Array.Resize(ref connectionDetails, value);
			}
		}

		/// <summary>
		/// One detail for each slot by flat position, null where a slot has none.
		/// </summary>
		public digiCardHotel.ConnectionDetail[] ConnectionDetails
		{
			get { return connectionDetails; }
			set { connectionDetails = value; }
		}

		/// <summary>
		/// The server table, index 0 unused; null for hotels that keep none.
		/// </summary>
		public string[] Servers { get; set; }
	}
}
