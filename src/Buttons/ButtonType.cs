namespace ZalveFen.Buttons
{
	/// <summary>
	/// List of all available ButtonType
	/// </summary>
	public enum ButtonType
	{
		/// <summary>
		/// Arrow button up
		/// </summary>
		ArrowButtonUp,
		/// <summary>
		/// Arrow button down
		/// </summary>
		ArrowButtonDown,
		/// <summary>
		/// Arrow button right
		/// </summary>
		ArrowButtonRight,
		/// <summary>
		/// Arrow button left
		/// </summary>
		ArrowButtonLeft,
		/// <summary>
		/// Flat toggle switch
		/// </summary>
		FlatToggleSwitch,
		/// <summary>
		/// Gel button
		/// </summary>
		GelButton,
		/// <summary>
		/// Gel repeat button
		/// </summary>
		GelRepeatButton,
		/// <summary>
		/// Gel toggle button
		/// </summary>
		GelToggleButton,
		/// <summary>
		/// Generic button
		/// </summary>
		GenericButton,
		/// <summary>
		/// Generic repeat button
		/// </summary>
		GenericRepeatButton,
		/// <summary>
		/// Generic toggle button
		/// </summary>
		GenericToggleButton,
		/// <summary>
		/// Industrial push button
		/// </summary>
		IndustrialPushButton,
		/// <summary>
		/// Industrial repeat button
		/// </summary>
		IndustrialRepeatButton,
		/// <summary>
		/// Industrial toggle button
		/// </summary>
		IndustrialToggleButton,
		/// <summary>
		/// Power toggle button
		/// </summary>
		PowerToggleButton,
		ToggleSwitch,
		Null
	}
}
