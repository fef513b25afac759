using System;
using System.Net;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;

using Outlook = Microsoft.Office.Interop.Outlook;
using Redemption;
using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;
using Zentetro.AccountForms;
using Zentetro.SMS.MessageForm;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.Send;
using Zentetro.OutlookFunctions.com.zentetro.xml;
using Zentetro.SMS.SentItems;

namespace Zentetro.OutlookFunctions {
	using RegistryFunctions = Zentetro.RegistryFunctions.RegistryFunctions;

	/// <summary>
	/// Static helpers that send texts, schedule reminders and keep a copy of each outgoing text in
	/// the "SMS Sent Items" folder. Failures are logged through TraceHandling and not rethrown,
	/// apart from errors in the Redemption object constructors.
	/// </summary>
	public class OutlookSMSfunctions {	
		public OutlookSMSfunctions() {
		}
		#region Send SMS
		/// <summary>
		/// Sends either a SMS message or schedules a SMS message to be sent.
		/// </summary>
		/// <param name="recipientList">Sorted list of "CCC NNNNNN" key value pairs that where the NNNNNN is the phone
		/// number and the CCC is the countrys prefix.</param>
		/// <param name="smsMessage">The message to send to the specified numbers.</param>
		/// <param name="scheduleDateDbl">The date and time to sent the message.</param>
		/// <returns>Returns true if the message was sent or scheduled and false is there was any problems.</returns>
		public static bool SendSMSMessage(SortedList recipientList, string smsMessage, double scheduleDateDbl) {
			SMSFunctions sms			= new SMSFunctions();
			string		 smsError		= "";
			bool		 blnMessageSent = false;					
			bool		 blnUseSignature = false;
			bool		 blnOptimise	 = false;
			
			try {
				if(SMSFunctions.checkUserDetails()) {
					blnUseSignature = RegistryFunctions.UseSignature();					
					blnOptimise		= RegistryFunctions.UseOptimise();					
					sms.RecipientList = recipientList;					

					try {
						if(blnOptimise) 
							smsMessage = OptimiseFunctions.OptimiseMessage(smsMessage);

						if(blnUseSignature) 
							smsMessage = smsMessage + Environment.NewLine + RegistryFunctions.getSignature();
					} catch {
						blnOptimise		= false;						
						blnUseSignature = false;
					}

					// The message is cut to 1404 characters after the shortening and signature are
					// applied, so a long signature can be cut off. The preview form receives this
					// cut text.
					sms.SMSMessage  = smsMessage.Length > 1404 ? 
						smsMessage.Substring(0, 1404) : smsMessage;
					
					sms.ScheduleDate = scheduleDateDbl;					

					if(RegistryFunctions.UsePreview()) {
						//  Preview the message before sending.
						PreviewForm preview  = new PreviewForm(sms.RecipientList.Count, sms.SMSMessage, blnUseSignature, "", blnOptimise, "");												
						preview.ShowDialog();	

						if(preview.DialogResult == DialogResult.OK) {							
							sms.IsReminder  = false;
							// The text edited in the preview replaces the message and is not cut
							// to 1404 characters again.
							sms.SMSMessage = smsMessage = preview.Message;
							sms.ConfirmLoginDetails();
							blnMessageSent = true;
						}
							
						// Cancelling the preview leaves blnMessageSent false, so the caller sees
						// the send as not done.
						preview.Dispose();
						preview = null;
					} else {
						sms.ConfirmLoginDetails();
						blnMessageSent = true;
					}
				} else {
					smsError  = "Unable to find account information. To use EmailSMS you must setup an account first.\n\n" +
						"Do you wish to run the account activation wizard now?";  
				  
					if(MessageBox.Show(smsError, "Invalid Account Information", 
						   MessageBoxButtons.OKCancel) == DialogResult.OK) {
						NewAccount accountWizard = new NewAccount();
						accountWizard.ShowDialog();
						accountWizard.Dispose();
					}
				}

				// Returns true only when the preview was accepted or preview is off. A missing
				// account returns false even if the wizard is run and finishes.
				return blnMessageSent;
			} catch(RegistryException f) {
				MessageBox.Show("Unable to read Zentetro Registry entries. Please create a new account to rectify problem");
				
				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendSMSMessage");
				TraceHandling.ProcessException(f);

				return blnMessageSent;
			} catch(AccountException a) {
				MessageBox.Show("Unable to find account information, please run the Account Activation wizard");

				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendSMSMessage");
				TraceHandling.ProcessException(a);

				return blnMessageSent;
			} catch(System.Exception e) {
				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendSMSMessage");
				TraceHandling.ProcessException(e);

				return blnMessageSent;
			} finally {
				sms = null;
			}
		}

