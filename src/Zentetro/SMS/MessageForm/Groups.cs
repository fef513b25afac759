/*
 * Keeps groupsListBox and _groupIDs in step with the gateway. LoadGroups fetches the groups on
 * load and again after each successful add or remove, rebuilding both lists. Removal looks up the
 * selected row's id in _groupIDs by the same index. Each call opens and disposes its own SOAP
 * proxy and passes the serial number and the SMS key from the registry. Input problems and gateway
 * error codes show as warnings, other failures as errors.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Zentetro.SMS.MessageForm
{
	using RegistryFunctions = Zentetro.RegistryFunctions.RegistryFunctions;

	/// <summary>
	/// Edits the account's broadcast groups on the gateway: lists them, adds a group with its
	/// members' numbers and removes one.
	/// </summary>
	public class Groups : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox groupsListBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label membersLabel;
		private System.Windows.Forms.TextBox membersTextBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button closeButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _serialNumber;
		/// <summary>
		/// The gateway's id of each group, in the order of groupsListBox.
		/// </summary>
		private ArrayList _groupIDs = new ArrayList();

		public Groups(string serialNumber)
		{
			InitializeComponent();
			_serialNumber = serialNumber;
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
			this.groupsListBox = new System.Windows.Forms.ListBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.membersLabel = new System.Windows.Forms.Label();
			this.membersTextBox = new System.Windows.Forms.TextBox();
			this.addButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// groupsListBox
			//
			this.groupsListBox.Location = new System.Drawing.Point(12, 12);
			this.groupsListBox.Name = "groupsListBox";
			this.groupsListBox.Size = new System.Drawing.Size(260, 108);
			this.groupsListBox.TabIndex = 0;
			//
			// removeButton
			//
			this.removeButton.Location = new System.Drawing.Point(280, 12);
			this.removeButton.Name = "removeButton";
			this.removeButton.TabIndex = 1;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			//
			// nameLabel
			//
			this.nameLabel.Location = new System.Drawing.Point(12, 132);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(260, 16);
			this.nameLabel.Text = "New group name:";
			//
			// nameTextBox
			//
			this.nameTextBox.Location = new System.Drawing.Point(12, 150);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(260, 20);
			this.nameTextBox.TabIndex = 2;
			//
			// membersLabel
			//
			this.membersLabel.Location = new System.Drawing.Point(12, 176);
			this.membersLabel.Name = "membersLabel";
			this.membersLabel.Size = new System.Drawing.Size(260, 16);
			this.membersLabel.Text = "Members' mobile numbers, separated by commas:";
			//
			// membersTextBox
			//
			this.membersTextBox.Location = new System.Drawing.Point(12, 194);
			this.membersTextBox.Name = "membersTextBox";
			this.membersTextBox.Size = new System.Drawing.Size(260, 20);
			this.membersTextBox.TabIndex = 3;
			//
			// addButton
			//
			this.addButton.Location = new System.Drawing.Point(280, 192);
			this.addButton.Name = "addButton";
			this.addButton.TabIndex = 4;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			//
			// closeButton
			//
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.closeButton.Location = new System.Drawing.Point(280, 226);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 5;
			this.closeButton.Text = "Close";
			//
			// Groups
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(368, 260);
			this.Controls.Add(this.groupsListBox);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.membersLabel);
			this.Controls.Add(this.membersTextBox);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Groups";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EmailSMS Broadcast Groups";
			this.Load += new System.EventHandler(this.Groups_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void Groups_Load(object sender, System.EventArgs e)
		{
			LoadGroups();
		}

		/// <summary>
		/// Fills the list from the "id;name;count" triples GetListNames answers.
		/// </summary>
		private void LoadGroups()
		{
			string composite = "";
			try
			{
				using (com.zentetro.xml.ISOAPServerservice server = new com.zentetro.xml.ISOAPServerservice())
					server.GetListNames(_serialNumber, RegistryFunctions.getSMSKey(), ref composite);
				groupsListBox.Items.Clear();
				_groupIDs.Clear();
				// Example: "7;Team;3;9;Family;2" yields ids 7 and 9 and the rows "Team    (3
				// members)" and "Family    (2 members)"; an empty reply gives one empty field and
				// no rows.
				string[] fields = composite.Split(';');
				// i + 2 < Length skips an incomplete trailing triple, such as a final empty field
				// after a closing ';'.
				for (int i = 0; i + 2 < fields.Length; i += 3)
				{
					// A non-numeric id throws here, leaving the lists filled only up to that
					// triple, and the error message is shown.
					_groupIDs.Add(Convert.ToInt32(fields[i]));
					groupsListBox.Items.Add(fields[i + 1] + "    (" + fields[i + 2] + " members)");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("EmailSMS could not read the groups.\n\n" + ex.Message, "EmailSMS Edit Groups", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void addButton_Click(object sender, System.EventArgs e)
		{
			int listID = 0;
			try
			{
				if (nameTextBox.Text.Trim() == "" || membersTextBox.Text.Trim() == "")
					throw new ArgumentException("Please enter the group's name and its members' mobile numbers.");
				// LoadGroups splits the reply on ';', so a name containing one would not read back
				// as a single field.
				if (nameTextBox.Text.IndexOf(';') >= 0)
					throw new ArgumentException("Please do not use semicolons in group names.");
				int status;
				using (com.zentetro.xml.ISOAPServerservice server = new com.zentetro.xml.ISOAPServerservice())
					status = server.AddList(_serialNumber, RegistryFunctions.getSMSKey(), nameTextBox.Text.Trim(), membersTextBox.Text.Trim(), ref listID);
				// A non-zero status is turned into an ArgumentException so it shows as a warning
				// with the gateway's error text; the boxes keep their input.
				if (status != 0)
					throw new ArgumentException("The group could not be added: " + Zentetro.SMS.Send.SendSMSFunctions.ErrorDescription(status));
				nameTextBox.Text = "";
				membersTextBox.Text = "";
				LoadGroups();
			}
			catch (ArgumentException argEx)
			{
				MessageBox.Show(argEx.Message, "EmailSMS Edit Groups", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception ex)
			{
				MessageBox.Show("EmailSMS could not add the group.\n\n" + ex.Message, "EmailSMS Edit Groups", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void removeButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no row selected the click does nothing.
				if (groupsListBox.SelectedIndex < 0)
					return;
				using (com.zentetro.xml.ISOAPServerservice server = new com.zentetro.xml.ISOAPServerservice())
					server.DeleteList(_serialNumber, RegistryFunctions.getSMSKey(), (int)_groupIDs[groupsListBox.SelectedIndex]);
				LoadGroups();
			}
			catch (Exception ex)
			{
				MessageBox.Show("EmailSMS could not remove the group.\n\n" + ex.Message, "EmailSMS Edit Groups", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
