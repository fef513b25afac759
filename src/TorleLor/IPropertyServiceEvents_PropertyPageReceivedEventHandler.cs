/*
 * Delegate type for PropertyPageReceived handlers; it receives the short RetCode that the COM
 * object reports.
 */
using System.Runtime.InteropServices;

namespace TorleLor
{
	[ComVisible(false)]
	public delegate void IPropertyServiceEvents_PropertyPageReceivedEventHandler([In] short RetCode);

}
