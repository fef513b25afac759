// Stand-in for Outlook as the host of the add-in (not Outlook): it loads the class registered as
// "TestAddin.Connect" from the built library, connects it as Outlook does after start-up
// (OnConnection, which runs OnStartupComplete), and lets a user drive Outlook from the console,
// one command a line (fields separated by ';'):
//   contact NAME;EMAIL;MOBILE         add a contact (MOBILE may be empty)
//   list NAME;MEMBER,MEMBER           add a distribution list of contacts
//   compose TO;SUBJECT;BODY           open a compose window (recipients in TO separated by ',')
//   click CAPTION                     click a button of the compose window or the EmailSMS menu
//   appointment SUBJECT;yyyy-MM-dd HH:mm;MINUTES   add an appointment with a reminder
//   task SUBJECT;yyyy-MM-dd HH:mm                  add a task with a reminder at that time
//   change SUBJECT;yyyy-MM-dd HH:mm   move an appointment (or a task's reminder) and save it
//   mail FROM;SUBJECT;BODY            receive a mail in the Inbox
//   menus | folders | quit
// After each command it prints the menus and what the add-in left in the folders.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Application = Microsoft.Office.Interop.Outlook.Application;

class Host
{
	static Application outlook = new Application();
	static IDTExtensibility2 addIn;

	[STAThread]
	static void Main()
	{
		System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		Assembly library = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zentetro.dll"));
		Type connect = library.GetTypes().First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == "TestAddin.Connect"));
		addIn = (IDTExtensibility2)Activator.CreateInstance(connect);
		Array custom = new object[0];
		addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
		Show("menus");
		Console.Write("> ");
		for (string line; (line = Console.ReadLine()) != null; Console.Write("> "))
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string[] f = (words.Length > 1 ? words[1] : "").Split(';');
			try
			{
				if (!Run(words[0], f))
					break;
			}
			catch (System.Exception ex)
			{
				Console.WriteLine("error: " + ex.Message);
			}
			// Lets what the add-in posted (such as a login's result) run.
			for (int i = 0; i < 20; i++, System.Threading.Thread.Sleep(50))
				System.Windows.Forms.Application.DoEvents();
			Show(words[0]);
		}
		Quit();
	}

	static bool Run(string command, string[] f)
	{
		NameSpace session = outlook.Session;
		switch (command)
		{
			case "contact":
				ContactItem contact = (ContactItem)session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Add(OlItemType.olContactItem);
				contact.FullName = f[0];
				contact.Email1Address = f.ElementAtOrDefault(1);
				contact.MobileTelephoneNumber = f.ElementAtOrDefault(2);
				contact.Save();
				break;
			case "list":
				DistListItem list = (DistListItem)session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Add(OlItemType.olDistributionListItem);
				list.DLName = f[0];
				list.MemberNames.AddRange(f[1].Split(',').Select(m => m.Trim()));
				list.Save();
				break;
			case "compose":
				MailItem mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
				mail.To = f[0];
				mail.Subject = f.ElementAtOrDefault(1);
				mail.Body = f.ElementAtOrDefault(2);
				mail.Display();
				break;
			case "click":
				Button(f[0]).Execute();
				break;
			case "appointment":
				AppointmentItem appointment = (AppointmentItem)outlook.CreateItem(OlItemType.olAppointmentItem);
				appointment.Subject = f[0];
				appointment.Start = When(f[1]);
				appointment.Location = "Office";
				appointment.ReminderSet = true;
				appointment.ReminderMinutesBeforeStart = int.Parse(f[2]);
				appointment.Save();
				break;
			case "task":
				TaskItem task = (TaskItem)outlook.CreateItem(OlItemType.olTaskItem);
				task.Subject = f[0];
				task.ReminderSet = true;
				task.ReminderTime = task.StartDate = task.DueDate = When(f[1]);
				task.Save();
				break;
			case "change":
				foreach (object item in session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items.Cast<object>().Concat(session.GetDefaultFolder(OlDefaultFolders.olFolderTasks).Items.Cast<object>()))
				{
					AppointmentItem a = item as AppointmentItem;
					TaskItem t = item as TaskItem;
					if (a != null && a.Subject == f[0])
					{
						a.Start = When(f[1]);
						a.Save();
					}
					else if (t != null && t.Subject == f[0])
					{
						t.ReminderTime = When(f[1]);
						t.Save();
					}
				}
				break;
			case "mail":
				MailItem received = (MailItem)session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items.Add(OlItemType.olMailItem);
				received.SenderName = f[0];
				received.Subject = f.ElementAtOrDefault(1);
				received.Body = f.ElementAtOrDefault(2);
				received.Save();
				break;
			case "quit":
				return false;
		}
		return true;
	}

	static DateTime When(string text)
	{
		return DateTime.ParseExact(text.Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
	}

	/// <summary>A button of the open compose window's bars, or of a menu on the menu bar.</summary>
	static CommandBarButton Button(string caption)
	{
		Inspector inspector = outlook.ActiveInspector();
		foreach (CommandBar bar in (inspector != null ? inspector.CommandBars.Cast<CommandBar>() : Enumerable.Empty<CommandBar>()).Concat(outlook.ActiveExplorer().CommandBars.Cast<CommandBar>()))
			foreach (CommandBarControl control in bar.Controls)
			{
				if (control is CommandBarButton && control.Caption == caption)
					return (CommandBarButton)control;
				CommandBarPopup popup = control as CommandBarPopup;
				if (popup != null)
					foreach (CommandBarControl item in popup.Controls)
						if (item is CommandBarButton && item.Caption == caption)
							return (CommandBarButton)item;
			}
		throw new ArgumentException("No button " + caption);
	}

	static void Show(string command)
	{
		if (command == "menus" || command == "quit" || command == "compose" || command == "click")
		{
			Console.WriteLine("Menu Bar: " + string.Join(", ", outlook.ActiveExplorer().CommandBars["Menu Bar"].Controls.Cast<CommandBarControl>()
				.Select(c => c.Caption + (c is CommandBarPopup ? " [" + string.Join(", ", ((CommandBarPopup)c).Controls.Cast<CommandBarControl>().Select(b => b.Caption)) + "]" : ""))));
			Inspector inspector = outlook.ActiveInspector();
			Console.WriteLine("Compose window: " + (inspector == null ? "none" : string.Join("; ", inspector.CommandBars.Cast<CommandBar>()
				.Select(b => b.Name + " [" + string.Join(", ", b.Controls.Cast<CommandBarControl>().Select(c => c.Caption + (c.Parameter != "" ? " (" + c.Parameter + ")" : ""))) + "]"))));
		}
		MAPIFolder sent = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail);
		foreach (MAPIFolder folder in new[] { outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts), sent }.Concat(sent.Folders.Cast<MAPIFolder>()))
			foreach (OutlookItem item in folder.Items)
				Console.WriteLine(folder.Name + ": " + item.Subject + " | " + (item is MailItem ? "To " + ((MailItem)item).To + " | " : "") + (item.Body ?? "").Replace(Environment.NewLine, " / ").Replace("\n", " / "));
	}

	static void Quit()
	{
		Array custom = new object[0];
		try
		{
			addIn.OnBeginShutdown(ref custom);
			addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
		}
		catch (System.Exception ex)
		{
			// Outlook goes on closing whatever an add-in throws at shutdown.
			Console.Error.WriteLine("add-in at shutdown: " + ex.Message);
		}
		Show("quit");
	}
}
