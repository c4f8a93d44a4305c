namespace digiCardHotel
{
	using System;

	#region Classes

	#region Instructions

	/// <summary>
	/// Instruction bytes sent and received in packets; the high nibble groups related instructions,
	/// e.g. Acknowledge codes 0xA0 to 0xAF match Groups.Acknowledge 0x0A.
	/// </summary>
	public static class Instructions
	{
		#region Acknowledge
		/// <summary>
		/// Responses to requests from host servers
		/// </summary>
		public static class Acknowledge
		{
			/// <summary>
			/// Acknowledge - The request was performed successfully
			/// </summary>
			public const byte OK = 0xA0;
			/// <summary>
			/// Returned to enquire about the status of a task - Used for firmware
			/// </summary>
			public const byte Ask = 0xAA;
			/// <summary>
			/// Acknowledge - The request was not performed because the checksum failed
			/// </summary>
			public const byte ChecksumFailure = 0xAC;
			/// <summary>
			/// Acknowledge - The request resulted in an error
			/// </summary>
			public const byte Error = 0xAE;
			/// <summary>
			/// Acknowledge - The request could not be performed because of system failures
			/// </summary>
			public const byte Failure = 0xAF;
		}
		#endregion
		#region Config
		/// <summary>
		/// Configuration used by digiSCARD
		/// </summary>
		public static class Config
		{
			/// <summary>
			/// Read the config
			/// </summary>
			public const byte Read = 0xCA;
			/// <summary>
			/// Write config
			/// </summary>
			public const byte Write = 0xCC;
			/// <summary>
			/// Push firmware down to reader
			/// </summary>
			public const byte WriteFirmware = 0xCD;
			/// <summary>
			/// Restore firmware from main memory to sub memory - Finalises firmware loading
			/// </summary>
			public const byte RestoreFirmware = 0xCF;
		}
		#endregion
		#region Config Sections
		/// <summary>
		/// Config data is broken down into a number of sections
		/// </summary>
		public static class ConfigSections
		{
			/// <summary>
			/// TCP port, serial number
			/// </summary>
			public const byte Dimensions = 0x01;
			/// <summary>
			/// MAC, address method, TCP port, gateway, IP address, IP net mask, primary DNS, secondary DNS,
			/// </summary>
			public const byte ConnectionDetails = 0x02;
			/// <summary>
			/// Slot active
			/// </summary>
			public const byte SlotState = 0x03;
			/// <summary>
			/// Company card code
			/// </summary>
			public const byte CompanyCardDetails = 0x04;
			/// <summary>
			/// All valid servers - Used for firmware upgrades
			/// </summary>
			public const byte Servers = 0x11;
		}
		#endregion
		#region Device
		/// <summary>
		/// Interrogating connected device properties
		/// </summary>
		public static class Device
		{
			/// <summary>
			/// Get all information about the device that is synced into digiCM
			/// </summary>
			public const byte Info = 0xD0;
			/// <summary>
			/// Login to digiCM
			/// </summary>
			public const byte Login = 0xD3;
			/// <summary>
			/// End the connection with digiCM
			/// </summary>
			public const byte EndConnection = 0xDF;
		}
		#endregion
		#region Groups
		/// <summary>
		/// Groups represent instruction types. We have used hex values to help distinguish between instructions.
		/// </summary>
		public static class Groups
		{
			/// <summary>
			/// Responses to requests from host servers - Includes positive and negative responses
			/// </summary>
			public const byte Acknowledge = 0x0A;
		}
		#endregion
	}
	
	#endregion
	
	#region Packet Byte Positions
	/// <summary>
	/// Defines packet byte positions (zero based index) for packet interpretation
	/// </summary>
	public static class PacketBytePosition
	{
		/// <summary>
		/// Non-standard header
		/// </summary>
		public const int Header = 0;
		/// <summary>
		/// The instruction byte follows the single header byte, taking one of the Instructions
		/// constants.
		/// </summary>
		public const int Instruction = 1;
		// 2 & 3 is the length
		public const int Length = 2;
		/// <summary>
		/// Payload starts after the header, instruction and two length bytes, so a payload of n
		/// bytes makes a packet of 4 + n bytes.
		/// </summary>
		public const int Data = 4;
	}
	#endregion
	
	#region Slot Status Flags
	
	/// <summary>
	/// The slot status is a holder for various slot/antenna state flags that aren't stored into
	/// the device configuration as per the <see cref="Options"/> flags.
	/// </summary>
	[Flags]
	public enum SlotStatus
	{
		/// <summary>
		/// Each flag is a distinct bit so several states can be held at once, e.g. Connected |
		/// CardInserted is 0x06. New flags must use an unused bit to avoid overlapping existing
		/// states.
		/// </summary>
		IdentifySlot = 0x01,
		Connected = 0x02,
		CardInserted = 0x04,
		Connecting = 0x08, // Not in use but doesn't hurt to keep here. in case of future use
		/// <summary>
		/// InvalidSettings and CardReaderFailed take the next free bits, 0x10 and 0x20, after the
		/// connection and card flags.
		/// </summary>
		InvalidSettings = 0x10,
		CardReaderFailed = 0x20
	}
	
	#endregion

	#endregion

	#region Delegates

	/// <summary>
	/// Raised to report progress of a file transfer, with details carried in FileProgressEventArgs.
	/// </summary>
	public delegate void FileProgressEventHandler(object sender, FileProgressEventArgs e);

	/// <summary>
	/// Raised to pass received or sent data to listeners through DataEventArgs.
	/// </summary>
	public delegate void DataEventHandler(object sender, DataEventArgs e);

	#endregion
}
