using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// Managed events of the IAuthServiceEvents source interface.
	/// </summary>
	[ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface IAuthServiceEvents_Event
	{
		event IAuthServiceEvents_LoginCompletedEventHandler LoginCompleted;

		event IAuthServiceEvents_LogoutCompletedEventHandler LogoutCompleted;
	}
}
