/*
 * Runs the add-in against an Outlook Application and checks its menu, its inspector toolbar and
 * its event handlers from end to end. xUnit builds a new AddinTests for each test. So every test
 * starts with the demo account, two new contacts and a fresh OnConnection call. The helpers
 * compose and display mail, press a toolbar button by its caption through StandIns.Run, and read
 * the SMS Sent Items folder. Results are read from StandIns.Outbox, whose lines are tab-separated
 * and show a newline as a literal backslash-n.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using Zentetro.SMS.MessageForm;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Registry = Zentetro.RegistryFunctions.RegistryFunctions;

namespace Zentetro.Tests
{
	public class AddinTests
	{
		readonly Application outlook = new Application();
		readonly TestAddin.Connect addIn = new TestAddin.Connect();

		/// <summary>Outlook with the add-in connected after start-up, its contacts and the demo account.</summary>
		public AddinTests()
		{
			StandIns.DemoAccount();
			// Ann has a mobile number and Carol has none; the refusal test depends on this.
			Contact("Ann Smith", "0412345678");
			Contact("Carol White", "");
			Array custom = new object[0];
			// Connecting after start-up is the mode under test; custom is an empty array because
			// OnConnection takes it by reference.
			addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
		}

		void Contact(string name, string mobile)
		{
			ContactItem contact = (ContactItem)outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Add(OlItemType.olContactItem);
			contact.FullName = name;
			contact.Email1Address = name.Split(' ')[0].ToLower() + "@example.com";
			contact.MobileTelephoneNumber = mobile;
			contact.Save();
		}

		MailItem Compose(string to, string subject, string body)
		{
			MailItem mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
			mail.To = to;
			mail.Subject = subject;
			mail.Body = body;
			// Displaying the mail opens an inspector, and that inspector holds the EmailSMS
			// CommandBar that Click searches.
			mail.Display();
			return mail;
		}

		List<string> Click(string caption, Action<Form> answer = null)
		{
			CommandBarButton button = (CommandBarButton)outlook.ActiveInspector().CommandBars["EmailSMS CommandBar"].FindControl(MsoControlType.msoControlButton, null, caption, null, null);
			// Run keeps answering dialogs while they are only the preview or schedule windows. It
			// stops at the first other dialog, which is the final status or error message.
			return StandIns.Run(button.Execute, dialogs => dialogs.Any(d => !d.StartsWith("EmailSMS Message Preview") && !d.StartsWith("Schedule Message")), answer);
		}

		IEnumerable<string> SmsSentItems()
		{
			MAPIFolder sent = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Folders["SMS Sent Items"];
			// Each item is reduced to "Subject | Body" so a test can match both parts with one
			// string check.
			return sent.Items.Cast<OutlookItem>().Select(i => i.Subject + " | " + i.Body);
		}

		[Fact]
		public void MenuItemsOpenTheirWindows()
		{
			CommandBarPopup menu = (CommandBarPopup)outlook.ActiveExplorer().CommandBars["Menu Bar"].Controls["Tel&co EmailSMS"];
			Assert.Equal(new[] { "Send SMS...", "Options...", "EmailSMS Accounts...", "Sent Items...", "Help" }, menu.Controls.Cast<CommandBarControl>().Select(c => c.Caption));
			// A predicate that is always true stops at the first dialog, and Sent Items is
			// expected to open exactly one window.
			List<string> opened = StandIns.Run(((CommandBarButton)menu.Controls["Sent Items..."]).Execute, dialogs => true);
			Assert.Single(opened);
			Assert.Equal("Extra...", Zentetro.OutlookFunctions.OutlookUI.CreateButton(menu, "Extra...").Caption);
			// Office control indexes start at 1, so position 1 puts the new button first, as the
			// next line checks.
			Zentetro.OutlookFunctions.OutlookUI.CreateButton(menu, "First...", 1);
			Assert.Equal("First...", menu.Controls[1].Caption);
		}

		[Fact]
		public void SendAsSmsReachesContactsAndNumbersAndFilesTheMail()
		{
			MailItem mail = Compose("Ann Smith; 0422333444", "Lunch", "See you at noon");
			// The To line mixes a contact name with a bare number. The name resolves to Ann's
			// saved mobile, which gives two messages.
			Assert.Contains("Successfully sent 2 messages", Click("Send As SMS").Last());
			Assert.Contains("\t0412345678\tzentetro\t", StandIns.Outbox);
			Assert.Contains("\t0422333444\tzentetro\t", StandIns.Outbox);
			// The subject and body are joined into one message text with a semicolon and a
			// newline.
			Assert.Contains("Lunch;\\nSee you at noon", StandIns.Outbox);
			Assert.Equal("SMS Sent Items", mail.Parent.Name);
			// After sending, the mail is moved into SMS Sent Items and its inspector is closed.
			Assert.Null(outlook.ActiveInspector());
		}

		[Fact]
		public void RecipientWithoutMobileIsRefused()
		{
			string before = StandIns.Outbox;
			Compose("Carol White", "Lunch", "not sent");
			Assert.Equal("Invalid Input Value: The recipient Carol White does not have a valid mobile telephone number", Click("Send As SMS").Single());
			// A refused recipient stops the whole send, so the outbox does not change.
			Assert.Equal(before, StandIns.Outbox);
		}

		[Fact]
		public void CheckNamesVerifiesAllRecipients()
		{
			Compose("Ann Smith; 0422333444", "Lunch", "checked");
			Assert.Equal("All Recipients Verified: All recipients checked successfully", Click("Check Names").Single());
		}

		[Fact]
		public void ScheduledMessageGoesOutAtItsTime()
		{
			DateTime when = DateTime.Today.AddDays(4).AddHours(7);
			Compose("0422333444", "Later", "scheduled from Outlook");
			// The Schedule Message button opens DateScheduleForm, and the answer sets its date
			// before OK, so the next send is scheduled.
			StandIns.Run(((CommandBarButton)outlook.ActiveInspector().CommandBars["EmailSMS CommandBar"].Controls["Schedule Message"]).Execute, dialogs => true, dialog => ((DateScheduleForm)dialog).ScheduleDate = when);
			Click("Send As SMS");
			Assert.Contains("\tscheduled for " + when.ToString("yyyy-MM-dd HH:mm") + "\t0422333444\tzentetro\t", StandIns.Outbox);
		}

		[Fact]
		public void AppointmentReminderIsScheduledAndRescheduledWhenChanged()
		{
			Registry.SetNotifyMobile("0400555666");
			Registry.setUseReminderNotification(true);
			AppointmentItem appointment = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
			appointment.Subject = "Dentist";
			appointment.Start = DateTime.Today.AddDays(1).AddHours(10);
			appointment.ReminderSet = true;
			appointment.ReminderMinutesBeforeStart = 15;
			StandIns.Run(appointment.Save, dialogs => true);
			// The start is 10:00 the next day; subtracting ReminderMinutesBeforeStart of 15 gives
			// a reminder scheduled for 09:45.
			string first = "scheduled for " + DateTime.Today.AddDays(1).AddHours(9).AddMinutes(45).ToString("yyyy-MM-dd HH:mm") + "\t0400555666\tzentetro\t";
			Assert.Contains(first, StandIns.Outbox);
			Assert.Contains(SmsSentItems(), i => i.StartsWith("Dentist | ") && i.Contains("REMINDER SCHEDULED"));

			appointment.Start = DateTime.Today.AddDays(2).AddHours(10);
			StandIns.Run(appointment.Save, dialogs => true);
			// Saving with a new start removes the old scheduled entry and adds one at 09:45 two
			// days ahead.
			Assert.DoesNotContain(first, StandIns.Outbox);
			Assert.Contains("scheduled for " + DateTime.Today.AddDays(2).AddHours(9).AddMinutes(45).ToString("yyyy-MM-dd HH:mm") + "\t0400555666\t", StandIns.Outbox);
		}

		[Fact]
		public void NewMailIsNotifiedAfterTheCountdown()
		{
			Registry.SetNotifyMobile("0400555666");
			Registry.setUseNewMailNotification(true);
			MailItem mail = (MailItem)outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(OlItemType.olMailItem);
			mail.SenderName = "Bob";
			mail.Subject = "Quarterly figures";
			mail.Body = "Attached.";
			// Run stops once the outbox holds the subject, because the notification goes out only
			// after the countdown dialog ends.
			List<string> dialogs = StandIns.Run(mail.Save, shown => StandIns.Outbox.Contains("Quarterly figures"));
			Assert.StartsWith("Send Reminder SMS", dialogs.Single());
			Assert.Contains("\t0400555666\tzentetro\t", StandIns.Outbox);
			Assert.Contains("New Email Notification\\nFrom: Bob\\nSbj: Quarterly figures", StandIns.Outbox);
		}

		[Fact]
		public void QuittingRemovesTheMenuAndTheSendButton()
		{
			MailItem mail = Compose("0422333444", "Open", "at quit");
			Array custom = new object[0];
			try
			{
				addIn.OnBeginShutdown(ref custom);
			}
			catch (ArgumentException)
			{
				// Its last step, Marshal.ReleaseComObject, refuses the stand-in's managed Application.
			}
			// Both removals run before the step that throws, so these asserts check what shutdown
			// left behind.
			Assert.Null(outlook.ActiveExplorer().CommandBars["Menu Bar"].FindControl(MsoControlType.msoControlPopup, null, "Tel&co EmailSMS", null, null));
			Assert.Null(mail.GetInspector.CommandBars["EmailSMS CommandBar"].FindControl(MsoControlType.msoControlButton, null, "Send As SMS", null, null));
		}
	}
}
