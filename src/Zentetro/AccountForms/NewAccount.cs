/*
 * Runs a three-step wizard that creates an account: login details, then return email and phone
 * number, then a connection test. Exactly one of the three panels is visible at a time. nextScreen
 * and previousScreen switch between them, and the Next caption becomes Finish on the last step.
 * Finish writes a new registry profile, makes it the default account and runs the connection test.
 * The form then closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Zentetro.RegistryFunctions;

namespace Zentetro.AccountForms
{
	/// <summary>
	/// Summary description for NewAccount.
	/// </summary>
	public class NewAccount : System.Windows.Forms.Form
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

		public NewAccount()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Hidden at construction. NewAccount_Load shows the login step once the banner image
			// has loaded.
			this.accountControls1.Visible=false;
		}

		/// <summary>
		/// Prefills the login step from existing credentials. Unlike the parameterless constructor,
		/// it leaves the designer's visibility, but NewAccount_Load shows the login step either
		/// way.
		/// </summary>
		public NewAccount(string uid, string pwd)
		{
			InitializeComponent();

			//
			// if a uid and pwd exist then create an account from an already existing one
			//
			this.accountControls1.uid = uid;
			this.accountControls1.pwd = pwd;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NewAccount));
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
			// NewAccount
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
			this.Name = "NewAccount";
			this.Text = "Create New Account";
			this.Load += new System.EventHandler(this.NewAccount_Load);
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
				cancelMessage += "EmailSMS can not be used until the account is activated. \n\nYou can activate an account at a later stage ";
				cancelMessage += "by selecting the EmailSMS Options from within Outlook and selecting 'Create Account'\n\n Do you wish to exit now?";
				// Yes closes the form with Cancel. No keeps the wizard open on its current step.
				if(System.Windows.Forms.MessageBox.Show(cancelMessage, "Cancel Account Creation", MessageBoxButtons.YesNo, MessageBoxIcon.Error)==DialogResult.Yes)
				{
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
				// The three calls run in order and any exception stops the sequence before OK is
				// set: the profile is written first, then made the default, then the connection
				// test runs.
				if(this.nextButton.Text == "Finish")
				{
					// create registry settings for account
					RegistryFunctions.RegistryFunctions.createNewProfile(this.accountControls1.uid, this.accountControls1.pwd, 
											this.returnEmail1.returnAddress, this.returnEmail1.myPhoneNumber);

					// set this new profile to be the default
					RegistryFunctions.RegistryFunctions.setDefaultAccount(this.accountControls1.uid);

					// this section should perform the test
					RegistryFunctions.RegistryFunctions.testConnectionSetup();

					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					this.Close();
				}
				else
					nextScreen();
			}
			catch(ArgumentException aex)
			{
				// ArgumentExceptions rethrown by nextScreen are shown with a warning icon, and the
				// wizard stays on its current step.
				System.Windows.Forms.MessageBox.Show(aex.Message, "Invalid Account Details!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			catch(RegistryException ex)
			{
				// Registry failures are wrapped with the handler name and propagate out of the
				// click event.
				throw new RegistryException("NewAccount.nextButton_Click", ex);
			}

		}

		private void nextScreen()
		{
			try
			{

				// if this account setup is displayed
				if(accountControls1.Visible==true)
				{
					// make the back button active
					this.backButton.Enabled = true;
					accountControls1.setValues();
					// hide the setup display
					accountControls1.Visible = false;
					// A new account starts with its login name as the return address, which the
					// user can change on the email step.
					this.returnEmail1.returnAddress = accountControls1.uid;
					// show the return email screen
					returnEmail1.Visible = true;
					this.titleLabel.Text = "EmailSMS Account Details";
					this.descLabel.Text = "Specify the return e-mail address";
				}
				//if the return email is visible
				else if(returnEmail1.Visible==true)
				{
					// This call can raise an ArgumentException. If its message equals the marker
					// checked in the catch below, the exception is dropped, so the click does
					// nothing and the email step stays visible.
					returnEmail1.setValues();
					this.testContol1.UserName = accountControls1.uid;
					this.testContol1.Password = accountControls1.pwd;

					this.testContol1.Visible = !this.testContol1.Visible;
					this.returnEmail1.Visible = !this.returnEmail1.Visible;
					this.nextButton.Text = "Finish";
					this.titleLabel.Text = "Test Account Settings";
					this.descLabel.Text = "Test account settings and internet connection.";

				}
			}
			catch(ArgumentException ae)
			{
				// Any other ArgumentException is rethrown with a prompt appended after two line
				// breaks. nextButton_Click then shows it in a message box.
				if(ae.Message!="enterNum")
					throw new ArgumentException(ae.Message + "\n\nPlease enter all account details to continue.");
			}			

		}

		private void previousScreen()
		{
			try
			{
				if(returnEmail1.Visible==true)
				{
					this.titleLabel.Text = "EmailSMS Account Details";
					this.descLabel.Text = "Enter the account login information.";
					this.backButton.Enabled=false;
					// toggle the account setup display.
					accountControls1.Visible = !accountControls1.Visible;
					// toggle the email address screen
					returnEmail1.Visible = !returnEmail1.Visible;
				}
				else if(this.testContol1.Visible==true)
				{
					// Back from the test step also resets the header text, so the labels match the
					// email step that reappears. The Next caption returns so the following click
					// advances instead of finishing.
					this.nextButton.Text = "Next >";
					this.titleLabel.Text = "EmailSMS Account Details";
					this.descLabel.Text = "Specify the return e-mail address";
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

		private void NewAccount_Load(object sender, System.EventArgs e)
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
				// Loading always leaves the login step as the only visible panel, whichever
				// constructor ran.
				accountControls1.Visible = true;
				returnEmail1.Visible = false;
				this.testContol1.Visible = false;
			}
			catch(Exception ex)
			{
				throw new Exception("NewAccount.NewAccount_Load", ex);
	
			}
		}

		private void rcLinkButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens a fixed web address through the shell. Any failure to start it is ignored.
				System.Diagnostics.Process.Start("www.vendor.example?cn=osmso");
			}
			catch
			{}
		}
	}
}
