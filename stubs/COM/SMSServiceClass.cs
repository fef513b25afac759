// Stand-in for the gateway's COM component CyriTia.SMSServiceClass (not the real component): it
// sends, schedules and sends MMS through the gateway stand-in (stubs/gateway) with SOAP calls.
using System;
using System.IO;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;
using Zentetro.RegistryFunctions;

namespace CyriTia
{
	public class SMSServiceClass : ISMSServiceEvents_Event
	{
		public SMSServiceClass()
		{
			MessageIDs = "";
		}

		public event ISMSServiceEvents_MessageReceivedEventHandler MessageReceived;

		/// <summary>Raised after each send when AsyncMode is not 0.</summary>
		public event ISMSServiceEvents_OperationCompleteEventHandler OperationComplete;

		public short AsyncMode { get; set; }

		public string SMSKey { get; set; }

		public string SerialNo { get; set; }

		/// <summary>"number:id" items joined by ',' for the destinations the last call reached.</summary>
		public string MessageIDs { get; private set; }

		/// <summary>When set, each send goes out as MMS with this file attached.</summary>
		public string MMSContentPath { get; set; }

		public short SendTextSMS(string destination, string message, string email, string originator, short origType)
		{
			return EnterSchedule(destination, message, email, originator, 0, 0, origType);
		}

		/// <summary>A scheduleDate of 0 sends at once; 16 when the gateway cannot be reached.</summary>
		public short EnterSchedule(string destination, string message, string email, string originator, double scheduleDate, double requestDate, short origType)
		{
			string messageIDs = "";
			short status;
			try
			{
				using (SMSGateway gateway = new SMSGateway())
				{
					if (string.IsNullOrEmpty(MMSContentPath))
						status = (short)gateway.SendTextSMS(SerialNo, SMSKey, destination, message, email, originator, origType, scheduleDate, ref messageIDs);
					else
						status = (short)gateway.SendMMS(SerialNo, SMSKey, destination, message, email, originator, origType, scheduleDate, Path.GetFileName(MMSContentPath), Convert.ToBase64String(File.ReadAllBytes(MMSContentPath)), ref messageIDs);
				}
			}
			catch (WebException)
			{
				status = 16;
			}
			MessageIDs = messageIDs;
			if (AsyncMode != 0 && OperationComplete != null)
				OperationComplete(status);
			return status;
		}

		void ISMSServiceEvents_Event.add_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler h) { MessageReceived += h; }
		void ISMSServiceEvents_Event.remove_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler h) { MessageReceived -= h; }
		void ISMSServiceEvents_Event.add_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler h) { OperationComplete += h; }
		void ISMSServiceEvents_Event.remove_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler h) { OperationComplete -= h; }
	}

	/// <summary>The SOAP calls this stand-in makes to the gateway stand-in.</summary>
	[WebServiceBinding(Name = "SMSServicebinding", Namespace = "urn:CyriTia-SMSService")]
	internal class SMSGateway : SoapHttpClientProtocol
	{
		public SMSGateway()
		{
			this.Url = GatewaySetting.Address("http://xml.zentetro.com/") + "soap/SMSService";
		}

		[SoapDocumentMethod("urn:CyriTia-SMSService#SendTextSMS", RequestNamespace = "urn:CyriTia-SMSService", ResponseNamespace = "urn:CyriTia-SMSService")]
		public int SendTextSMS(string serial, string smsKey, string destination, string message, string email, string originator, short origType, double scheduleDate, ref string messageIDs)
		{
			object[] results = this.Invoke("SendTextSMS", new object[] { serial, smsKey, destination, message, email, originator, origType, scheduleDate, messageIDs });
			messageIDs = (string)results[1];
			return (int)results[0];
		}

		[SoapDocumentMethod("urn:CyriTia-SMSService#SendMMS", RequestNamespace = "urn:CyriTia-SMSService", ResponseNamespace = "urn:CyriTia-SMSService")]
		public int SendMMS(string serial, string smsKey, string destination, string message, string email, string originator, short origType, double scheduleDate, string fileName, string content, ref string messageIDs)
		{
			object[] results = this.Invoke("SendMMS", new object[] { serial, smsKey, destination, message, email, originator, origType, scheduleDate, fileName, content, messageIDs });
			messageIDs = (string)results[1];
			return (int)results[0];
		}
	}
}
