/*
 * Holds one device placed on a layout: IP address, orientation, position and a password stored
 * only as encrypted bytes. JSON skips the plain Password and writes PasswordEncrypted under the
 * name Password instead.
 */
using Newtonsoft.Json;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;

namespace digiCardResort
{
	public class Hotel
	{
		private Hotel() { }

		public Hotel(string ipAddress, Point position)
		{
			IPAddress = ipAddress;
			Orientation = Orientations.Landscape;
			Position = position;
		}

		public string IPAddress { get; set; }

		public Orientations Orientation { get; set; }

		public Point Position { get; set; }

		[JsonIgnore]
		public string Password
		{
			get
			{
				if (PasswordEncrypted == null)
					return null;
				try
				{
					// Decryption needs the same Windows user and entropy that were used to
					// encrypt, and any failure yields null rather than an exception.
					var unseal = ProtectedData.Unprotect(PasswordEncrypted, entropy, DataProtectionScope.CurrentUser);
					return Encoding.UTF8.GetString(unseal);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				var seal = Encoding.UTF8.GetBytes(value);
				PasswordEncrypted = ProtectedData.Protect(seal, entropy, DataProtectionScope.CurrentUser);
			}
		}

		[JsonProperty("Password")]
		public byte[] PasswordEncrypted { get; set; }

		static readonly byte[] entropy = Encoding.Unicode.GetBytes("ENTROPY_PLACEHOLDER");

	}
}
