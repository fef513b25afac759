/*
 * Start, once OtlApplication is set, builds the EmailSMS menu on the active explorer, joins the
 * creation of compose windows, and listens for items in the calendar, task and inbox folders.
 * Clicks on menu and compose-window buttons open the matching forms or call InspectorFunctions.
 * Added or changed appointments and tasks schedule reminder SMS messages. Their IDs are kept in
 * reminderIDs so that a later change can unschedule them. New inbox mail can trigger an SMS
 * notice. Every handler catches its exceptions and passes them to TraceHandling.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Zentetro.ErrorHandling;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.MessageForm;
using Zentetro.SMS.SentItems;
using Zentetro.OptionsScreen;
using Zentetro.AccountForms;
using Zentetro.EmailSmsHelp;
using Exception = System.Exception;

namespace Zentetro.OutlookFunctions
{
	using RegistryFunctions = Zentetro.RegistryFunctions.RegistryFunctions;

	/// <summary>
	/// Joins the add-in to Outlook: the EmailSMS menu, the command bar of each compose window, SMS
	/// reminders for appointments and tasks, and SMS notification of new mail.
	/// </summary>
	public class Init
	{
		/// <summary>
		/// Start reads everything from this, so it must be assigned first; if it is null, Start
		/// only traces the failure.
		/// </summary>
		public static Microsoft.Office.Interop.Outlook.Application OtlApplication;
		public static CommandBarButton NewMail_SMSBtn;
		/// <summary>
		/// OtlInspector and NewMail_SMSBtn hold the most recent mail compose window and its Send As
		/// SMS button, and each new window overwrites them.
		/// </summary>
		public static Inspector OtlInspector;

		private const string MenuName = "Tel&co EmailSMS";
		private const string CommandBarName = "EmailSMS CommandBar";

		/// <summary>
		/// Held so that their events stay joined.
		/// </summary>
		private static Inspectors inspectors;
		private static Items calendarItems;
		private static Items taskItems;
		private static Items inboxItems;
		private static ArrayList buttons = new ArrayList();

		/// <summary>
		/// The message IDs of each scheduled reminder, by its appointment or task.
		/// </summary>
		private static Hashtable reminderIDs = new Hashtable();

		public static void Start()
		{
			try
			{
				#region EmailSMS menu
				Explorer explorer = OtlApplication.ActiveExplorer();
				OutlookUI.CreateMenu(explorer, "Menu Bar", MenuName);
				// MenuButton_Clicked switches on these same strings, so a caption changed here
				// needs its case changed there.
				foreach (string caption in new string[] { "Send SMS...", "Options...", "EmailSMS Accounts...", "Sent Items...", "Help" })
					Join(OutlookUI.CreateButton(explorer, "Menu Bar", MenuName, caption), new _CommandBarButtonEvents_ClickEventHandler(MenuButton_Clicked));
				#endregion

				inspectors = OtlApplication.Inspectors;
				inspectors.NewInspector += new InspectorsEvents_NewInspectorEventHandler(NewInspector);

				#region Reminders and new mail
				NameSpace session = OtlApplication.Session;
				// Both ItemAdd and ItemChange go to ReminderItem, so new and edited appointments
				// and tasks take the same path.
				calendarItems = session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items;
				calendarItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(ReminderItem);
				calendarItems.ItemChange += new ItemsEvents_ItemChangeEventHandler(ReminderItem);
				taskItems = session.GetDefaultFolder(OlDefaultFolders.olFolderTasks).Items;
				taskItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(ReminderItem);
				taskItems.ItemChange += new ItemsEvents_ItemChangeEventHandler(ReminderItem);
				inboxItems = session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items;
				// Only ItemAdd is joined for the inbox, so changes to mail already there send
				// nothing.
				inboxItems.ItemAdd += new ItemsEvents_ItemAddEventHandler(NewMailItem);
				#endregion
			}
			catch (Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Init.Start");
				TraceHandling.ProcessException(e);
			}
		}

		/// <summary>
		/// Joins a button's Click once: compose windows share their command bar, so a later window
		/// finds the buttons already joined.
		/// </summary>
		private static void Join(CommandBarButton button, _CommandBarButtonEvents_ClickEventHandler handler)
		{
			// The check keeps the handler from being added a second time for a button already in
			// the list.
			if (buttons.Contains(button))
				return;
			button.Click += handler;
			buttons.Add(button);
		}

		/// <summary>
		/// Opens the window of the menu item clicked, as osmso opens it.
		/// </summary>
		private static void MenuButton_Clicked(CommandBarButton Ctrl, ref bool CancelDefault)
		{
			try
			{
				// A tag with no case does nothing; each form is shown modally, so the click
				// returns only after it closes.
				switch (Ctrl.Tag)
				{
					case "Send SMS...":
						new MessageForm().ShowDialog();
						break;
					case "Options...":
						new optionsForm().ShowDialog();
						break;
					case "EmailSMS Accounts...":
						new AccManForm().ShowDialog();
						break;
					case "Sent Items...":
						new SentItemsForm().ShowDialog();
						break;
					case "Help":
						DisplayHelp.ShowHelp();
						break;
				}
			}
			catch (Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Init.MenuButton_Clicked");
				TraceHandling.ProcessException(e);
			}
		}

		/// <summary>
		/// Gives each mail compose window the EmailSMS command bar.
		/// </summary>
		private static void NewInspector(Inspector Inspector)
		{
			try
			{
				// Compose windows of other items, such as appointments, get no bar.
				if (!(Inspector.CurrentItem is MailItem))
					return;
				OtlInspector = Inspector;
				OutlookUI.CreateTaskBar_Inspector(Inspector, CommandBarName);
				NewMail_SMSBtn = OutlookUI.CreateButton(Inspector, CommandBarName, "Send As SMS");
				Join(NewMail_SMSBtn, new _CommandBarButtonEvents_ClickEventHandler(InspectorFunctions.SendSMS_Clicked));
				Join(OutlookUI.CreateButton(Inspector, CommandBarName, "Check Names"), new _CommandBarButtonEvents_ClickEventHandler(InspectorFunctions.CheckNames_Clicked));
				Join(OutlookUI.CreateButton(Inspector, CommandBarName, "Schedule Message"), new _CommandBarButtonEvents_ClickEventHandler(InspectorFunctions.scheduleButton_Clicked));
			}
			catch (Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Init.NewInspector");
				TraceHandling.ProcessException(e);
			}
		}

		/// <summary>
		/// Schedules the reminder SMS of an appointment or task that is added or changed; a changed
		/// one is first unscheduled.
		/// </summary>
		private static void ReminderItem(object Item)
		{
			string msgID = "";
			try
			{
				if (!RegistryFunctions.UseReminderNotification())
					return;
				if (reminderIDs.Contains(Item))
				{
					// A changed item's old reminder is cancelled before the rules run, so an edit
					// that turns the reminder off or fails a rule leaves no message scheduled.
					OutlookSMSfunctions.UnscheduleReminder((string)reminderIDs[Item]);
					reminderIDs.Remove(Item);
				}
				AppointmentItem appointment = Item as AppointmentItem;
				TaskItem task = Item as TaskItem;
				// NotificationConfirmed comes last in each condition, so the countdown dialog
				// shows only when the reminder is set and the rules pass.
				if (appointment != null && appointment.ReminderSet && ReminderRulesPass(appointment.Importance, appointment.Subject, appointment.Sensitivity) && NotificationConfirmed())
					OutlookSMSfunctions.SendReminderItem(appointment, ref msgID);
				else if (task != null && task.ReminderSet && ReminderRulesPass(task.Importance, task.Subject, task.Sensitivity) && NotificationConfirmed())
					OutlookSMSfunctions.SendReminderItem(task, ref msgID);
				// msgID stays empty when nothing was sent, and then no entry is stored, so the
				// next change has nothing to unschedule.
				if (msgID != null && msgID != "")
					reminderIDs[Item] = msgID;
			}
			catch (Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Init.ReminderItem");
				TraceHandling.ProcessException(e);
			}
		}

		/// <summary>
		/// Sends the new-mail notification of a mail that arrives in the Inbox.
		/// </summary>
		private static void NewMailItem(object Item)
		{
			try
			{
				MailItem mail = Item as MailItem;
				// Items that are not mail are ignored, and so is all mail while new-mail
				// notification is off.
				if (mail == null || !RegistryFunctions.UseNewMailNotification())
					return;
				// Each rule is skipped when its Use flag is off. For example, with only the phrase
				// rule on, a subject for which CheckNotifyPhrase returns false sends nothing,
				// whatever the importance.
				if ((!RegistryFunctions.UseNewMailImportance() || NotifyFunctions.CheckNotifyImportance(mail.Importance, RegistryFunctions.GetNewMailImportance()))
					&& (!RegistryFunctions.UseNewMailPhrase() || NotifyFunctions.CheckNotifyPhrase(mail.Subject, RegistryFunctions.GetNewMailPhrase()))
					&& (!RegistryFunctions.UseNewMailSensitivity() || NotifyFunctions.CheckNotifySensitivity(mail.Sensitivity, RegistryFunctions.GetNewMailSensitivity()))
					&& NotificationConfirmed())
					OutlookSMSfunctions.SendNewMailItem(mail);
			}
			catch (Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Init.NewMailItem");
				TraceHandling.ProcessException(e);
			}
		}

		private static bool ReminderRulesPass(OlImportance importance, string subject, OlSensitivity sensitivity)
		{
			// Same shape as the new-mail rules but read from the reminder settings; with all three
			// flags off it returns true.
			return (!RegistryFunctions.UseReminderImportance() || NotifyFunctions.CheckNotifyImportance(importance, RegistryFunctions.GetReminderImportance()))
				&& (!RegistryFunctions.UseReminderPhrase() || NotifyFunctions.CheckNotifyPhrase(subject, RegistryFunctions.GetReminderPhrase()))
				&& (!RegistryFunctions.UseReminderSensitivity() || NotifyFunctions.CheckNotifySensitivity(sensitivity, RegistryFunctions.GetReminderSensitivity()));
		}

		/// <summary>
		/// Counts down before a notification goes out; Cancel stops it.
		/// </summary>
		private static bool NotificationConfirmed()
		{
			// The form is disposed after each countdown; only DialogResult.OK counts as confirmed,
			// so closing it any other way cancels the notice.
			using (NotificationSendForm countDown = new NotificationSendForm())
				return countDown.ShowDialog() == DialogResult.OK;
		}
	}
}
