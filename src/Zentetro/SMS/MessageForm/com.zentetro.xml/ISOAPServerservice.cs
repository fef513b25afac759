using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Zentetro.RegistryFunctions;

namespace Zentetro.SMS.MessageForm.com.zentetro.xml
{
	/// <summary>
	/// Proxy of the gateway's SOAP server for broadcast groups and credits, at the address
	/// GatewaySetting gives. Each call answers 0, or 4 for an unknown serial number.
	/// </summary>
	[WebServiceBinding(Name = "ISOAPServerbinding", Namespace = "urn:SOAPServerIntf-ISOAPServer")]
	public class ISOAPServerservice : SoapHttpClientProtocol
	{
		public ISOAPServerservice()
		{
			this.Url = GatewaySetting.Address("http://xml.zentetro.com/") + "soap/ISOAPServer";
		}

		/// <summary>
		/// The account's groups as "id;name;count" triples joined by ';'.
		/// </summary>
		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#GetListNames", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public int GetListNames(string serial, string smsKey, ref string composite)
		{
			object[] results = this.Invoke("GetListNames", new object[] { serial, smsKey, composite });
			composite = (string)results[1];
			return (int)results[0];
		}

		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#GetCreditsLeft", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public int GetCreditsLeft(string serial, string smsKey, ref double credits)
		{
			object[] results = this.Invoke("GetCreditsLeft", new object[] { serial, smsKey, credits });
			credits = (double)results[1];
			return (int)results[0];
		}

		/// <summary>
		/// Adds a group of the numbers in members (separated by ',' or ';') and answers its id.
		/// </summary>
		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#AddList", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public int AddList(string serial, string smsKey, string listName, string members, ref int listID)
		{
			object[] results = this.Invoke("AddList", new object[] { serial, smsKey, listName, members, listID });
			listID = (int)results[1];
			return (int)results[0];
		}

		[SoapDocumentMethod("urn:SOAPServerIntf-ISOAPServer#DeleteList", RequestNamespace = "urn:SOAPServerIntf-ISOAPServer", ResponseNamespace = "urn:SOAPServerIntf-ISOAPServer")]
		public int DeleteList(string serial, string smsKey, int listID)
		{
			object[] results = this.Invoke("DeleteList", new object[] { serial, smsKey, listID });
			return (int)results[0];
		}
	}
}
