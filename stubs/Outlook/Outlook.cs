// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), not the real interop:
// the members the project calls, with Outlook's own enum values, and what the host program
// (stubs/Outlook/Host) needs to drive it. Items live in folders in memory; Items raise ItemAdd
// and ItemChange when an item is saved, Inspectors raise NewInspector when an item is shown, and
// all inspectors share one set of command bars.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlImportance
	{
		olImportanceLow = 0,
		olImportanceNormal = 1,
		olImportanceHigh = 2
	}

	public enum OlSensitivity
	{
		olNormal = 0,
		olPersonal = 1,
		olPrivate = 2,
		olConfidential = 3
	}

	public enum OlItemType
	{
		olMailItem = 0,
		olAppointmentItem = 1,
		olContactItem = 2,
		olTaskItem = 3,
		olDistributionListItem = 7
	}

	public enum OlDefaultFolders
	{
		olFolderDeletedItems = 3,
		olFolderSentMail = 5,
		olFolderInbox = 6,
		olFolderCalendar = 9,
		olFolderContacts = 10,
		olFolderTasks = 13,
		olFolderDrafts = 16
	}

	public enum OlInspectorClose
	{
		olSave = 0,
		olDiscard = 1,
		olPromptForSave = 2
	}

	public enum OlTaskStatus
	{
		olTaskNotStarted = 0,
		olTaskInProgress = 1,
		olTaskComplete = 2,
		olTaskWaiting = 3,
		olTaskDeferred = 4
	}

	public delegate void ItemsEvents_ItemAddEventHandler(object Item);
	public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

	public class Application
	{
		/// <summary>The running host's application, which the Redemption stand-in reads.</summary>
		internal static Application Current;
		private readonly Explorer explorer = new Explorer();

		/// <summary>Mail inspectors share their command bars, as Outlook's do.</summary>
		internal readonly CommandBars InspectorBars = new CommandBars("Standard");

		public Application()
		{
			Current = this;
			Session = new NameSpace(this);
			Inspectors = new Inspectors();
		}

		public NameSpace Session { get; private set; }

		public Inspectors Inspectors { get; private set; }

		public Explorer ActiveExplorer()
		{
			return explorer;
		}

		/// <summary>The compose window opened last and not yet closed; null when none is open.</summary>
		public Inspector ActiveInspector()
		{
			return Inspectors.Count > 0 ? Inspectors[Inspectors.Count] : null;
		}

		/// <summary>A new unsaved item; mail goes to Drafts when saved.</summary>
		public object CreateItem(OlItemType ItemType)
		{
			return Session.GetDefaultFolder(ItemType == OlItemType.olMailItem ? OlDefaultFolders.olFolderDrafts
				: ItemType == OlItemType.olAppointmentItem ? OlDefaultFolders.olFolderCalendar
				: ItemType == OlItemType.olTaskItem ? OlDefaultFolders.olFolderTasks : OlDefaultFolders.olFolderContacts).Items.Add(ItemType);
		}
	}

	public class NameSpace
	{
		private readonly Dictionary<OlDefaultFolders, MAPIFolder> folders = new Dictionary<OlDefaultFolders, MAPIFolder>();

		internal NameSpace(Application application)
		{
			Application = application;
		}

		internal Application Application { get; private set; }

		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			MAPIFolder folder;
			if (!folders.TryGetValue(FolderType, out folder))
				folders[FolderType] = folder = new MAPIFolder(Application, FolderType.ToString().Substring("olFolder".Length).Replace("SentMail", "Sent Items").Replace("DeletedItems", "Deleted Items"));
			return folder;
		}
	}

	public class MAPIFolder
	{
		internal MAPIFolder(Application application, string name)
		{
			Name = name;
			Folders = new Folders(application);
			Items = new Items(application, this);
		}

		public string Name { get; private set; }

		public Folders Folders { get; private set; }

		public Items Items { get; private set; }
	}

	public class Folders : IEnumerable
	{
		private readonly Application application;
		private readonly List<MAPIFolder> folders = new List<MAPIFolder>();

		internal Folders(Application application)
		{
			this.application = application;
		}

		/// <summary>The folder of that name; a missing one throws, as Outlook's does.</summary>
		public MAPIFolder this[object Index]
		{
			get
			{
				MAPIFolder folder = folders.Find(f => f.Name == (string)Index);
				if (folder == null)
					throw new ArgumentException("The folder " + Index + " does not exist.");
				return folder;
			}
		}

		public MAPIFolder Add(string Name, object Type)
		{
			MAPIFolder folder = new MAPIFolder(application, Name);
			folders.Add(folder);
			return folder;
		}

		public IEnumerator GetEnumerator()
		{
			return folders.GetEnumerator();
		}
	}

	public class Items : IEnumerable
	{
		private readonly Application application;
		private readonly MAPIFolder folder;
		private readonly List<OutlookItem> items = new List<OutlookItem>();

		internal Items(Application application, MAPIFolder folder)
		{
			this.application = application;
			this.folder = folder;
		}

		public event ItemsEvents_ItemAddEventHandler ItemAdd;

		public event ItemsEvents_ItemChangeEventHandler ItemChange;

		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>A new item of this folder, stored when it is saved.</summary>
		public object Add(object Type)
		{
			switch ((OlItemType)Type)
			{
				case OlItemType.olAppointmentItem: return new AppointmentItem(application, folder);
				case OlItemType.olTaskItem: return new TaskItem(application, folder);
				case OlItemType.olContactItem: return new ContactItem(application, folder);
				case OlItemType.olDistributionListItem: return new DistListItem(application, folder);
				default: return new MailItem(application, folder);
			}
		}

		internal void Store(OutlookItem item)
		{
			if (items.Contains(item))
			{
				if (ItemChange != null)
					ItemChange(item);
				return;
			}
			items.Add(item);
			if (ItemAdd != null)
				ItemAdd(item);
		}

		internal void Remove(OutlookItem item)
		{
			items.Remove(item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.ToArray().GetEnumerator();
		}
	}

	/// <summary>What the stand-in's items share (not a type of Outlook's own).</summary>
	public abstract class OutlookItem
	{
		internal readonly Application application;
		internal MAPIFolder folder;

		internal OutlookItem(Application application, MAPIFolder folder)
		{
			this.application = application;
			this.folder = folder;
			Importance = OlImportance.olImportanceNormal;
		}

		public string Subject { get; set; }

		public string Body { get; set; }

		public OlImportance Importance { get; set; }

		public OlSensitivity Sensitivity { get; set; }

		/// <summary>The folder that holds the item once saved.</summary>
		public MAPIFolder Parent
		{
			get { return folder; }
		}

		/// <summary>Stores a new item in its folder (ItemAdd) or reports a change (ItemChange).</summary>
		public void Save()
		{
			folder.Items.Store(this);
		}

		public object Move(MAPIFolder DestFldr)
		{
			folder.Items.Remove(this);
			folder = DestFldr;
			folder.Items.Store(this);
			return this;
		}

		public void Delete()
		{
			folder.Items.Remove(this);
		}

		/// <summary>The item's inspector, made (not shown) when it has none.</summary>
		public Inspector GetInspector
		{
			get { return application.Inspectors.Of(this) ?? new Inspector(application, this); }
		}

		/// <summary>Opens the item in an inspector, as the user does.</summary>
		public void Display()
		{
			application.Inspectors.Open(GetInspector);
		}

		public void Close(OlInspectorClose SaveMode)
		{
			Inspector inspector = application.Inspectors.Of(this);
			if (inspector != null)
				inspector.Close(SaveMode);
		}
	}

	public class MailItem : OutlookItem
	{
		internal MailItem(Application application, MAPIFolder folder) : base(application, folder)
		{
		}

		public string To { get; set; }

		/// <summary>The sender's display name (read through the Redemption stand-in).</summary>
		public string SenderName { get; set; }
	}

	public class AppointmentItem : OutlookItem
	{
		internal AppointmentItem(Application application, MAPIFolder folder) : base(application, folder)
		{
		}

		public DateTime Start { get; set; }

		public string Location { get; set; }

		public bool ReminderSet { get; set; }

		public int ReminderMinutesBeforeStart { get; set; }
	}

	public class TaskItem : OutlookItem
	{
		internal TaskItem(Application application, MAPIFolder folder) : base(application, folder)
		{
		}

		public OlTaskStatus Status { get; set; }

		public bool ReminderSet { get; set; }

		public DateTime ReminderTime { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime DueDate { get; set; }
	}

	public class ContactItem : OutlookItem
	{
		internal ContactItem(Application application, MAPIFolder folder) : base(application, folder)
		{
		}

		public string FullName { get; set; }

		public string Email1Address { get; set; }

		public string MobileTelephoneNumber { get; set; }
	}

	/// <summary>A distribution list of contacts (members named by their full names).</summary>
	public class DistListItem : OutlookItem
	{
		internal DistListItem(Application application, MAPIFolder folder) : base(application, folder)
		{
			MemberNames = new List<string>();
		}

		public string DLName { get; set; }

		public List<string> MemberNames { get; private set; }
	}

	public interface _Inspector
	{
		object CurrentItem { get; }
	}

	public class Inspector : _Inspector
	{
		private readonly Application application;

		internal Inspector(Application application, object item)
		{
			this.application = application;
			CurrentItem = item;
			CommandBars = application.InspectorBars;
		}

		public object CurrentItem { get; private set; }

		public CommandBars CommandBars { get; private set; }

		public void Close(OlInspectorClose SaveMode)
		{
			if (SaveMode == OlInspectorClose.olSave)
				((OutlookItem)CurrentItem).Save();
			application.Inspectors.Remove(this);
		}
	}

	public class Inspectors : IEnumerable
	{
		private readonly List<Inspector> open = new List<Inspector>();

		public event InspectorsEvents_NewInspectorEventHandler NewInspector;

		public int Count
		{
			get { return open.Count; }
		}

		/// <summary>1-based, as Outlook's collections are.</summary>
		public Inspector this[object Index]
		{
			get { return open[(int)Index - 1]; }
		}

		internal Inspector Of(object item)
		{
			return open.Find(i => i.CurrentItem == item);
		}

		internal void Open(Inspector inspector)
		{
			if (open.Contains(inspector))
				return;
			open.Add(inspector);
			if (NewInspector != null)
				NewInspector(inspector);
		}

		internal void Remove(Inspector inspector)
		{
			open.Remove(inspector);
		}

		public IEnumerator GetEnumerator()
		{
			return open.ToArray().GetEnumerator();
		}
	}

	public class Explorer
	{
		internal Explorer()
		{
			CommandBars = new CommandBars("Menu Bar", "Standard");
		}

		public CommandBars CommandBars { get; private set; }
	}
}
