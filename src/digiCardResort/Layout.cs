/*
 * Names a layout and holds the list of hotels placed on it, announcing renames through
 * NameChanged.
 */
using System;
using System.Collections.Generic;

namespace digiCardResort
{
	public class Layout
	{
		private Layout() { }

		public Layout(string name)
		{
			Name = name;
			Hotels = new List<Hotel>();
		}

		public event EventHandler NameChanged;
		protected virtual void OnNameChanged(EventArgs e)
		{
			if (NameChanged != null)
				NameChanged(this, e);
		}

		private string name;
		public string Name
		{
			get
			{
				return name;
			}
			// Raises NameChanged on every assignment, even when the value is unchanged.
			set
			{
				name = value;
				OnNameChanged(EventArgs.Empty);
			}
		}

		public List<Hotel> Hotels { get; set; }
	}
}
