/*
 * Windows Forms dialog that shows a log of sent SMS messages in a read-only grid. The grid's
 * columns map to columns of a DataTable named SentItems. On load, the form picks a header image
 * from a registry value. It then builds the table with SentItemFunctions, binds it to the grid,
 * and fills it from the log file. Refresh empties and refills that same table, and Clear wipes
 * both the stored log and the table after a Yes/No prompt. Every handler catches its exceptions
 * and reports them to the shared ErrorLog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Reflection;
   

using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;

namespace Zentetro.SMS.SentItems
{
	/// <summary>
	/// Shows the log of sent messages.
	/// </summary>
	public class SentItemsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.DataGrid smsDataGrid;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridTextBoxColumn DateSent;
		private System.Windows.Forms.DataGridTextBoxColumn Account;
        private System.Windows.Forms.DataGridTextBoxColumn Activity;
        private System.Windows.Forms.DataGridTextBoxColumn Status;
		private System.Windows.Forms.DataGridTextBoxColumn Recipients;
		private System.Windows.Forms.DataGridTextBoxColumn Message;
		private System.Windows.Forms.DataGridTableStyle SentItems;
        private System.Windows.Forms.ImageList dalvedorImages;
		private System.Windows.Forms.Button clearButton;
		/// <summary>
		/// Table bound to the grid, created in the Load handler; the refresh and clear handlers use
		/// it and expect Load to have set it.
		/// </summary>
		private DataTable dTable;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Created in the constructor; each handler writes its own name to it before passing on the
        /// exception.
        /// </summary>
        ErrorLog TraceLog;

		public SentItemsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            TraceLog = new ErrorLog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the components container, which owns the image
			// list.
			if( disposing )
			{
				if (components != null) 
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SentItemsForm));
            this.exitButton = new System.Windows.Forms.Button();
            this.smsDataGrid = new System.Windows.Forms.DataGrid();
            this.SentItems = new System.Windows.Forms.DataGridTableStyle();
            this.DateSent = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Account = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Activity = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Recipients = new System.Windows.Forms.DataGridTextBoxColumn();
            this.Message = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dalvedorImages = new System.Windows.Forms.ImageList(this.components);
            this.clearButton = new System.Windows.Forms.Button();
            this.refreshButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.smsDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // exitButton
            // 
            this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.exitButton.Location = new System.Drawing.Point(648, 408);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(88, 23);
            this.exitButton.TabIndex = 0;
            this.exitButton.Text = "Close";
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // smsDataGrid
            // 
            this.smsDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.smsDataGrid.CaptionVisible = false;
            this.smsDataGrid.DataMember = "";
            this.smsDataGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.smsDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.smsDataGrid.Location = new System.Drawing.Point(0, 48);
            this.smsDataGrid.Name = "smsDataGrid";
            this.smsDataGrid.ParentRowsVisible = false;
            this.smsDataGrid.ReadOnly = true;
            this.smsDataGrid.RowHeadersVisible = false;
            this.smsDataGrid.Size = new System.Drawing.Size(752, 352);
            this.smsDataGrid.TabIndex = 1;
            this.smsDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.SentItems});
            // 
            // SentItems
            // 
            this.SentItems.DataGrid = this.smsDataGrid;
            this.SentItems.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.DateSent,
            this.Account,
            this.Activity,
            this.Status,
            this.Recipients,
            this.Message});
            this.SentItems.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.SentItems.MappingName = "SentItems";
            this.SentItems.RowHeadersVisible = false;
            // 
            // DateSent
            // 
            this.DateSent.Format = "";
            this.DateSent.FormatInfo = null;
            this.DateSent.HeaderText = "Date Sent";
            this.DateSent.MappingName = "Date Sent";
            this.DateSent.Width = 120;
            // 
            // Account
            // 
            this.Account.Format = "";
            this.Account.FormatInfo = null;
            this.Account.HeaderText = "Account";
            this.Account.MappingName = "Account";
            this.Account.Width = 75;
            // 
            // Activity
            // 
            this.Activity.Format = "";
            this.Activity.FormatInfo = null;
            this.Activity.HeaderText = "Activity";
            this.Activity.MappingName = "Activity";
            this.Activity.Width = 75;
            // 
            // Status
            // 
            this.Status.Format = "";
            this.Status.FormatInfo = null;
            this.Status.HeaderText = "Status";
            this.Status.MappingName = "Status";
            this.Status.Width = 70;
            // 
            // Recipients
            // 
            this.Recipients.Format = "";
            this.Recipients.FormatInfo = null;
            this.Recipients.HeaderText = "Recipients";
            this.Recipients.MappingName = "Recipients";
            this.Recipients.Width = 150;
            // 
            // Message
            // 
            this.Message.Format = "";
            this.Message.FormatInfo = null;
            this.Message.HeaderText = "Message";
            this.Message.MappingName = "Message";
            this.Message.Width = 325;
            // 
            // dalvedorImages
            // 
            this.dalvedorImages.ImageSize = new System.Drawing.Size(70, 32);
            this.dalvedorImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dalvedorImages.ImageStream")));
            this.dalvedorImages.TransparentColor = System.Drawing.SystemColors.HighlightText;
            // 
            // clearButton
            // 
            this.clearButton.Location = new System.Drawing.Point(112, 408);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(88, 23);
            this.clearButton.TabIndex = 14;
            this.clearButton.Text = "Clear Log";
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(16, 408);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(88, 23);
            this.refreshButton.TabIndex = 15;
            this.refreshButton.Text = "Refresh Log";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 48);
            this.panel1.TabIndex = 16;
            // 
            // SentItemsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.exitButton;
            this.ClientSize = new System.Drawing.Size(751, 440);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.smsDataGrid);
            this.Controls.Add(this.exitButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SentItemsForm";
            this.Text = "Sent SMS Items";
            this.Load += new System.EventHandler(this.SentItemsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.smsDataGrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new SentItemsForm());
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
            // Flushes pending log output before the form closes.
            TraceLog.Flush();
			// Replaces the Cancel result the button carries, so the form reports OK when closed
			// this way. Close ends the form also when it is not shown as a dialog.
			this.DialogResult= DialogResult.OK;
			this.Close();
		}

		private void SentItemsForm_Load(object sender, System.EventArgs e)
		{
            // Image, table creation, binding and loading share one try block, so a failure at any
            // step skips the later ones and is only logged.
            try 
			{	
				// Open Background Image
				System.IO.Stream str;
                // Only the exact value "Dalvedor" selects its gradient; any other value gets the
                // Zentetro one.
                if (RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor")
                {
                    str = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.SMS.SentItems.Images.dalvedor_log_gradient.gif");
                }
                else
                {
                    str = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.SMS.SentItems.Images.zentetro_log_gradient.gif");
                }
				// If the named resource is missing, the stream is null and Image.FromStream
				// throws, which lands in the catch below.
				panel1.BackgroundImage = Image.FromStream(str);
				// Get Table
				dTable = SentItemFunctions.CreateTable();
				// Fill DataGrid
				smsDataGrid.SetDataBinding(dTable, "");
				// Load Xml File
				dTable = SentItemFunctions.LoadXmlFile(dTable);
			} 
			catch (Exception ex) 
			{
				TraceLog.WriteLine("SentitemForm.SentItemsForm_Load");
				TraceLog.ProcessExceptions(ex);
			}
		}

		private void clearButton_Click(object sender, System.EventArgs e)
		{
            string strMessage = "";
			try
			{
				strMessage="Are you sure you wish to clear your transaction log?\n";
				strMessage += "Once the log is cleared you will not be able to see previously sent messages.";
                // Nothing is cleared unless the user answers Yes.
                if(MessageBox.Show(strMessage,"Clear Transaction Log",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					// The stored log is cleared before the in-memory rows, so the grid empties
					// only after that call returns without throwing.
					SentItemFunctions.ClearLog();
					dTable.Clear();
					smsDataGrid.Update();
				} 
			}
			catch (Exception ex) 
			{
				TraceLog.WriteLine("SentItemForm.clearButton_Click");
				TraceLog.ProcessExceptions(ex);
			}
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The table is emptied and then handed to LoadXmlFile, whose returned table
				// replaces the field.
				dTable.Clear();
				dTable = SentItemFunctions.LoadXmlFile(dTable);
				smsDataGrid.Update();
			}
			catch(Exception ex)
			{
				TraceLog.WriteLine("SentItemForm.refreshButton_Click");
				TraceLog.ProcessExceptions(ex);
			}
		}

	}
}
