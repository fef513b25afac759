/*
 * A Windows Forms dialog that reports the result of sending SMS messages. Callers set the error
 * text, the success and total counts and an optional scheduled date through its properties before
 * showing it. The Load handler then builds the summary, picks the icon and fills the Errors tab
 * from those fields. The Close button ends the dialog with DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Zentetro.ErrorHandling
{
	public class ErrorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage smsMessagesPage;
		private System.Windows.Forms.Label descLabel;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.ImageList statusImages;
		private System.Windows.Forms.RichTextBox errorTextBox;
		private System.Windows.Forms.TabPage ErrorsPage;
		private System.Windows.Forms.CheckBox sendCheckBox;
		private System.Windows.Forms.RichTextBox messageTextBox;
		private System.Windows.Forms.ImageList descImages;
		private System.Windows.Forms.Label imageLabel;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private string _errMsg="";
		/// <summary>
		/// Holds an OLE Automation date. Zero means no schedule, so the summary reads as already
		/// sent.
		/// </summary>
		private double _futureDate=0;
		private int _totalSuccess=0;
		private int _totalMessages=0;

		public ErrorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(ErrorForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.smsMessagesPage = new System.Windows.Forms.TabPage();
			this.messageTextBox = new System.Windows.Forms.RichTextBox();
			this.ErrorsPage = new System.Windows.Forms.TabPage();
			this.errorTextBox = new System.Windows.Forms.RichTextBox();
			this.descLabel = new System.Windows.Forms.Label();
			this.exitButton = new System.Windows.Forms.Button();
			this.sendCheckBox = new System.Windows.Forms.CheckBox();
			this.statusImages = new System.Windows.Forms.ImageList(this.components);
			this.imageLabel = new System.Windows.Forms.Label();
			this.descImages = new System.Windows.Forms.ImageList(this.components);
			this.tabControl1.SuspendLayout();
			this.smsMessagesPage.SuspendLayout();
			this.ErrorsPage.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.smsMessagesPage);
			this.tabControl1.Controls.Add(this.ErrorsPage);
			this.tabControl1.Location = new System.Drawing.Point(8, 88);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(408, 200);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			//
			// smsMessagesPage
			//
			this.smsMessagesPage.Controls.Add(this.messageTextBox);
			this.smsMessagesPage.Location = new System.Drawing.Point(4, 22);
			this.smsMessagesPage.Name = "smsMessagesPage";
			this.smsMessagesPage.Size = new System.Drawing.Size(400, 174);
			this.smsMessagesPage.TabIndex = 0;
			this.smsMessagesPage.Text = "SMS Messages";
			//
			// messageTextBox
			//
			this.messageTextBox.Location = new System.Drawing.Point(0, 0);
			this.messageTextBox.Name = "messageTextBox";
			this.messageTextBox.Size = new System.Drawing.Size(400, 176);
			this.messageTextBox.TabIndex = 0;
			this.messageTextBox.Text = "";
			//
			// ErrorsPage
			//
			this.ErrorsPage.Controls.Add(this.errorTextBox);
			this.ErrorsPage.Location = new System.Drawing.Point(4, 22);
			this.ErrorsPage.Name = "ErrorsPage";
			this.ErrorsPage.Size = new System.Drawing.Size(400, 174);
			this.ErrorsPage.TabIndex = 1;
			this.ErrorsPage.Text = "Errors";
			//
			// errorTextBox
			//
			this.errorTextBox.Location = new System.Drawing.Point(0, 0);
			this.errorTextBox.Name = "errorTextBox";
			this.errorTextBox.Size = new System.Drawing.Size(400, 176);
			this.errorTextBox.TabIndex = 0;
			this.errorTextBox.Text = "";
			//
			// descLabel
			//
			this.descLabel.Location = new System.Drawing.Point(56, 16);
			this.descLabel.Name = "descLabel";
			this.descLabel.Size = new System.Drawing.Size(272, 56);
			this.descLabel.TabIndex = 1;
			//
			// exitButton
			//
			this.exitButton.Location = new System.Drawing.Point(328, 16);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(88, 23);
			this.exitButton.TabIndex = 2;
			this.exitButton.Text = "Close";
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			//
			// sendCheckBox
			//
			this.sendCheckBox.Location = new System.Drawing.Point(16, 64);
			this.sendCheckBox.Name = "sendCheckBox";
			this.sendCheckBox.Size = new System.Drawing.Size(240, 24);
			this.sendCheckBox.TabIndex = 3;
			this.sendCheckBox.Text = "Don\'t show this dialog box during send";
			//
			// statusImages
			//
			this.statusImages.ImageSize = new System.Drawing.Size(16, 16);
			this.statusImages.ImageStream = (System.Windows.Forms.ImageListStreamer) (resources.GetObject("statusImages.ImageStream"));
			this.statusImages.TransparentColor = System.Drawing.Color.Transparent;
			//
			// imageLabel
			//
			this.imageLabel.ImageIndex = 1;
			this.imageLabel.ImageList = this.descImages;
			this.imageLabel.Location = new System.Drawing.Point(8, 16);
			this.imageLabel.Name = "imageLabel";
			this.imageLabel.Size = new System.Drawing.Size(48, 48);
			this.imageLabel.TabIndex = 4;
			//
			// descImages
			//
			this.descImages.ImageSize = new System.Drawing.Size(42, 42);
			this.descImages.ImageStream = (System.Windows.Forms.ImageListStreamer) (resources.GetObject("descImages.ImageStream"));
			this.descImages.TransparentColor = System.Drawing.SystemColors.ActiveCaptionText;
			//
			// ErrorForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 294);
			this.Controls.Add(this.imageLabel);
			this.Controls.Add(this.sendCheckBox);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.descLabel);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ErrorForm";
			this.Text = "Sending Status";
			this.Load += new System.EventHandler(this.ErrorForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.smsMessagesPage.ResumeLayout(false);
			this.ErrorsPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public string ErrorMsg
		{
			get {return _errMsg;}
			set {_errMsg=value;}
		}

		public double futureDate
		{
			set{_futureDate=value;}
		}
		public int totalSuccess
		{
			set{_totalSuccess=value;}
		}
		public int TotalMessages
		{
			set {_totalMessages=value;}
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			// On a form shown with ShowDialog, setting DialogResult closes the form and makes
			// ShowDialog return OK.
			DialogResult=DialogResult.OK;
		}

		private void ErrorForm_Load(object sender, System.EventArgs e)
		{
			try
			{	
				sendCheckBox.Visible=false;
				errorTextBox.Text=_errMsg;
				// An empty error string selects image 0 and the success wording. Any non-empty
				// text selects image 1.
				if (_errMsg !="")
				{
					descLabel.Text="Some errors occured while sending SMS Messages. Please review" +
						" the list of messages for more details";
					imageLabel.Image =descImages.Images[1];
				}
				else
				{
					descLabel.Text="Message successfully sent to all recipients.";
					messageTextBox.Text="All message successfully sent.";
					imageLabel.Image =descImages.Images[0];
				}
				// This assignment overwrites the text set in the success branch above.
				messageTextBox.Text=(_errMsg=="")?"":"Error sending message.\n";
				messageTextBox.Text+="Successfully sent " + _totalSuccess+ ((_totalSuccess==1)?" message" : " messages");
				if (_futureDate!=0)
				{
					// Replace changes every "sent" already in the text, for example "Successfully
					// sent 2 messages" becomes "Successfully scheduled 2 messages". The suffix is
					// appended afterwards, so it keeps "sent".
					messageTextBox.Text=messageTextBox.Text.Replace("sent","scheduled");
					messageTextBox.Text+=" to be sent on " + DateTime.FromOADate(_futureDate).ToString();
				}
				// With 5 total and 3 successes, this appends "2 messages failed.". If
				// TotalMessages was never set it stays 0, the difference is not positive and
				// nothing is added.
				if ((_totalMessages-_totalSuccess)>0)
					messageTextBox.Text+="\n" + (_totalMessages-_totalSuccess)+ " messages failed.\n"
						+ "Please check the error tab for more information.";
			}
			catch(Exception ex)
			{
				// Wraps any failure with the method name as its message and keeps the cause as the
				// inner exception.
				throw new Exception("ErrorForm.ErrorForm_Load",ex);
			}
		}

		/// <summary>
		/// Builds an empty table named StatusTable with a Bitmap Status column and a string Message
		/// column.
		/// </summary>
		private DataTable createTable()
		{
			try
			{
				DataTable  dt=new DataTable  ("StatusTable");
				dt.Columns.Add(new DataColumn("Status",typeof(Bitmap)));
				dt.Columns.Add(new DataColumn("Message",typeof(string)));
				dt.AcceptChanges();
				return dt;
			}
			catch(Exception ex)
			{
				throw new Exception("ErrorForm.createTable",ex);
			}
		}
	}
}
