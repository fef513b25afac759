//to solve references issues
//adds a reference for the delegate type for this control.

namespace AccountControls
{
	/// <summary>
	/// Delegate for an agree click with no arguments or return value.
	/// </summary>
	public delegate void AgreeClick_EventHandler();
}
