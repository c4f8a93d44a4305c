using System;

namespace digiCardResort
{
	public class SlotClickEventArgs : EventArgs
	{
		public SlotClickEventArgs(int index, string serialNumber, int slot)
		{
			Index = index;
			SerialNumber = serialNumber;
			Slot = slot;
		}

		/// <summary>
		/// Flat position of the slot on the hotel panel.
		/// </summary>
		public int Index { get; private set; }
		public string SerialNumber { get; private set; }
		public int Slot { get; private set; }
	}
}
