/*
 * Shows the stored accounts in a read-only grid and lets the user add, remove, edit or make an
 * account the default. Account data flows from the RegistryFunctions calls into dTable, which is
 * bound to accountGrid. Every action that changes an account calls the registry first and then
 * displayAccounts, which rebuilds the whole table. createTable must run before displayAccounts,
 * because the table it fills is created there. Handlers catch their own exceptions and pass them
 * to ProcessExceptions, which writes them to the shared ErrorLog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;

namespace Zentetro.AccountForms
{
	public class AccManForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Button propButton;
		private System.Windows.Forms.GroupBox lineBox;
		private System.Windows.Forms.DataGrid accountGrid;
		private System.Windows.Forms.Button defaultButton;

		/// <summary>
		/// The one table bound to the grid, with three string columns. displayAccounts clears and
		/// refills it in place.
		/// </summary>
		private DataTable dTable;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button registerBtn;
		/// <summary>
		/// Used by every handler. The parameterless constructor makes its own log, while the other
		/// constructor shares the caller's.
		/// </summary>
		private ErrorLog TraceLog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Runs the same setup as AccManForm_Load when the form is built, so the banner, register
		/// button and grid are ready before the form is shown.
		/// </summary>
		public AccManForm()
		{
			InitializeComponent();
            TraceLog = new ErrorLog();
			  try
			  {

				System.IO.Stream imgStream;				
				// The Dalvedor distributor never gets the register button, whatever the account
				// count.
				if (RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor") 
				{
					imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.dalvedor_account_man_gradient.gif");
					registerBtn.Enabled = false;
					registerBtn.Visible = false;
				}
				else
				{
					imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.zentetro_account_man_gradient.gif");
					try
					{
						// The register button is shown only when no accounts exist. If listing the
						// accounts throws, the inner catch treats that like an empty list and
						// shows the button.
						if (RegistryFunctions.RegistryFunctions.AccountList().Length<1)
						{
							registerBtn.Enabled = true;
							registerBtn.Visible = true;
						}
						else
						{
							registerBtn.Enabled = false;
							registerBtn.Visible = false;
						}
					}
					catch
					{
						registerBtn.Enabled = true;
						registerBtn.Visible = true;
					}
				}
				panel1.BackgroundImage = Image.FromStream(imgStream);
				this.dTable= createTable();
				this.accountGrid.SetDataBinding(dTable,"");
				this.displayAccounts();
			  }
			  catch(Exception ex)
			  {
				  TraceLog.WriteLine("AccountForm.AccManForm_Load");
				  this.ProcessExceptions(ex);
			  }
        }

        /// <summary>
        /// Only builds the controls and takes the caller's log. The table, banner and register
        /// button are set up when Load fires.
        /// </summary>
        public AccManForm(ErrorLog oTraceLog)
        {
            InitializeComponent();
            TraceLog = oTraceLog;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AccManForm));
			this.removeButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.propButton = new System.Windows.Forms.Button();
			this.accountGrid = new System.Windows.Forms.DataGrid();
			this.lineBox = new System.Windows.Forms.GroupBox();
			this.defaultButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.registerBtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.accountGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(360, 112);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(80, 23);
			this.removeButton.TabIndex = 1;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(360, 80);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(80, 23);
			this.addButton.TabIndex = 0;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(360, 312);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(80, 23);
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// propButton
			// 
			this.propButton.Location = new System.Drawing.Point(360, 144);
			this.propButton.Name = "propButton";
			this.propButton.Size = new System.Drawing.Size(80, 23);
			this.propButton.TabIndex = 2;
			this.propButton.Text = "Properties";
			this.propButton.Click += new System.EventHandler(this.propButton_Click);
			// 
			// accountGrid
			// 
			this.accountGrid.BackgroundColor = System.Drawing.Color.White;
			this.accountGrid.CaptionBackColor = System.Drawing.SystemColors.Control;
			this.accountGrid.CaptionVisible = false;
			this.accountGrid.DataMember = "";
			this.accountGrid.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.accountGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.accountGrid.Location = new System.Drawing.Point(16, 80);
			this.accountGrid.Name = "accountGrid";
			this.accountGrid.ParentRowsVisible = false;
			this.accountGrid.PreferredColumnWidth = 130;
			this.accountGrid.ReadOnly = true;
			this.accountGrid.RowHeadersVisible = false;
			this.accountGrid.Size = new System.Drawing.Size(336, 208);
			this.accountGrid.TabIndex = 5;
			// 
			// lineBox
			// 
			this.lineBox.Location = new System.Drawing.Point(16, 296);
			this.lineBox.Name = "lineBox";
			this.lineBox.Size = new System.Drawing.Size(416, 8);
			this.lineBox.TabIndex = 6;
			this.lineBox.TabStop = false;
			// 
			// defaultButton
			// 
			this.defaultButton.Location = new System.Drawing.Point(360, 176);
			this.defaultButton.Name = "defaultButton";
			this.defaultButton.Size = new System.Drawing.Size(80, 23);
			this.defaultButton.TabIndex = 3;
			this.defaultButton.Text = "Make Default";
			this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 64);
			this.panel1.TabIndex = 7;
			// 
			// registerBtn
			// 
			this.registerBtn.ForeColor = System.Drawing.Color.Red;
			this.registerBtn.Location = new System.Drawing.Point(360, 240);
			this.registerBtn.Name = "registerBtn";
			this.registerBtn.Size = new System.Drawing.Size(80, 23);
			this.registerBtn.TabIndex = 8;
			this.registerBtn.Text = "REGISTER";
			this.registerBtn.Click += new System.EventHandler(this.registerBtn_Click);
			// 
			// AccManForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(450, 344);
			this.Controls.Add(this.registerBtn);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.defaultButton);
			this.Controls.Add(this.lineBox);
			this.Controls.Add(this.accountGrid);
			this.Controls.Add(this.propButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.removeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "AccManForm";
			this.Text = "SMS Account Management";
			this.Load += new System.EventHandler(this.AccManForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.accountGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the form on its own, with the parameterless constructor and therefore its own
			// log.
			Application.Run(new AccManForm());
		}
		/// <summary>
		/// Repeats the constructor's setup. Here there is no inner catch around AccountList, so a
		/// failure to list accounts goes to the outer catch and is logged.
		/// </summary>
		private void AccManForm_Load(object sender, System.EventArgs e)
		{
			  try
			  {

				System.IO.Stream imgStream;				
				// The Dalvedor distributor never gets the register button, whatever the account
				// count.
				if (RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor") 
				{
					imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.dalvedor_account_man_gradient.gif");
					registerBtn.Enabled = false;
					registerBtn.Visible = false;
				}
				else
				{
					imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.zentetro_account_man_gradient.gif");
					if (RegistryFunctions.RegistryFunctions.AccountList().Length<1)
					{
						registerBtn.Enabled = true;
						registerBtn.Visible = true;
					}
					else
					{
						registerBtn.Enabled = false;
						registerBtn.Visible = false;
					}
				}
				// The stream comes from a resource embedded in the executing assembly. Which
				// resource is used depends on the distributor branch above.
				panel1.BackgroundImage = Image.FromStream(imgStream);
				this.dTable= createTable();
				this.accountGrid.SetDataBinding(dTable,"");
				this.displayAccounts();
			  }
			  catch(Exception ex)
			  {
				  TraceLog.WriteLine("AccountForm.AccManForm_Load");
				  this.ProcessExceptions(ex);
			  }
		}
		/// <summary>
		/// create table grid
		/// </summary>
		private DataTable createTable()
		{
			// displayAccounts uses these column names as row keys. Column 0 holds the account
			// name, which the handlers read back with accountGrid[row, 0].
			try
			{
				DataTable tmpTable = new DataTable();
				tmpTable.Columns.Add("Account Name", typeof(string));
				tmpTable.Columns.Add("Provider", typeof(string));
				tmpTable.Columns.Add("Options", typeof(string));
				tmpTable.AcceptChanges();
				return tmpTable;
			}
			catch(Exception ex)
			{
				throw new Exception("AccountForm.createTable",ex);			
			}
		}
		/// <summary>
		/// Add a new account 
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			  try
			  {
				// The grid is reloaded only when the dialog returns OK. The dialog is disposed
				// afterwards, because a form shown with ShowDialog is not disposed when it closes.
				NewAccount newAccount = new NewAccount();			
				newAccount.ShowDialog();
				if (newAccount.DialogResult == DialogResult.OK)
				{
					this.displayAccounts();
					this.accountGrid.Update();				
				}		
				newAccount.Dispose();
			  }
			  catch(Exception ex)
			  {
				  TraceLog.WriteLine("AccountForm.addButton_Click");
				  this.ProcessExceptions(ex);			
			  }
		}
		/// <summary>
		/// delete account from the registry
		/// </summary>
		/// <param name="e">event</param>
		private void removeButton_Click(object sender, System.EventArgs e)
		{
			string tmpAccName=null;
			try
			{
				// Makes sure the application's registry key exists before the accounts are listed
				// or deleted.
				if (!RegistryFunctions.RegistryFunctions.checkAccountKey())
					RegistryFunctions.RegistryFunctions.createZentetroKey();
				if (RegistryFunctions.RegistryFunctions.AccountList().Length>0)
				{
					// Takes column 0 of the selected row, the account name, and uses it as the
					// name of the registry entry to delete.
					tmpAccName = this.accountGrid[this.accountGrid.CurrentRowIndex,0].ToString();
					if (tmpAccName == null) 
						return;
					RegistryFunctions.RegistryFunctions.deleteEntry(tmpAccName);							
				}
				else 
					return;
				this.displayAccounts();
				this.accountGrid.Update();
			}
			catch(Exception ex)
			{
				// Shows the message and stack trace to the user before the exception is logged.
				MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
				TraceLog.WriteLine("Redacoal.AccountForm.removeButton_Click");
				this.ProcessExceptions(ex);			
			}
		}
		private void closeButton_Click(object sender, System.EventArgs e)
		{
            // Flush so pending log lines are written before the dialog closes. Setting
            // DialogResult closes a modal form; Close ends it also when it is not modal.
            TraceLog.Flush();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		/// <summary>
		/// Rebuilds the grid from the registry: one row per account name, in the order AccountList
		/// returns them. A row is marked "Default" only when its name matches getDefaultAccount
		/// exactly. For example, accounts ["a","b"] with default "b" give a blank Options cell for
		/// a and "Default" for b.
		/// </summary>
		private void displayAccounts()
		{
			string[] tmpList;
			string tmpDefAcc="";
            try
			{
			  // Unbound while the rows are rebuilt: Mono's DataGrid loses its current row, and
			  // stops showing rows, when rows are added to a table it displays.
			  this.accountGrid.SetDataBinding(null, "");
			  dTable.Clear();
			  tmpList=RegistryFunctions.RegistryFunctions.AccountList();			
			  tmpDefAcc = Zentetro.RegistryFunctions.RegistryFunctions.getDefaultAccount();
			  for (int z=0;z < tmpList.Length;z++)
			  {
				  DataRow tmpRow = dTable.NewRow();
				  tmpRow["Account Name"] = tmpList[z];
				  // With Distributor set to Dalvedor, every row shows "Dalvedor EmailSMS".
				  tmpRow["Provider"] = Zentetro.RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor")+ " EmailSMS";
				  if (tmpDefAcc == tmpList[z])
					  tmpRow["Options"] = "Default";
				  else 
					  tmpRow["Options"] = "";
				  dTable.Rows.Add(tmpRow);
			  }
			  // Binds the refilled table again so the grid shows the new rows.
			  this.accountGrid.SetDataBinding(dTable, "");
			}
			catch(Exception ex)
			{
				TraceLog.WriteLine("AccountForm.displayAccounts");
				this.ProcessExceptions(ex);
			}
		}
		private void defaultButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CurrentRowIndex is negative when no row is selected. That case becomes null, and
				// the user is asked to pick an account.
				string tmpAccName = (this.accountGrid.CurrentRowIndex < 0) ? null : this.accountGrid[this.accountGrid.CurrentRowIndex,0].ToString();
				if (tmpAccName == null)
					MessageBox.Show("Please select a valid account");
				else
				{
					RegistryFunctions.RegistryFunctions.setDefaultAccount(tmpAccName);
					this.displayAccounts();
					this.accountGrid.Update();					
				}
			}
			catch(Exception ex)
			{
				TraceLog.WriteLine("AccountForm.defaultButton_Click");
				this.ProcessExceptions(ex);
			}
		}
		private void propButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				AlterForm propForm = new AlterForm();
				// The properties dialog is given the account name from column 0 of the selected
				// row. The grid is reloaded only when the dialog returns OK.
				propForm.AccountName = this.accountGrid[this.accountGrid.CurrentRowIndex,0].ToString();
				propForm.ShowDialog();
				if (propForm.DialogResult == DialogResult.OK)
				{
					this.displayAccounts();
					this.accountGrid.Update();					
				}
				propForm.Dispose();
			}
			catch (Exception ex)
			{
				// Registry read failures also show a message to the user. All other exceptions are
				// only logged.
				if (ex is Zentetro.RegistryFunctions.RegistryException)
				{
					MessageBox.Show("Unable to read the account details for the requested account");
					Trace.WriteLine("AccountForm.propButton_Click");
					this.ProcessExceptions(ex);			
				}
				else
				{
					TraceLog.WriteLine("AccountForm.propButton_Click");
					this.ProcessExceptions(ex);			
				}
			}
		}

		/// <summary>
		/// write out the exceptions for a given exception
		/// </summary>
		/// <param name="ex">base exception</param>
		private void ProcessExceptions(Exception ex)
		{
			// Writes each exception in the inner chain, outermost first, and flushes at every
			// level. For example, an exception wrapping one inner exception gives two entries and
			// two flushes.
			TraceLog.WriteLine(ex.Message+"\n"+ex.StackTrace);
			if (ex.InnerException != null)
				ProcessExceptions(ex.InnerException);
            TraceLog.Flush();
		}
		/// <summary>
		/// Opens the quick-start page through the shell. Any failure to start it is silently
		/// ignored.
		/// </summary>
		private void registerBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("www.zentetro.example/quickStart.aspx");
			}
			catch{}		
		}
	}
}
