/*
 * Shows contacts whose mobile number failed a check, as a name and message grid. The caller passes
 * a SortedList whose keys are recipient names and whose values are messages. On Load a two-column
 * table named "FailedContacts" is built and bound to the grid, then filled with one row per list
 * entry in key order. OK sets DialogResult to close the dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Zentetro.ErrorHandling;

namespace Zentetro.ContactsForm
{
	/// <summary>
	/// Summary description for CheckRecipientsForm.
	/// </summary>
	public class CheckRecipientsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid ContactsGrid;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Label TitleLabel;
		private System.Data.DataTable _contactTable;
		private System.Windows.Forms.DataGridTableStyle CheckNameTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn RecipientName;
		private System.Windows.Forms.DataGridTextBoxColumn Message;
		/// <summary>
		/// Set only by the second constructor, so the parameterless one leaves it null.
		/// </summary>
		private System.Collections.SortedList _numberList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CheckRecipientsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public CheckRecipientsForm(SortedList NumberList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Kept by reference and read only at Load, so entries added before the form loads
			// still appear.
			_numberList = NumberList;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ContactsGrid = new System.Windows.Forms.DataGrid();
			this.CheckNameTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.RecipientName = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Message = new System.Windows.Forms.DataGridTextBoxColumn();
			this.OkButton = new System.Windows.Forms.Button();
			this.TitleLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.ContactsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ContactsGrid
			// 
			this.ContactsGrid.BackgroundColor = System.Drawing.Color.White;
			this.ContactsGrid.CaptionVisible = false;
			this.ContactsGrid.DataMember = "";
			this.ContactsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.ContactsGrid.Location = new System.Drawing.Point(16, 64);
			this.ContactsGrid.Name = "ContactsGrid";
			this.ContactsGrid.ParentRowsVisible = false;
			this.ContactsGrid.RowHeadersVisible = false;
			this.ContactsGrid.Size = new System.Drawing.Size(440, 184);
			this.ContactsGrid.TabIndex = 0;
			this.ContactsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									 this.CheckNameTableStyle});
			// 
			// CheckNameTableStyle
			// 
			this.CheckNameTableStyle.DataGrid = this.ContactsGrid;
			this.CheckNameTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												   this.RecipientName,
																												   this.Message});
			this.CheckNameTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.CheckNameTableStyle.MappingName = "FailedContacts";
			// 
			// RecipientName
			// 
			this.RecipientName.Format = "";
			this.RecipientName.FormatInfo = null;
			this.RecipientName.HeaderText = "Recipient Name";
			this.RecipientName.MappingName = "Recipient Name";
			this.RecipientName.Width = 150;
			// 
			// Message
			// 
			this.Message.Format = "";
			this.Message.FormatInfo = null;
			this.Message.HeaderText = "Message";
			this.Message.MappingName = "Message";
			this.Message.Width = 290;
			// 
			// OkButton
			// 
			this.OkButton.Location = new System.Drawing.Point(384, 256);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 1;
			this.OkButton.Text = "OK";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// TitleLabel
			// 
			this.TitleLabel.Location = new System.Drawing.Point(16, 24);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(320, 40);
			this.TitleLabel.TabIndex = 2;
			this.TitleLabel.Text = "The following contacts do not have a valid mobile number.";
			// 
			// CheckRecipientsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(470, 284);
			this.Controls.Add(this.TitleLabel);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.ContactsGrid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "CheckRecipientsForm";
			this.Text = "Check Recipients Results";
			this.Load += new System.EventHandler(this.CheckRecipients_Load);
			((System.ComponentModel.ISupportInitialize)(this.ContactsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void CheckRecipients_Load(object sender, System.EventArgs e)
		{
			// The table must exist and be bound before rows are added.
			_contactTable = CreateTable();
			ContactsGrid.SetDataBinding(_contactTable, "");
			LoadFailedAccounts();
		}
		private System.Data.DataTable CreateTable()
		{
			try
			{
				// This name and the column names must match the table and column style
				// MappingNames, or the grid falls back to default columns.
				System.Data.DataTable Table = new System.Data.DataTable ("FailedContacts");

				Table.Columns.Add ("Recipient Name", typeof(System.String));
				Table.Columns.Add ("Message", typeof(System.String));

				Table.AcceptChanges();

				return Table;
			}
			catch (System.Exception ex)
			{	
				throw new System.Exception("Zentetro.ContactForms.CheckRecipientForm.CreateTable()",ex);
			}
		}
		private void LoadFailedAccounts()
		{
			try
			{
				// Clearing first stops a second load from duplicating rows.
				_contactTable.Clear();

				// SortedList indexes follow key order, so keys "Bob" and "Ann" give rows Ann then
				// Bob.
				for (int x = 0; x < _numberList.Count; x ++)
				{
					System.Data.DataRow row = _contactTable.NewRow();
					row["Recipient Name"] = _numberList.GetKey(x).ToString();
					row["Message"] = _numberList.GetByIndex(x).ToString();
					_contactTable.Rows.Add (row);
				}
			}
			catch (Exception exc)
			{
				// A null list or value throws here and is traced instead of propagating; rows
				// added before the failure stay shown.
				TraceHandling.AppendText("Zentetro.ContactForms.CheckRecipientForm.LoadFailedAccounts()");
				TraceHandling.ProcessException (exc);
			}
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult = DialogResult.OK;
		}

	}
}
