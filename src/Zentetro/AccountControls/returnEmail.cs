namespace Zentetro.AccountControls {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for returnEmail.
	/// </summary>
	public class returnEmail : System.Windows.Forms.UserControl {
		private System.Windows.Forms.Label headingLabel;
		private System.Windows.Forms.TextBox emailTBox;
		private System.Windows.Forms.Label rEmailLabel;
		private System.Windows.Forms.TextBox myPhoneNoTxt;
		private System.Windows.Forms.Label myMobileNoLbl;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _returnAddress = "";
		private string _myPhoneNumber = "";
		public returnEmail() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.emailTBox = new System.Windows.Forms.TextBox();
			this.rEmailLabel = new System.Windows.Forms.Label();
			this.myPhoneNoTxt = new System.Windows.Forms.TextBox();
			this.myMobileNoLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// headingLabel
			// 
			this.headingLabel.Location = new System.Drawing.Point(16, 16);
			this.headingLabel.Name = "headingLabel";
			this.headingLabel.Size = new System.Drawing.Size(440, 40);
			this.headingLabel.TabIndex = 2;
			this.headingLabel.Text = "Enter the e-mail address that will receive replies to your SMS Messages and the m" +
				"obile phone number that will recieve reminders and notifications.";
			// 
			// emailTBox
			// 
			this.emailTBox.Location = new System.Drawing.Point(16, 88);
			this.emailTBox.Name = "emailTBox";
			this.emailTBox.Size = new System.Drawing.Size(272, 20);
			this.emailTBox.TabIndex = 3;
			this.emailTBox.Text = "";
			// 
			// rEmailLabel
			// 
			this.rEmailLabel.Location = new System.Drawing.Point(16, 64);
			this.rEmailLabel.Name = "rEmailLabel";
			this.rEmailLabel.Size = new System.Drawing.Size(128, 16);
			this.rEmailLabel.TabIndex = 4;
			this.rEmailLabel.Text = "Return E-mail Address:";
			// 
			// myPhoneNoTxt
			// 
			this.myPhoneNoTxt.Location = new System.Drawing.Point(16, 144);
			this.myPhoneNoTxt.MaxLength = 14;
			this.myPhoneNoTxt.Name = "myPhoneNoTxt";
			this.myPhoneNoTxt.Size = new System.Drawing.Size(272, 20);
			this.myPhoneNoTxt.TabIndex = 4;
			this.myPhoneNoTxt.Text = "";
			// 
			// myMobileNoLbl
			// 
			this.myMobileNoLbl.Location = new System.Drawing.Point(16, 120);
			this.myMobileNoLbl.Name = "myMobileNoLbl";
			this.myMobileNoLbl.Size = new System.Drawing.Size(152, 16);
			this.myMobileNoLbl.TabIndex = 6;
			this.myMobileNoLbl.Text = "Your Mobile Phone Number:";
			// 
			// returnEmail
			// 
			this.Controls.Add(this.myPhoneNoTxt);
			this.Controls.Add(this.myMobileNoLbl);
			this.Controls.Add(this.emailTBox);
			this.Controls.Add(this.rEmailLabel);
			this.Controls.Add(this.headingLabel);
			this.Name = "returnEmail";
			this.Size = new System.Drawing.Size(480, 176);
			this.Load += new System.EventHandler(this.returnEmail_Load);
			this.ResumeLayout(false);

		}
		#endregion

		// Returns the email address to the main form
		public string returnAddress {
			get{return _returnAddress;}
			set{_returnAddress = value;}
		}

		public string myPhoneNumber {
			get {return _myPhoneNumber;}
			set {_myPhoneNumber = value;}
		}
		

		/// <summary>
		/// Trimmed values are stored before the checks. A bad address throws. A bad mobile number
		/// only warns: OK keeps it, and Cancel throws with the message "enterNum" so the caller can
		/// keep this page open for the number.
		/// </summary>
		public void setValues() {
			
			// Check an address has been entered
			returnAddress = (emailTBox.Text.Trim());
			myPhoneNumber = (myPhoneNoTxt.Text.Trim());
			if (returnAddress == "")
				throw new ArgumentException("The return email address must contain a value.");
			if (!RegularExpressions.ValidateEmail(returnAddress))
				throw new ArgumentException("The return email is not of a valid format, please enter a valid email address.");
			if (!CheckNumber(myPhoneNumber)) {
				DialogResult response = MessageBox.Show("A valid mobile phone number must be provided for Reminders, Notifications and Replies to work.\n\nClick Cancel to enter a mobile number now or click OK to proceed without entering a number.\n\n(You can always enter this number later by going to Options).", "No Mobile Number Provided!",  MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				
				if (response == DialogResult.Cancel) throw new ArgumentException("enterNum");
				
			}
		}

		private void returnEmail_Load(object sender, System.EventArgs e) {
			try {
				VisibleChanged += new EventHandler(loadEmail);
			}
			catch(System.Exception ex) {
				throw new System.Exception("EmailControl.returnEmail_Load", ex);
			}	
		}

		private void loadEmail(object sender, System.EventArgs e) {
		
			string mobileNumber;

			try {
				// When shown, the mobile box keeps typed text, or else uses the property, or else
				// the number stored in the registry for the address. When hidden, only the address
				// is saved back.
				if (this.Visible) {
					emailTBox.Text = returnAddress;
				
					// pull the mobile number from the user settings if available

					try {
						mobileNumber = myPhoneNoTxt.Text.Trim();
						if (mobileNumber.Length <= 0) { // if there is nothing in the box ...
							// check the property for a value
							mobileNumber = myPhoneNumber;
						
							if (mobileNumber.Length <= 0) myPhoneNoTxt.Text = getUserMobile(emailTBox.Text.Trim());
							else myPhoneNoTxt.Text = mobileNumber; // if something is in the property, load that in
						} else myPhoneNoTxt.Text = mobileNumber;
					}
					catch {myPhoneNoTxt.Text = "" ;}
				
				}else returnAddress = emailTBox.Text;
			}
			catch(System.Exception ex) {
				throw new System.Exception("EmailControl.loadEmail", ex);
			}	
			finally {
				// This runs on both show and hide and focuses an empty mobile box.
				if (myPhoneNoTxt.Text.Length <= 0) myPhoneNoTxt.Focus();
			}
		}

		// Function checks the form to prevent an invalid mobile number being passed along with the message
		public static bool CheckNumber(string mobileNum) {

			int length = 0;

			try {

				length = mobileNum.Length;

				// case of a valid number
				// A lone "+" holds no digits, so it is not a number.
				if (length > 0 && length <= 14 && mobileNum != "+") {
					for (int i = 0 ; i < length ; i++) {
						// allows the use of the plus on the leading edge of the number to indicate international dialling
						if (!(Char.IsDigit(mobileNum, i))) {
							if (!(i == 0 && (mobileNum.Substring(0,1) == "+"))) return false;
						}
					}
					return true;
				}else {
				// case of there being no mobile number
					return false;
				}    	
			}
			catch(Exception ex) {
				throw new Exception("emailControls: checkNumber", ex);
			}
		}

		/// <summary>
		/// A missing key or value raises an exception, so this returns "" rather than failing.
		/// </summary>
		private static string getUserMobile (string uid) {

			Microsoft.Win32.RegistryKey app = null;
			string val = "";

			try {

				app = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro\\" + uid);
				val = app.GetValue("notifyNumber").ToString();

				if (val != null && val.Length > 0) return val;
				else return "";			
			}
			catch {
				return "";
			}

		}


	}
}
