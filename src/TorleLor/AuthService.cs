using System.Runtime.InteropServices;

namespace TorleLor
{
	/// <summary>
	/// Coclass interface: new AuthService() creates AuthServiceClass, whose events come with it.
	/// </summary>
	[ComImport, Guid("3967251C-4728-4B64-BE86-97167E32C1D3"), CoClass(typeof(AuthServiceClass))]
	public interface AuthService : IAuthService, IAuthServiceEvents_Event
	{
	}
}
