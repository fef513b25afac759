using System;

namespace Zentetro.SMS.Send
{
	/// <summary>
	/// Sends a text with an attached file as MMS. It is SMSFunctions' flow (login, send to the
	/// recipient list, status dialog, sent-items entry) with the gateway component carrying the
	/// attachment, and it reports completion as MMSMessageComplete.
	/// </summary>
	public class MMSFunctions : SMSFunctions
	{
		public event SendMMSComplete MMSMessageComplete;

		public MMSFunctions()
		{
			SMSMessageComplete += new SendSMSComplete(OnMMSMessageComplete);
		}

		public string MMSMessage
		{
			get { return SMSMessage; }
			set { SMSMessage = value; }
		}

		/// <summary>
		/// Path of the file sent with the text.
		/// </summary>
		public string MMSContentPath
		{
			get { return rcService.MMSContentPath; }
			set { rcService.MMSContentPath = value; }
		}

		private void OnMMSMessageComplete(bool status)
		{
			if (MMSMessageComplete != null)
				MMSMessageComplete(status);
		}
	}
}
