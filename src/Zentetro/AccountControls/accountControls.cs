/*
 * A user control that collects an e-mail address and password into the uid and pwd properties.
 * After Load hooks VisibleChanged, values move between the text boxes and the properties each time
 * visibility changes. setValues copies the boxes into the properties and validates them, throwing
 * ArgumentException with a message for the user. The constructor uses registry data to decide
 * whether to show the registration group, whose button opens a web page.
 */
namespace Zentetro.AccountControls {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using Zentetro.RegistryFunctions;

	/// <summary>
	/// Summary description for accountControls.
	/// </summary>
	public class accountControls : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Label headingLabel;
		private System.Windows.Forms.TextBox pwdTBox;
		private System.Windows.Forms.Label pwdLabel;
		private System.Windows.Forms.TextBox uidTBox;
		private System.Windows.Forms.Label uidLabel;
		private System.Windows.Forms.Button registerBtn;
		private System.Windows.Forms.Label registerLbl;
		private System.Windows.Forms.GroupBox registerGrp;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _uid = "";
		private string _pwd = "";

		public accountControls() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The group is hidden for that distributor value. Otherwise it is shown only when the
			// account list is empty, or when reading the list throws.
			if (RegistryFunctions.ZentetroApplicationKey("Distributor") != "Dalvedor") {
				try {
				if (RegistryFunctions.AccountList().Length < 1) {
					registerGrp.Enabled = true;
					registerGrp.Visible = true;
				}
				else {
					registerGrp.Enabled = false;
					registerGrp.Visible = false;
				}
				}
				catch {
					registerGrp.Enabled = true;
					registerGrp.Visible = true;
				}
			}
			else {
				registerGrp.Enabled = false;
				registerGrp.Visible = false;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

			#region Component Designer generated code
		private void InitializeComponent() {
			this.headingLabel = new System.Windows.Forms.Label();
			this.pwdTBox = new System.Windows.Forms.TextBox();
			this.pwdLabel = new System.Windows.Forms.Label();
			this.uidTBox = new System.Windows.Forms.TextBox();
			this.uidLabel = new System.Windows.Forms.Label();
			this.registerBtn = new System.Windows.Forms.Button();
			this.registerLbl = new System.Windows.Forms.Label();
			this.registerGrp = new System.Windows.Forms.GroupBox();
			this.registerGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// headingLabel
			// 
			this.headingLabel.Location = new System.Drawing.Point(16, 16);
			this.headingLabel.Name = "headingLabel";
			this.headingLabel.Size = new System.Drawing.Size(456, 56);
			this.headingLabel.TabIndex = 8;
			this.headingLabel.Text = "Enter the e-mail address and password for your EmailSMS account. The e-mail addre" +
				"ss and password were sent to you by your system administrator.";
			this.headingLabel.Click += new System.EventHandler(this.headingLabel_Click);
			// 
			// pwdTBox
			// 
			this.pwdTBox.Location = new System.Drawing.Point(16, 144);
			this.pwdTBox.MaxLength = 16;
			this.pwdTBox.Name = "pwdTBox";
			this.pwdTBox.PasswordChar = '*';
			this.pwdTBox.Size = new System.Drawing.Size(248, 20);
			this.pwdTBox.TabIndex = 10;
			this.pwdTBox.Text = "";
			// 
			// pwdLabel
			// 
			this.pwdLabel.Location = new System.Drawing.Point(16, 128);
			this.pwdLabel.Name = "pwdLabel";
			this.pwdLabel.Size = new System.Drawing.Size(96, 24);
			this.pwdLabel.TabIndex = 12;
			this.pwdLabel.Text = "Password:";
			// 
			// uidTBox
			// 
			this.uidTBox.Location = new System.Drawing.Point(16, 88);
			this.uidTBox.Name = "uidTBox";
			this.uidTBox.Size = new System.Drawing.Size(248, 20);
			this.uidTBox.TabIndex = 9;
			this.uidTBox.Text = "";
			// 
			// uidLabel
			// 
			this.uidLabel.Location = new System.Drawing.Point(16, 72);
			this.uidLabel.Name = "uidLabel";
			this.uidLabel.Size = new System.Drawing.Size(96, 24);
			this.uidLabel.TabIndex = 11;
			this.uidLabel.Text = "E-mail Address:";
			// 
			// registerBtn
			// 
			this.registerBtn.Location = new System.Drawing.Point(24, 48);
			this.registerBtn.Name = "registerBtn";
			this.registerBtn.Size = new System.Drawing.Size(160, 24);
			this.registerBtn.TabIndex = 13;
			this.registerBtn.TabStop = false;
			this.registerBtn.Text = "REGISTER HERE!";
			this.registerBtn.Click += new System.EventHandler(this.registerBtn_Click);
			// 
			// registerLbl
			// 
			this.registerLbl.ForeColor = System.Drawing.Color.Red;
			this.registerLbl.Location = new System.Drawing.Point(16, 24);
			this.registerLbl.Name = "registerLbl";
			this.registerLbl.Size = new System.Drawing.Size(176, 23);
			this.registerLbl.TabIndex = 14;
			this.registerLbl.Text = "Need a Username and password?";
			// 
			// registerGrp
			// 
			this.registerGrp.Controls.Add(this.registerBtn);
			this.registerGrp.Controls.Add(this.registerLbl);
			this.registerGrp.Location = new System.Drawing.Point(272, 80);
			this.registerGrp.Name = "registerGrp";
			this.registerGrp.Size = new System.Drawing.Size(200, 88);
			this.registerGrp.TabIndex = 15;
			this.registerGrp.TabStop = false;
			// 
			// accountControls
			// 
			this.Controls.Add(this.registerGrp);
			this.Controls.Add(this.pwdTBox);
			this.Controls.Add(this.pwdLabel);
			this.Controls.Add(this.uidTBox);
			this.Controls.Add(this.uidLabel);
			this.Controls.Add(this.headingLabel);
			this.Name = "accountControls";
			this.Size = new System.Drawing.Size(480, 240);
			this.Load += new System.EventHandler(this.accountControls_Load);
			this.registerGrp.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		public string uid {
				get{return _uid;}
				set{_uid = value;}
		}

		// Returns the password to the main form
		public string pwd {
			get{return _pwd;}
			set{_pwd = value;}
		}

		/// <summary>
		/// Both properties are overwritten before any check runs, so they hold the rejected text
		/// after an exception. The checks run as empty user, e-mail format, then empty password.
		/// </summary>
		public void setValues() {
			uid = uidTBox.Text;
			pwd = pwdTBox.Text;

			if (uid == "") throw new ArgumentException("The username field requires a value");
			if (!RegularExpressions.ValidateEmail(uid)) throw new ArgumentException("The username is invalid, please use a valid email address");
			if (pwd == "") throw new ArgumentException("The password field requires a value");
		}

		private void detailsGBox_Enter(object sender, System.EventArgs e) {	
		}

		private void headingLabel_Click(object sender, System.EventArgs e) {
		
		}

		private void accountControls_Load(object sender, System.EventArgs e) {
			try {
				// Hooking VisibleChanged here rather than in the constructor means LoadDetails
				// runs only for visibility changes after the first load.
				VisibleChanged += new EventHandler(LoadDetails);
			}
			catch(System.Exception ex) {
				throw new System.Exception("accountControls.accountControls_Load", ex);
			}	
		}

		// this event fires when the form is switched to this page
		private void LoadDetails(object sender, System.EventArgs e) {
			try {
				// Becoming visible pushes the stored values into the boxes, and becoming hidden
				// pulls edits back, so typed text survives switching pages.
				if (this.Visible) {
					uidTBox.Text = uid;
					pwdTBox.Text = pwd;
				}
				else {
					uid = uidTBox.Text;
					pwd = pwdTBox.Text;
				}
			}
			catch(System.Exception ex) {
				throw new System.Exception("AccountControls.LoadDetails", ex);
			}			
		}

		private void registerBtn_Click(object sender, System.EventArgs e) {
			// A failure to launch the page is ignored.
			try {
			//Make a call to the website
			Process.Start("www.zentetro.com/quickStart.aspx");
			}
			catch {}
		}
	}
}
