// Stand-in for IPAddressControlLib's IPAddressControl (IPAddressControlLib.dll), with only the
// members the program calls: a text box that takes an IPv4 address as "a.b.c.d" text, typed or
// pasted, and raises KeyDown, Enter, Leave and TextChanged as a TextBox does.
using System;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        /// <summary>
        /// Kept only: this stand-in has one field, so there is no internal tab stop.
        /// </summary>
        public bool AllowInternalTab { get; set; }

        public bool AutoHeight
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        /// <summary>
        /// Missing or unreadable fields are 0, so an empty box gives 0.0.0.0.
        /// </summary>
        public byte[] GetAddressBytes()
        {
            byte[] bytes = new byte[4];
            string[] fields = Text.Split('.');

            for (int i = 0; i < bytes.Length && i < fields.Length; i++)
            {
                byte.TryParse(fields[i].Trim(), out bytes[i]);
            }

            return bytes;
        }

        public void SetAddressBytes(byte[] bytes)
        {
            Text = string.Join(".", bytes);
        }

        /// <summary>
        /// Focuses the box with the given field (0 to 3) selected.
        /// </summary>
        public void SetFieldFocus(int field)
        {
            string[] fields = Text.Split('.');
            if (field < 0 || field >= fields.Length)
            {
                return;
            }

            int start = 0;
            for (int i = 0; i < field; i++)
            {
                start += fields[i].Length + 1;
            }

            Focus();
            Select(start, fields[field].Length);
        }
    }
}
