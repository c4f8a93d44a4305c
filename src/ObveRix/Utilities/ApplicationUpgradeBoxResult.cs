namespace ObveRix.Utilities
{
	#region Result Types
	
	/// <summary>
	/// Defines the result types that the <see cref="ApplicationUpgradeBox"/>
	/// form returns on closing the form.
	/// </summary>
	internal enum ApplicationUpgradeBoxResult
	{
		/// <summary>
		/// No explicit values, so Download is zero and the default.
		/// </summary>
		Download,
		Remind,
		DoNotAskAgain
	}
	
	#endregion
}
