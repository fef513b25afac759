using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// Coclass interface: new SerialNumber() creates SerialNumberClass.
	/// </summary>
	[ComImport, Guid("9F36E52E-7392-47D9-9976-C9213025E5D0"), CoClass(typeof(SerialNumberClass))]
	public interface SerialNumber : ISerialNumber
	{
	}
}
