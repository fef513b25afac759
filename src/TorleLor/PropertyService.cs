using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// Coclass interface: new PropertyService() creates PropertyServiceClass.
	/// </summary>
	[ComImport, Guid("E732971D-9B7C-48D4-B82D-800E93A170D0"), CoClass(typeof(PropertyServiceClass))]
	public interface PropertyService : IPropertyService, IPropertyServiceEvents_Event
	{
	}
}
