namespace ObveRix.Utilities
{
	#region Result Types
	
	/// <summary>
	/// Defines the result types that the <see cref="ContinuePromptBox"/>
	/// form returns on closing the form.
	/// </summary>
	internal enum ContinuePromptBoxResult
	{
		/// <summary>
		/// Continue is zero, so an unset result reads as Continue.
		/// </summary>
		Continue,
		Skip,
		Cancel
	}
	
	#endregion
}
