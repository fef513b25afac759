using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// Managed events of the IPropertyServiceEvents source interface.
	/// </summary>
	[ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface IPropertyServiceEvents_Event
	{
		event IPropertyServiceEvents_OperationCompletedEventHandler OperationCompleted;

		event IPropertyServiceEvents_PropertyPageReceivedEventHandler PropertyPageReceived;
	}
}
