namespace digiCardResort
{
	#region Orientations

	/// <summary>
	/// Layout direction with no explicit values, so Landscape is zero and the default.
	/// </summary>
	public enum Orientations
	{
		Landscape,
		Portrait
	}
	
	#endregion
	
	#region Prompts

	/// <summary>
	/// Various password prompts that we use the to create or confirm a new password
	/// on the <see cref="PasswordPrompt"/> form.
	/// </summary>
	public enum PromptFor
	{
		/// <summary>
		/// Used when the <see cref="PasswordPrompt"/> is used to configure a newly created
		/// password on first time load of the software.
		/// </summary>
		CreatePassword,
		/// <summary>
		/// Used to validate the password to allow the user access to the settings form.
		/// </summary>
		EnterPassword
	}

	#endregion
	
	#region Delegates

	/// <summary>
	/// Raised when a slot is clicked; SlotClickEventArgs carries the details of the click.
	/// </summary>
	public delegate void SlotClickEventHandler(object sender, SlotClickEventArgs e);

	#endregion
}