		#endregion

		#region Send Reminder

		/// <summary>
		/// Creates and sends a reminder message for sending on an Appointment
		/// </summary>
		/// <param name="appointment">An Appointment reminder.</param>
		public static void SendReminderItem(AppointmentItem appointment, ref string msgID) {				
			SafeAppointmentItem safeAppointment = new SafeAppointmentItemClass();
			SMSFunctions		sms			   = new SMSFunctions();
			SortedList			recipientList = new SortedList();
			string				reminderMessage;			
			int					reminderTime;
			bool				blnMessageSent = false;
			string				sentItem = "";			

			try {
				// Create binding between safe Appointment and Outlook appointment item
				safeAppointment.Item = appointment;

				// Adds the mobile number setup in Options as the only recipient
				recipientList.Add(RegistryFunctions.GetNotifyNumber(), RegistryFunctions.GetNotifyNumber());
			
				// Create the reminder message
				reminderMessage = "Appointment Reminder\n" + appointment.Start + "\n";
				reminderMessage += appointment.Subject + "\nLocation: " + appointment.Location + "\n" 
					+ safeAppointment.Body;

				// Without a reminder the text is scheduled for the start time. With one it goes
				// that many minutes earlier, e.g. a 10:00 start with 15 minutes gives 9:45.
				DateTime reminderDate = appointment.Start;

				// If the reminder is set then determine the time remaining before the
				// message must be sent.
				if(appointment.ReminderSet) {
					reminderTime = appointment.ReminderMinutesBeforeStart;
					reminderDate = reminderDate.AddMinutes(-reminderTime);			
				}
			
				// Check if the time scheduled for the reminder has passed
				blnMessageSent = DateTime.Now.CompareTo(reminderDate) >= 0 ;

				// Send the SMS Send code
				if(!blnMessageSent && RegistryFunctions.GetNotifyNumber().Length > 0) {

					if(SMSFunctions.checkUserDetails()) {

						sms.IsReminder  = true;
						sms.RecipientList = recipientList;
						// A reminder is limited to 160 characters, the size of a single text. The
						// copy saved to the folder is cut the same way so it matches what was
						// scheduled.
						sms.SMSMessage = reminderMessage.Length > 160 ? 
							reminderMessage.Substring(0, 160) : reminderMessage;
						// The schedule is passed as an OLE Automation date, the same double form
						// that SendSMSMessage takes.
						sms.ScheduleDate = reminderDate.ToOADate();
						
						// msgID is filled by the scheduling call. The caller keeps it so the
						// reminder can later be cancelled through UnscheduleReminder.
						sms.ConfirmLoginDetails(ref msgID);		

						// Make sentItem;
						Outlook.MailItem mailItem;	

						// Make a message to put in the Sent History for reference.						
						mailItem = (Outlook.MailItem)CreateSentItemFolder().Items.Add(Outlook.OlItemType.olMailItem);
						mailItem.Subject = appointment.Subject;

						sentItem = reminderMessage.Length > 160 ? 
							reminderMessage.Substring(0, 160) : reminderMessage;					   
						sentItem += Environment.NewLine + Environment.NewLine + Environment.NewLine;
						sentItem += "REMINDER SCHEDULED" + Environment.NewLine;
						sentItem += "SMS WILL BE SENT TO (" +  
							SendSMSFunctions.CreateNumberList(recipientList) +
							") AT " + reminderDate.ToShortTimeString() + " " 
							+ reminderDate.ToShortDateString();
													
						mailItem.Body = sentItem;
						mailItem.To = RegistryFunctions.GetNotifyNumber();

						mailItem.Save();
						mailItem.Move(CreateSentItemFolder());
					} else {						
						MessageBox.Show("Unable to send reminder notification, the user account is invalid.", "Invalid Account Information", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} else {
					
					// Make a message to put in the Sent History for reference.
					// and to tell user why the message was not sent.
					Outlook.MailItem mailItem;
				
					mailItem = (Outlook.MailItem)CreateSentItemFolder().Items.Add(Outlook.OlItemType.olMailItem);
					mailItem.Subject = appointment.Subject;
					
					sentItem = reminderMessage.Length > 160 ? 
						reminderMessage.Substring(0, 160) : reminderMessage;
					sentItem +=  Environment.NewLine + Environment.NewLine + Environment.NewLine;
					sentItem += "THIS REMINDER WAS NOT SCHEDULED!" + Environment.NewLine;
					
					if(blnMessageSent) {
						sentItem += "DATE OF REMINDER (" + reminderDate.ToShortTimeString() 
							+ " " + reminderDate.ToShortDateString() + ") WAS IN THE PAST." + Environment.NewLine;
					}

					// Both reasons can apply at once, so they are checked separately and each adds
					// its own line.
					if(RegistryFunctions.GetNotifyNumber().Length <= 0) 
						sentItem += "NO MOBILE NUMBER FOR REMINDERS SPECIFIED IN OPTIONS." + Environment.NewLine;

					mailItem.Body = sentItem;
					mailItem.To = RegistryFunctions.GetNotifyNumber();

					mailItem.Save();					
					mailItem.Move(CreateSentItemFolder());
				}
			} catch(System.Exception e) {
				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendReminderItem");
				TraceHandling.ProcessException(e);
			} finally {
				safeAppointment = null;
			}
		}

		/// <summary>
		/// Deletes an Appointment reminder.
		/// </summary>		
		public static int UnscheduleReminder(string messageIDs) {
			// -99 means an exception was raised. 4 means there was no serial number and a new one
			// was requested. 0 means the key or the message IDs were empty. Any other value comes
			// from the DeleteSchedule call.
			int returnVal = -99;
			string serialNumber = "";
			string smsKey = "";
			string strProxyURL = "";
			string strProxyPort = "";

			Zentetro.OutlookFunctions.com.zentetro.xml.ISOAPServerservice sms;
			sms = new Zentetro.OutlookFunctions.com.zentetro.xml.ISOAPServerservice();
			System.Net.IWebProxy proxyObject;

			try
			{
			
				// Any proxy setup error is ignored, so the call goes ahead without the proxy
				// instead of failing.
				try
				{
					if(RegistryFunctions.UseProxy()) 
					{
						strProxyURL = RegistryFunctions.getProxyAddress();

						if(strProxyURL.Length >= 7 && strProxyURL.Substring(0, 7) == "http://")
							strProxyURL = strProxyURL.Remove(0, 7);

						strProxyPort =	RegistryFunctions.getProxyPort();

						if(strProxyURL.Length > 0 && strProxyPort.Length > 0) 
						{
							// A port that is not a number throws here, and the empty catch below
							// means no proxy is set.
							proxyObject = new WebProxy(strProxyURL.Trim(), Convert.ToInt32(strProxyPort.Trim()));
							sms.Proxy = proxyObject;

							string userId	= "";
							string pwd		= "";
							userId = RegistryFunctions.getProxyUid().Trim();
							pwd = RegistryFunctions.getProxyPwd().Trim();

							// Credentials are added only when both the user ID and the password
							// are set.
							if(userId.Length > 0 && pwd.Length > 0)
								sms.Proxy.Credentials = new NetworkCredential(userId, pwd);

						}
					}
				}
				catch
				{
				}

				serialNumber = RegistryFunctions.getSerial();
				smsKey = RegistryFunctions.getSMSKey();

				if(serialNumber.Length > 0 && smsKey.Length > 0 && messageIDs.Length > 0)
				{
					returnVal = sms.DeleteSchedule(serialNumber, smsKey, messageIDs);
					sms.Dispose();

				}
				else if(serialNumber.Length <= 0 ) 
				{
					
					// When no serial number is stored, a new one is requested and nothing is
					// deleted.
					SMSFunctions.NewWebSerialNumber();					
					returnVal = 4;
				}
				else
				{
					returnVal = 0; // error
				}

			}
			catch (System.Exception e)
			{

				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.UnscheduleReminder");
				TraceHandling.ProcessException(e);
				returnVal = -99; // error
			}
			finally
			{
				// sms may already have been disposed after DeleteSchedule, so Dispose can run
				// twice on that path.
				sms.Dispose();
				proxyObject = null;
			}

			return returnVal;
		}


		/// <summary>
		/// Creates and sends a reminder message for sending on a Task
		/// </summary>
		/// <param name="task">An Task reminder.</param>
		public static void SendReminderItem(TaskItem task, ref string msgID) {				
			SafeTaskItem safeTask = new SafeTaskItemClass();
			SMSFunctions sms	  = new SMSFunctions();
			SortedList	 recipientList = new SortedList();
			string		 reminderMessage;
			int			 intTask;
			bool		 blnMessageSent = false;
			string		 sentItem = "";
			string		 strTaskStatus = "";

			try {
				// Create binding between safe Task and Outlook task item
				safeTask.Item = task;

				// Adds the mobile number setup in Options as the only recipient
				recipientList.Add(RegistryFunctions.GetNotifyNumber(), RegistryFunctions.GetNotifyNumber());
				
				// The status number is turned into text by the switch below. Any value outside 0
				// to 4 shows as "None".
				intTask = Convert.ToInt32(task.Status);

				switch( intTask )
				{
					case( 0 ):
						strTaskStatus = "Not Started";
						break;
					case( 1 ):
						strTaskStatus = "In Progress";
						break;
					case( 2 ):
						strTaskStatus = "Completed";
						break;
					case( 3 ):
						strTaskStatus = "Waiting";
						break;					
					case( 4 ):
						strTaskStatus = "Deferred";
						break;
					default:
						strTaskStatus = "None";
						break;
				}

				// Create the reminder message
				reminderMessage = "Task Reminder\n" + task.ReminderTime +
					"\n";

				reminderMessage += task.Subject + 
					"\nStart " + task.StartDate +
					"\nDue " + task.DueDate;
				
				reminderMessage += 	"\nStatus: " + strTaskStatus + "\n" + safeTask.Body ;
				
				// A task reminder uses the task's ReminderTime directly, with no offset from the
				// start or due date.
				DateTime reminderDate = task.ReminderTime;
					
				// Check if the time scheduled for the reminder has passed
				blnMessageSent = DateTime.Now.CompareTo(reminderDate) >= 0 ;

				// Send the SMS Send code
				if(!blnMessageSent && RegistryFunctions.GetNotifyNumber().Length > 0) {

					if(SMSFunctions.checkUserDetails()) {
						sms.IsReminder  = true;
						sms.RecipientList = recipientList;
						// Cut to 160 characters to match the appointment reminder and the saved
						// copy.
						sms.SMSMessage = reminderMessage.Length > 160 ? 
							reminderMessage.Substring(0, 160) : reminderMessage;
						sms.ScheduleDate = reminderDate.ToOADate();	
						sms.ConfirmLoginDetails(ref msgID);

						// Make sentItem;
						Outlook.MailItem mailItem;	
						
						mailItem =  (Outlook.MailItem)CreateSentItemFolder().Items.Add(Outlook.OlItemType.olMailItem);
						mailItem.Subject = task.Subject;

						sentItem = reminderMessage.Length > 160 ? 
							reminderMessage.Substring(0, 160) : reminderMessage;					   
						sentItem += Environment.NewLine + Environment.NewLine + Environment.NewLine;
						sentItem += "REMINDER SCHEDULED" + Environment.NewLine;
						sentItem += "SMS WILL BE SENT TO (" +  
							SendSMSFunctions.CreateNumberList(recipientList) +
							") AT " + reminderDate.ToShortTimeString() + " " 
							+ reminderDate.ToShortDateString();
													
						mailItem.Body = sentItem;
						mailItem.To = RegistryFunctions.GetNotifyNumber();

						mailItem.Save();
						mailItem.Move(CreateSentItemFolder());
					} else {						
						MessageBox.Show("Unable to send reminder notification, the user account is invalid.", "Invalid Account Information", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				} else {
					
					Outlook.MailItem mailItem;
								
					mailItem =  (Outlook.MailItem)CreateSentItemFolder().Items.Add(Outlook.OlItemType.olMailItem);
					mailItem.Subject = task.Subject;					

					sentItem = reminderMessage.Length > 160 ? 
						reminderMessage.Substring(0, 160) : reminderMessage;
					sentItem +=  Environment.NewLine + Environment.NewLine + Environment.NewLine;
					sentItem += "THIS REMINDER WAS NOT SCHEDULED!" + Environment.NewLine;
					
					if(blnMessageSent) {
						sentItem += "DATE OF REMINDER (" + reminderDate.ToShortTimeString() 
							+ " " + reminderDate.ToShortDateString() + ") WAS IN THE PAST." + Environment.NewLine;
					}

					if(RegistryFunctions.GetNotifyNumber().Length <= 0) 
						sentItem += "NO MOBILE NUMBER FOR REMINDERS SPECIFIED IN OPTIONS." + Environment.NewLine;

					mailItem.Body = sentItem;
					mailItem.To = RegistryFunctions.GetNotifyNumber();

					mailItem.Save();					
					mailItem.Move(CreateSentItemFolder());
				}
			} catch(System.Exception e) {
				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendReminderItem");
				TraceHandling.ProcessException(e);
			} finally {
				safeTask = null;
			}
		}	
		#endregion

		#region New Item Notification
		/// <summary>
		/// Creates and sends a notification message for a newly received email.
		/// </summary>
		/// <param name="olMlItem">The new mail item.</param>
		public static void SendNewMailItem(Outlook.MailItem olMlItem) {				
			SafeMailItem safeMail = new SafeMailItemClass();
			SMSFunctions sms	  = new SMSFunctions();
			SortedList	 recipientList = new SortedList();
			string		 reminderMessage;
			
			try {
				// Create binding between safe mail item and Outlook mail item
				safeMail.Item = olMlItem;
				
				// SMS delivery receipts do not get a notification
				if(olMlItem.Subject != "SMS: Message Delivery Receipt")
				{
					// Adds the mobile number setup in Options as the only recipient
					recipientList.Add(RegistryFunctions.GetNotifyNumber(), RegistryFunctions.GetNotifyNumber());
				
				
					// Create the notification message
					reminderMessage = "New Email Notification\nFrom: " + safeMail.SenderName  +
						"\n";

					reminderMessage += "Sbj: " + olMlItem.Subject + 
						"\nBody: " + safeMail.Body;

			
					// Send the SMS Send code
					if(SMSFunctions.checkUserDetails()) {
						sms.IsReminder  = true;
						sms.RecipientList = recipientList;
						// No ScheduleDate is set, so the notification uses whatever default
						// SMSFunctions has. IsReminder is still true.
						sms.SMSMessage = reminderMessage.Length > 160 ? 
							reminderMessage.Substring(0, 160) : reminderMessage;					
						sms.ConfirmLoginDetails();

						// Make sentItem;
						Outlook.MailItem mailItem;	

						mailItem =  (Outlook.MailItem)CreateSentItemFolder().Items.Add(Outlook.OlItemType.olMailItem);
						mailItem.Subject = olMlItem.Subject;				
						// Unlike the reminders, the saved copy holds the full email body rather
						// than the 160 characters that were texted.
						mailItem.Body = safeMail.Body;
						mailItem.To = RegistryFunctions.GetNotifyNumber();

						mailItem.Save();
						mailItem.Move(CreateSentItemFolder());
					} else {						
						MessageBox.Show("Unable to send new email notification, the user account is invalid.", "Invalid Account Information", 
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}			
				}
			} catch(System.Exception e) {
				TraceHandling.AppendText("Zentetro.OutlookFunctions.OutlookSMSFunctions.SendReminderItem");
				TraceHandling.ProcessException(e);
			} finally {
				safeMail = null;
			}
		}

		#endregion
		#region Sent Item Folder Helper
		/// <summary>
		/// Creates the SMS Sent Items folder if required or return a reference to the folder if it already exisits.
		/// </summary>
		/// <returns>Returns a MAPI folder object.</returns>
		public static MAPIFolder CreateSentItemFolder() {			
			// The SMS folder lives under the default Sent Items folder of the current Outlook
			// session.
			MAPIFolder sentMailFolder = Init.OtlApplication.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);			
			MAPIFolder smsFolder;

			try {
				// Looking up a folder that does not exist throws. Any exception here is taken to
				// mean the folder is missing, and it is created.
				smsFolder = sentMailFolder.Folders["SMS Sent Items"];
			} catch {
				smsFolder = sentMailFolder.Folders.Add("SMS Sent Items", System.Reflection.Missing.Value);
			}
			
			return smsFolder;
		}	
		#endregion			    
	}
}
