/*
 * A Windows Forms user control that lets the user test a stored username and password against the
 * AuthService login. A host sets the credentials through the write-only properties, and then the
 * button runs a blocking login call on the UI thread. The control maps the returned code to a
 * coloured message, a group title and an icon loaded from embedded resources. Every visibility
 * change clears that output, so an old result never shows on return.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using TorleLor;

namespace Zentetro.AccountControls
{
	public class testContol : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label testLabel;
		private System.Windows.Forms.Button testButton;
		private System.Windows.Forms.Label testResultLabel;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox resultPBox;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// These stay empty until the host assigns UserName and Password, and they are passed to
		/// Login exactly as given.
		/// </summary>
		private string _uid = "";
		private string _pwd = "";

		private System.ComponentModel.IContainer components;

		#region Constructors
		public testContol()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion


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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(testContol));
			this.testLabel = new System.Windows.Forms.Label();
			this.testButton = new System.Windows.Forms.Button();
			this.testResultLabel = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.resultPBox = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// testLabel
			// 
			this.testLabel.Location = new System.Drawing.Point(16, 16);
			this.testLabel.Name = "testLabel";
			this.testLabel.Size = new System.Drawing.Size(408, 32);
			this.testLabel.TabIndex = 0;
			this.testLabel.Text = "It is recommended that you now test your account by clicking the button below.";
			// 
			// testButton
			// 
			this.testButton.Location = new System.Drawing.Point(152, 56);
			this.testButton.Name = "testButton";
			this.testButton.Size = new System.Drawing.Size(168, 23);
			this.testButton.TabIndex = 0;
			this.testButton.Text = "Test Username and Password";
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// 
			// testResultLabel
			// 
			this.testResultLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.testResultLabel.Location = new System.Drawing.Point(35, 20);
			this.testResultLabel.Name = "testResultLabel";
			this.testResultLabel.Size = new System.Drawing.Size(352, 27);
			this.testResultLabel.TabIndex = 2;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// resultPBox
			// 
			this.resultPBox.BackColor = System.Drawing.SystemColors.Control;
			this.resultPBox.Location = new System.Drawing.Point(8, 24);
			this.resultPBox.Name = "resultPBox";
			this.resultPBox.Size = new System.Drawing.Size(24, 24);
			this.resultPBox.TabIndex = 3;
			this.resultPBox.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.resultPBox);
			this.groupBox1.Controls.Add(this.testResultLabel);
			this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(16, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 64);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// testContol
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.testButton);
			this.Controls.Add(this.testLabel);
			this.Name = "testContol";
			this.Size = new System.Drawing.Size(480, 240);
			this.Load += new System.EventHandler(this.testContol_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Control Methods

		/// <summary>
		/// Write-only, so the host must set this before the test button is clicked or Login
		/// receives an empty string.
		/// </summary>
		public string UserName
		{
			set
			{
				_uid=value;
			}
		}

		public string Password
		{
			set
			{
				_pwd=value;
			}
		}

		private void testButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				testResultLabel.Text="Testing account settings...";
				// Refresh repaints now, so the "Testing" text appears before the synchronous Login
				// call blocks the UI thread.
				this.Refresh();
				this.Cursor = Cursors.WaitCursor;
                AuthService auth=new AuthServiceClass();
                auth.AsyncMode=0; //NOT sent via asynchronous method.
				int loginResult=auth.Login(_uid, _pwd, "3985");
 
				// If Login throws, the catch below resets the cursor instead.
				this.Cursor = Cursors.Arrow;

				// Code 0 is success and 1 to 3 are login failures. Codes 1 and 2 show the same
				// text. Any other value, such as -1 or 4, falls to the connection message.
				switch (loginResult)
				{	
					//success
					case 0:
						testResultLabel.ForeColor = Color.Green;
						// The manifest name must match the embedded resource's full name, or
						// GetManifestResourceStream returns null and no stream reaches
						// Image.FromStream.
						insertImage(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountControls.Images.ok_but.gif")));
						groupBox1.Text="\tTest Successful !";
						testResultLabel.Text="Username and Password are valid.\nYou are now ready to start using the EmailSMS service.";
						break;
					
					//login error
					case 1:
						testResultLabel.ForeColor = Color.Red;
						insertImage(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountControls.Images.error_but.gif")));
						groupBox1.Text="\tLogin failed !";
						testResultLabel.Text="Select the 'Back' button and change your login details.";
						break;

					//unknown username
					case 2:
						testResultLabel.ForeColor = Color.Red;
						insertImage(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountControls.Images.error_but.gif")));
						groupBox1.Text="\tLogin failed !";
						testResultLabel.Text="Select the 'Back' button and change your login details.";
						break;

					//account disabled
					case 3:
						testResultLabel.ForeColor = Color.Red;
						insertImage(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountControls.Images.error_but.gif")));
						groupBox1.Text="\tLogin failed !";
						testResultLabel.Text="Exceeded maximum number of login attempts.\nThe account is temporarily disabled, please try again in one hour";
						break;

					//unknown cause
					default:
						testResultLabel.ForeColor = Color.Red;
						groupBox1.Text="\tError !";
						insertImage(Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.AccountControls.Images.error_but.gif")));
						testResultLabel.Text="Unable to contact gateway. Please check your internet connection settings.";
						break;
				}
			}
			catch(Exception ex)
			{
				this.Cursor = Cursors.Arrow;
				// Wraps the failure with the method name as its message and keeps the original as
				// the inner exception.
				throw new Exception("TestControl.testButton_Click",ex);
			}
		}

		//makes sure the no 'mask' is left or 'holes'
		private void insertImage(Image tmpImg)
		{
			// Images without alpha are copied onto a same-size 32bpp ARGB bitmap, and the source
			// is disposed once drawn. Alpha images are handed to the PictureBox directly and must
			// stay undisposed.
			if (!Image.IsAlphaPixelFormat(tmpImg.PixelFormat))
			{
				resultPBox.Image=new Bitmap(tmpImg.Width,tmpImg.Height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				Graphics g = Graphics.FromImage(resultPBox.Image);
				g.DrawImage(tmpImg, 0, 0);
				g.Dispose();
				tmpImg.Dispose();
			}
			else
			{
				resultPBox.Image=tmpImg;
			}
		}

		private void testContol_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Load adds this handler, so resetOutput then runs on every show and every hide of
				// the control.
				this.VisibleChanged+=new EventHandler(resetOutput);
				testResultLabel.Text="";
				this.groupBox1.Text="";
			}
			catch(Exception ex)
			{
				throw new Exception("TestControl.testControl_Load",ex);
			}
		}

		private void resetOutput(object sender, System.EventArgs e)
		{
			try
			{
				// Drops the icon along with the texts, so a reused control starts blank until the
				// next test.
				resultPBox.Image=null;
				testResultLabel.Text="";
				this.groupBox1.Text="";
			}
			catch(Exception ex)
			{
				throw new Exception("TestControl.resetOutput",ex);
			}
		}
	
		#endregion
	}
}
