/*
 * Client proxy for the gateway's SOAP server, exposing a call that asks the server for its version
 * string.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Zentetro.RegistryFunctions.com.zentetro.xml
{
	/// <summary>
	/// Proxy of the gateway's SOAP server, at the address GatewaySetting gives.
	/// </summary>
	[WebServiceBinding(Name = "ISOAPServerbinding", Namespace = "urn:SOAPServerIntf-ISOAPServer")]
	public class ISOAPServerservice : SoapHttpClientProtocol
	{
		public ISOAPServerservice()
		{
			// The path is appended as is, so a configured gateway address needs its trailing
			// slash.
			this.Url = GatewaySetting.Address("http://xml.zentetro.com/") + "soap/ISOAPServer";
		}

		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#RedWebServiceVersion", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public string RedWebServiceVersion()
		{
			// No parameters are sent; the first reply element is the answer.
			object[] results = this.Invoke("RedWebServiceVersion", new object[0]);
			return (string)results[0];
		}
	}
}
