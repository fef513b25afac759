/*
 * Loads the address book into a checklist when the form opens and, on OK, copies the ticked
 * entries into ContactsList. _addressBook is both the source of the list items and the lookup for
 * them. Items are added in its sorted order, so a checked index in the list box is also an index
 * into _addressBook.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Zentetro.WabReader;

namespace Zentetro.ContactsForm
{
	/// <summary>
	/// Lets the user pick recipients among the Windows Address Book contacts that have a mobile
	/// number. After OK, ContactsList maps each picked display name to its mobile number.
	/// </summary>
	public class ContactForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.CheckedListBox contactsListBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _version = "";
		/// <summary>
		/// Display name to mobile number of every contact shown, in list order.
		/// </summary>
		private SortedList _addressBook = new SortedList();
		private SortedList _contactsList = new SortedList();

		public ContactForm()
		{
			InitializeComponent();
		}

		public ContactForm(string version)
		{
			InitializeComponent();
			_version = version;
		}

		public SortedList ContactsList
		{
			get { return _contactsList; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.contactsListBox = new System.Windows.Forms.CheckedListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// titleLabel
			//
			this.titleLabel.Location = new System.Drawing.Point(12, 12);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(300, 20);
			this.titleLabel.Text = "Tick the contacts to send the message to:";
			//
			// contactsListBox
			//
			this.contactsListBox.CheckOnClick = true;
			this.contactsListBox.Location = new System.Drawing.Point(12, 36);
			this.contactsListBox.Name = "contactsListBox";
			this.contactsListBox.Size = new System.Drawing.Size(300, 199);
			this.contactsListBox.TabIndex = 0;
			//
			// okButton
			//
			this.okButton.Location = new System.Drawing.Point(156, 244);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(237, 244);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			//
			// ContactForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(324, 278);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.contactsListBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContactForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EmailSMS Contacts";
			this.Load += new System.EventHandler(this.ContactForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the address book; contacts without a mobile number are left out.
		/// </summary>
		private void ContactForm_Load(object sender, System.EventArgs e)
		{
			Zentetro.WabReader.WabReader wab = new Zentetro.WabReader.WabReader();
			try
			{
				if (!wab.openWab())
				{
					MessageBox.Show("Unable to open the address book.", "EmailSMS Contacts", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				try
				{
					foreach (DictionaryEntry entry in wab.getWabMobileEntries(wab.wabGetNumEntries()))
					{
						string mobile = wab.getWabContactsMobile(entry.Value);
						string name = wab.getWabContactsName(entry.Value);
						// SortedList.Add throws on a duplicate key, so a later contact with a name
						// already listed is dropped and the first number is kept.
						if (mobile != "No Mobile" && !_addressBook.ContainsKey(name))
							_addressBook.Add(name, mobile);
					}
				}
				finally
				{
					// The address book is closed even if reading an entry throws.
					wab.closeWab();
				}
				// Items follow _addressBook's sorted name order, which okButton_Click relies on.
				foreach (DictionaryEntry contact in _addressBook)
					contactsListBox.Items.Add(contact.Key + "  (" + contact.Value + ")");
			}
			catch (Exception ex)
			{
				throw new Exception("ContactForm.ContactForm_Load", ex);
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Cleared first so that a repeated OK does not hit SortedList's duplicate-key
			// exception.
			_contactsList.Clear();
			// Example: with Ann, Bob and Cy listed and the first and third ticked, indices 0 and 2
			// give Ann and Cy with their numbers.
			foreach (int index in contactsListBox.CheckedIndices)
				_contactsList.Add(_addressBook.GetKey(index), _addressBook.GetByIndex(index));
			this.DialogResult = DialogResult.OK;
		}
	}
}
