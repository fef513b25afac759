using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Zentetro.RegistryFunctions;

namespace Zentetro.SMS.Send.IAuthentication
{
	/// <summary>
	/// Proxy of the gateway's authentication service, at the address GatewaySetting gives.
	/// </summary>
	[WebServiceBinding(Name = "IAuthenticationbinding", Namespace = "urn:AuthenticationIntf-IAuthentication")]
	public class IAuthenticationservice : SoapHttpClientProtocol
	{
		public IAuthenticationservice()
		{
			this.Url = GatewaySetting.Address("http://xml.zentetro.com/") + "soap/IAuthentication";
		}

		/// <summary>
		/// 0 and a new serial number for a known user name and password; otherwise the failure
		/// code and its description.
		/// </summary>
		[SoapDocumentMethod("urn:AuthenticationIntf-IAuthentication#Login", RequestNamespace = "urn:AuthenticationIntf-IAuthentication", ResponseNamespace = "urn:AuthenticationIntf-IAuthentication")]
		public int Login(string user, string password, string productId, ref string serial, ref string errorDescription)
		{
			object[] results = this.Invoke("Login", new object[] { user, password, productId, serial, errorDescription });
			serial = (string)results[1];
			errorDescription = (string)results[2];
			return (int)results[0];
		}
	}
}
