// Stand-in for Redemption, the safe wrappers of Outlook items and the address book (not the real
// library): the members the add-in calls, reading the Outlook stand-in's items and its Contacts
// folder. A recipient resolves by a contact's full name or e-mail address, or a distribution
// list's name; an address entry's field 0x3A1C001E is the contact's mobile number.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace Redemption
{
	public enum RestrictionKind
	{
		RES_PROPERTY = 4
	}

	public enum PropsRelop
	{
		RELOP_EQ = 4
	}

	public class SafeMailItem
	{
		private MailItem mail;

		public object Item
		{
			get { return mail; }
			set { mail = (MailItem)value; }
		}

		public string To
		{
			get { return mail.To; }
		}

		public string Body
		{
			get { return mail.Body ?? ""; }
		}

		public string SenderName
		{
			get { return mail.SenderName; }
		}

		/// <summary>One recipient for each name in To (separated by ';' or ',').</summary>
		public SafeRecipients Recipients
		{
			get { return new SafeRecipients(mail.To); }
		}
	}

	public class SafeMailItemClass : SafeMailItem
	{
	}

	public class SafeAppointmentItem
	{
		private AppointmentItem appointment;

		public object Item
		{
			get { return appointment; }
			set { appointment = (AppointmentItem)value; }
		}

		public string Body
		{
			get { return appointment.Body ?? ""; }
		}
	}

	public class SafeAppointmentItemClass : SafeAppointmentItem
	{
	}

	public class SafeTaskItem
	{
		private TaskItem task;

		public object Item
		{
			get { return task; }
			set { task = (TaskItem)value; }
		}

		public string Body
		{
			get { return task.Body ?? ""; }
		}
	}

	public class SafeTaskItemClass : SafeTaskItem
	{
	}

	public class SafeRecipients : IEnumerable
	{
		private readonly List<SafeRecipient> recipients = new List<SafeRecipient>();

		internal SafeRecipients(string to)
		{
			foreach (string name in (to ?? "").Split(';', ','))
				if (name.Trim() != "")
					recipients.Add(new SafeRecipient(name.Trim()));
		}

		public int Count
		{
			get { return recipients.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return recipients.GetEnumerator();
		}
	}

	public class SafeRecipient
	{
		internal SafeRecipient(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public bool Resolved { get; private set; }

		/// <summary>0 for a contact, 5 for a (private) distribution list.</summary>
		public int DisplayType { get; private set; }

		public AddressEntry AddressEntry { get; private set; }

		public void Resolve(bool ShowDialog)
		{
			foreach (object item in AddressLists.Contacts().Items)
			{
				ContactItem contact = item as ContactItem;
				DistListItem list = item as DistListItem;
				if (contact != null && (Same(contact.FullName) || Same(contact.Email1Address)))
					AddressEntry = new AddressEntry(contact);
				else if (list != null && Same(list.DLName))
				{
					AddressEntry = new AddressEntry(list);
					DisplayType = 5;
				}
				else
					continue;
				Resolved = true;
				return;
			}
		}

		private bool Same(string name)
		{
			return string.Equals(name, Name, StringComparison.OrdinalIgnoreCase);
		}
	}

	public class AddressEntry
	{
		private readonly ContactItem contact;
		private readonly DistListItem list;

		internal AddressEntry(ContactItem contact)
		{
			this.contact = contact;
			Name = contact.FullName;
			Address = contact.Email1Address;
		}

		internal AddressEntry(DistListItem list)
		{
			this.list = list;
			Name = list.DLName;
		}

		public string Name { get; set; }

		public string Address { get; private set; }

		/// <summary>A distribution list's members; null for a contact.</summary>
		public object Members
		{
			get
			{
				if (list == null)
					return null;
				AddressEntries members = new AddressEntries();
				foreach (object item in AddressLists.Contacts().Items)
				{
					ContactItem contact = item as ContactItem;
					if (contact != null && list.MemberNames.Contains(contact.FullName))
						members.entries.Add(new AddressEntry(contact));
				}
				return members;
			}
		}

		/// <summary>The mobile number for 0x3A1C001E; null for other fields or when empty.</summary>
		public object get_Fields(int PropTag)
		{
			string value = (contact != null && PropTag == 0x3A1C001E) ? contact.MobileTelephoneNumber : null;
			return string.IsNullOrEmpty(value) ? null : value;
		}
	}

	public class AddressEntries : IEnumerable
	{
		internal readonly List<AddressEntry> entries = new List<AddressEntry>();

		public int Count
		{
			get { return entries.Count; }
		}

		/// <summary>1-based.</summary>
		public AddressEntry Item(int Index)
		{
			return entries[Index - 1];
		}

		public IEnumerator GetEnumerator()
		{
			return entries.GetEnumerator();
		}
	}

	public class AddressList
	{
		internal AddressList(AddressEntries entries)
		{
			AddressEntries = entries;
		}

		public AddressEntries AddressEntries { get; private set; }
	}

	/// <summary>One address list: the contacts of Outlook's Contacts folder.</summary>
	public class AddressLists
	{
		internal static MAPIFolder Contacts()
		{
			return Microsoft.Office.Interop.Outlook.Application.Current.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
		}

		public int Count
		{
			get { return 1; }
		}

		/// <summary>1-based.</summary>
		public AddressList Item(int Index)
		{
			AddressEntries entries = new AddressEntries();
			foreach (object item in Contacts().Items)
				if (item is ContactItem)
					entries.entries.Add(new AddressEntry((ContactItem)item));
			return new AddressList(entries);
		}
	}

	/// <summary>A table over an address list; the add-in reads the list itself, so the filter only holds its restriction.</summary>
	public class MAPITable
	{
		public MAPITable()
		{
			Filter = new TableFilter();
		}

		public object Item { get; set; }

		public TableFilter Filter { get; private set; }

		public void GoToFirst()
		{
		}
	}

	public class TableFilter
	{
		public void Clear()
		{
		}

		public object SetKind(RestrictionKind Kind)
		{
			return new RestrictionProperty();
		}

		public void Restrict()
		{
		}
	}

	public class RestrictionProperty
	{
		public int ulPropTag { get; set; }

		public PropsRelop relop { get; set; }

		public object lpProp { get; set; }
	}
}
