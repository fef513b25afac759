/*
 * Runs a three-step wizard for editing an account whose settings are stored in the registry under
 * the current user. The three steps are the login panel (accountControls1), the return-email panel
 * (returnEmail1) and the test panel (testContol1). Which of them is visible is the wizard's only
 * navigation state. nextScreen and previousScreen move between steps by flipping visibility, and
 * the Next button's caption switches to Finish on the last step. On load, each panel is prefilled
 * from the account's registry subkey, named by AccountName. Finish writes the edited values back
 * through alterProfile.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;

namespace Zentetro.AccountForms
{
	/// <summary>
	/// Summary description for AlterForm.
	/// </summary>
	public class AlterForm : System.Windows.Forms.Form
	{
		private Zentetro.AccountControls.accountControls accountControls1;
		private Zentetro.AccountControls.returnEmail returnEmail1;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button rcLinkButton;
		private System.Windows.Forms.ImageList zentetroImages;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox dalvedorPictureBox;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label descLabel;
		private Zentetro.AccountControls.testContol testContol1;

		/// <summary>
		/// Name of the registry subkey for the account being edited. AlterForm_Load reads every
		/// stored value from it, so it must be set before the form is shown.
		/// </summary>
		private string _accountName;

		public AlterForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Hidden at construction. AlterForm_Load makes it visible again, but only after all
			// registry reads succeed.
			this.accountControls1.Visible=false;
		}

		/// <summary>
		/// Write-only property. The caller sets it between construction and showing the form.
		/// </summary>
		public string AccountName
		{
			set
			{
				_accountName = value;
			}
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AlterForm));
			this.accountControls1 = new Zentetro.AccountControls.accountControls();
			this.returnEmail1 = new Zentetro.AccountControls.returnEmail();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.rcLinkButton = new System.Windows.Forms.Button();
			this.zentetroImages = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.descLabel = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.dalvedorPictureBox = new System.Windows.Forms.PictureBox();
			this.testContol1 = new Zentetro.AccountControls.testContol();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// accountControls1
			// 
			this.accountControls1.Location = new System.Drawing.Point(8, 80);
			this.accountControls1.Name = "accountControls1";
			this.accountControls1.pwd = "";
			this.accountControls1.Size = new System.Drawing.Size(480, 208);
			this.accountControls1.TabIndex = 0;
			this.accountControls1.uid = "";
			// 
			// returnEmail1
			// 
			this.returnEmail1.Location = new System.Drawing.Point(8, 80);
			this.returnEmail1.myPhoneNumber = "";
			this.returnEmail1.Name = "returnEmail1";
			this.returnEmail1.returnAddress = "";
			this.returnEmail1.Size = new System.Drawing.Size(480, 200);
			this.returnEmail1.TabIndex = 1;
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(248, 336);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 3;
			this.backButton.Text = "< Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(328, 336);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 2;
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(408, 336);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// rcLinkButton
			// 
			this.rcLinkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rcLinkButton.ForeColor = System.Drawing.SystemColors.Control;
			this.rcLinkButton.ImageIndex = 0;
			this.rcLinkButton.ImageList = this.zentetroImages;
			this.rcLinkButton.Location = new System.Drawing.Point(16, 325);
			this.rcLinkButton.Name = "rcLinkButton";
			this.rcLinkButton.Size = new System.Drawing.Size(104, 35);
			this.rcLinkButton.TabIndex = 13;
			this.rcLinkButton.TabStop = false;
			this.rcLinkButton.Click += new System.EventHandler(this.rcLinkButton_Click);
			// 
			// zentetroImages
			// 
			this.zentetroImages.ImageSize = new System.Drawing.Size(101, 32);
			this.zentetroImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("zentetroImages.ImageStream")));
			this.zentetroImages.TransparentColor = System.Drawing.SystemColors.ActiveCaptionText;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.descLabel);
			this.panel1.Controls.Add(this.titleLabel);
			this.panel1.Controls.Add(this.dalvedorPictureBox);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(504, 64);
			this.panel1.TabIndex = 14;
			// 
			// descLabel
			// 
			this.descLabel.Location = new System.Drawing.Point(24, 40);
			this.descLabel.Name = "descLabel";
			this.descLabel.Size = new System.Drawing.Size(272, 23);
			this.descLabel.TabIndex = 15;
			this.descLabel.Text = "Enter the account login information.";
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(24, 16);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(272, 16);
			this.titleLabel.TabIndex = 14;
			this.titleLabel.Text = "EmailSMS Account Details";
			// 
			// dalvedorPictureBox
			// 
			this.dalvedorPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("dalvedorPictureBox.Image")));
			this.dalvedorPictureBox.Location = new System.Drawing.Point(336, 0);
			this.dalvedorPictureBox.Name = "dalvedorPictureBox";
			this.dalvedorPictureBox.Size = new System.Drawing.Size(168, 64);
			this.dalvedorPictureBox.TabIndex = 13;
			this.dalvedorPictureBox.TabStop = false;
			// 
			// testContol1
			// 
			this.testContol1.Location = new System.Drawing.Point(16, 88);
			this.testContol1.Name = "testContol1";
			this.testContol1.Size = new System.Drawing.Size(472, 200);
			this.testContol1.TabIndex = 15;
			// 
			// AlterForm
			// 
			this.AcceptButton = this.nextButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(502, 372);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.rcLinkButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.accountControls1);
			this.Controls.Add(this.testContol1);
			this.Controls.Add(this.returnEmail1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "AlterForm";
			this.Text = "Change Account Details";
			this.Load += new System.EventHandler(this.AlterForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void backButton_Click(object sender, System.EventArgs e)
		{
			previousScreen();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			string cancelMessage="";

			try
			{
				cancelMessage += "All changes to the account will be lost, to save the changes you must complete the Account Alteration wizard ";
												cancelMessage += "and click on the Finish button. \n\n Are you sure you wish to exit?";
				// Only a Yes answer closes the form with Cancel. No leaves the wizard on its
				// current step.
				if(System.Windows.Forms.MessageBox.Show(cancelMessage, "Cancel Account Alteration", MessageBoxButtons.YesNo,MessageBoxIcon.Error )==DialogResult.Yes){
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
				}
			}
			catch
			{
				return;
			}
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The caption doubles as the step marker: nextScreen sets it to Finish when
				// entering the test step, and previousScreen restores it.
				if(this.nextButton.Text == "Finish")
				{
					// Alter the account details.
					RegistryFunctions.RegistryFunctions.alterProfile(_accountName, this.accountControls1.uid, this.accountControls1.pwd, this.returnEmail1.returnAddress);
					// OK is set only after alterProfile returns. If alterProfile throws, the form
					// stays open.
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
				else
					nextScreen();
			}
			catch(ArgumentException aex)
			{
				// Validation errors rewrapped by nextScreen land here. The message is shown and
				// the current step stays visible.
				System.Windows.Forms.MessageBox.Show(aex.Message);
			}
			catch(RegistryException ex)
			{
				throw new RegistryException("AlterForm.nextButton_Click", ex);
			}

		}

		private void nextScreen()
		{
			try
			{

				// if the account setup is displayed
				if(accountControls1.Visible==true)
				{
					// make the back button active
					this.backButton.Enabled = true;
					// Runs before the visibility toggles. If it raises an ArgumentException, the
					// catch below rewraps it and the screens stay as they were, although Back has
					// already been enabled.
					accountControls1.setValues();
					// hide the setup display
					accountControls1.Visible = !accountControls1.Visible;
					// Looks up the stored email for the uid just entered, which may differ from
					// the account that was opened. If that account has no key or no value, the uid
					// itself becomes the return address.
					try
					{
						returnEmail1.returnAddress = getUserEmail(accountControls1.uid);	
					}
					catch
					{
						returnEmail1.returnAddress = accountControls1.uid;
					}

					// The toggles rely on exactly one step being visible. This branch runs only
					// while returnEmail1 is hidden, so negating its visibility shows it.
					returnEmail1.Visible = !returnEmail1.Visible;
					this.titleLabel.Text = "EmailSMS Account Details";
					this.descLabel.Text = "Specify the return e-mail address";
				}
				//if the return email is visible
				else if(returnEmail1.Visible==true)
				{
					returnEmail1.setValues();
					// The test step receives the credentials entered on the first screen.
					this.testContol1.UserName = accountControls1.uid;
					this.testContol1.Password = accountControls1.pwd;
					this.testContol1.Visible = !this.testContol1.Visible;
					this.returnEmail1.Visible = !this.returnEmail1.Visible;
					this.nextButton.Text = "Finish";
					this.titleLabel.Text = "Test Account Settings";
					this.descLabel.Text = "Test account settings and internet connection.";
					

				}
			}
			catch(ArgumentException aex)
			{
				throw new ArgumentException("Please enter all account details to continue.", aex);
			}			

		}

		private void previousScreen()
		{
			try
			{
				// Back from the email step returns to the login step and disables Back, since
				// there is no earlier step.
				if(returnEmail1.Visible==true)
				{
					this.titleLabel.Text = "EmailSMS Account Details";
					this.descLabel.Text = "Enter the account login information.";

					this.backButton.Enabled=false;
					this.accountControls1.Visible = !accountControls1.Visible;
					returnEmail1.Visible = !returnEmail1.Visible;
				}
				else if(this.testContol1.Visible==true)
				{
					// Restoring the Next caption makes nextButton_Click advance again instead of
					// saving.
					this.nextButton.Text = "Next >";
					this.testContol1.Visible = !this.testContol1.Visible;
					// activate the middle control.
					returnEmail1.Visible = !returnEmail1.Visible;
				}

			}
			catch(Exception ex)
			{
				throw new Exception("AlterForm.previousScreen", ex);
			}
		}

		private void AlterForm_Load(object sender, System.EventArgs e)
		{
		
			try
			{
				Stream gifImage;
				// The banner image depends on the distributor value stored under the application
				// key. Both branches load an embedded gif from this assembly.
				if(RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor")=="Dalvedor")
					gifImage = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.dalvedor_account_man_gradient.gif");
				else
					gifImage =Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountForms.Images.zentetro_account_man_gradient.gif");
				this.dalvedorPictureBox.Image = Image.FromStream(gifImage);
				// Prefills every step from the account's subkey. A missing password or email
				// throws and the load fails, while a missing mobile number only yields an empty
				// string.
				accountControls1.uid = this._accountName;
				this.accountControls1.pwd = getUserPassword(_accountName);
				this.returnEmail1.returnAddress = getUserEmail(_accountName);
				this.returnEmail1.myPhoneNumber = getUserMobile(_accountName);

				// After loading, only the login step is visible, which is the state the Next and
				// Back handlers expect.
				accountControls1.Visible = true;
				returnEmail1.Visible = false;
				this.testContol1.Visible = false;
			}
			catch(RegistryException  rex)
			{
				throw new Exception("Unable to read the user details, AlterForm.AlterForm_Load", rex);
	
			}
		}

		/// <summary>
		/// Reads the stored password and returns it after passing it through unprotectPassword.
		/// </summary>
		private static string getUserPassword(string uid)
		{
			RegistryKey oSubKey = null;
			try
			{
				// Each account lives under HKCU\software\zentetro\<user name>. OpenSubKey returns
				// null for a missing key, so GetValue then throws and the error is rewrapped.
				oSubKey = Registry.CurrentUser.OpenSubKey((@"software\zentetro\" + uid));
				return RegistryFunctions.RegistryFunctions.unprotectPassword(oSubKey.GetValue("password").ToString());
			}
			catch(Exception ex)
			{
				throw new Exception("Zentetro.AccountForms.getUserPassword " + "\nunable to retrieve the user password from the registry", ex);
			}
		}

		/// <summary>
		/// Reads the email address value from the account's subkey. A missing key or value is
		/// rethrown as a general Exception, which nextScreen catches in order to fall back to the
		/// uid.
		/// </summary>
		private static string getUserEmail(string uid)
		{
			RegistryKey oSubKey = null;

			try
			{
				oSubKey = Registry.CurrentUser.OpenSubKey((@"software\zentetro\" + uid));
				return oSubKey.GetValue("email address").ToString();
			}
			catch(Exception ex)
			{
				throw new Exception("Zentetro.RegistryFunctions.getPassword " + "\nunable to retrieve the serial number from the registry", ex);
			}
		}

		/// <summary>
		/// Unlike the other readers, this method never throws: a missing key, a missing value or an
		/// empty string all return an empty string.
		/// </summary>
		private static string getUserMobile(string uid)
		{
			RegistryKey oSubKey = null;
			string userMobile="";
			try
			{
				oSubKey = Registry.CurrentUser.OpenSubKey((@"software\zentetro\" + uid));
				userMobile=oSubKey.GetValue("notifyNumber").ToString();
				
				if(userMobile!=null && userMobile.Length > 0 )
					return userMobile;
				else
					return "";
			}
			catch
			{
				return "";
			}
			
		}

		/// <summary>
		/// Opens a fixed web address through the shell. Any failure to start it is ignored.
		/// </summary>
		private void rcLinkButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("www.vendor.example?cn=osmso");
			}
			catch
			{}
		}

	}
}
