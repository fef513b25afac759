using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Zentetro.RegistryFunctions;

namespace Zentetro.OutlookFunctions.com.zentetro.xml
{
	/// <summary>
	/// Proxy of the gateway's SOAP server for scheduled messages, at the address GatewaySetting
	/// gives.
	/// </summary>
	[WebServiceBinding(Name = "ISOAPServerbinding", Namespace = "urn:SOAPServerIntf-ISOAPServer")]
	public class ISOAPServerservice : SoapHttpClientProtocol
	{
		public ISOAPServerservice()
		{
			this.Url = GatewaySetting.Address("http://xml.zentetro.com/") + "soap/ISOAPServer";
		}

		/// <summary>
		/// Cancels the scheduled messages whose IDs ("number:id" items joined by ',') are given.
		/// </summary>
		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#DeleteSchedule", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public int DeleteSchedule(string serial, string smsKey, string messageIDs)
		{
			object[] results = this.Invoke("DeleteSchedule", new object[] { serial, smsKey, messageIDs });
			return (int)results[0];
		}
	}
}
