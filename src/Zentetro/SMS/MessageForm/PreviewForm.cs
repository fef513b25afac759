/*
 * Lets the user review and adjust an outgoing message before it is sent. The constructor fills the
 * controls from the caller's values and only then joins the change handlers, so each later tick or
 * untick rewrites the text through SMSInterfaceClass or OptimiseFunctions, and the count label
 * follows every edit. The stamp in use is kept in a field because removing or deoptimising needs
 * the exact stamp that was appended. After the dialog closes, the properties return the final text
 * and settings.
 */
using System;
using System.Windows.Forms;
using Zentetro.SMS.InterfaceFunctions;

namespace Zentetro.SMS.MessageForm
{
	/// <summary>
	/// Shows a message before it is sent: the number of recipients, the text with its character
	/// and message counts, and the attachment. The user may switch the signature, time stamp and
	/// optimisation, and edit the text; OK sends, Cancel goes back.
	/// </summary>
	public class PreviewForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label recipientsLabel;
		private System.Windows.Forms.TextBox messageTBox;
		private System.Windows.Forms.Label countLabel;
		private System.Windows.Forms.Label attachmentLabel;
		private System.Windows.Forms.CheckBox signatureCheckBox;
		private System.Windows.Forms.CheckBox timeStampCheckBox;
		private System.Windows.Forms.CheckBox optimiseCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The stamp on the text now; "" when there is none.
		/// </summary>
		private string _timeStamp;

		public PreviewForm(int recipients, string message, bool signature, string timeStamp, bool optimise, string attachment)
		{
			// The controls exist only after InitializeComponent, so every assignment below must
			// follow it.
			InitializeComponent();
			_timeStamp = timeStamp;
			recipientsLabel.Text = "Recipients: " + recipients;
			messageTBox.Text = message;
			// An empty attachment path shows "No attachment"; a path such as a.jpg shows
			// "Attachment: a.jpg".
			attachmentLabel.Text = (attachment == "") ? "No attachment" : "Attachment: " + attachment;
			signatureCheckBox.Checked = signature;
			// The box starts ticked exactly when a non-empty stamp was passed in.
			timeStampCheckBox.Checked = (timeStamp != "");
			optimiseCheckBox.Checked = optimise;
			// Joined after the starting values are set, so that only the user's changes alter the text.
			this.signatureCheckBox.CheckedChanged += new System.EventHandler(this.signatureCheckBox_CheckedChanged);
			this.timeStampCheckBox.CheckedChanged += new System.EventHandler(this.timeStampCheckBox_CheckedChanged);
			this.optimiseCheckBox.CheckedChanged += new System.EventHandler(this.optimiseCheckBox_CheckedChanged);
			this.messageTBox.TextChanged += new System.EventHandler(this.messageTBox_TextChanged);
			// The handlers were joined after the text was set, so the count label is filled here
			// once for the starting text.
			messageTBox_TextChanged(this, EventArgs.Empty);
		}

		#region Properties
		public bool Signature
		{
			get { return signatureCheckBox.Checked; }
		}

		/// <summary>
		/// The stamp passed in if it was kept, a new one if one was added, "" if removed.
		/// </summary>
		public string TimeStamp
		{
			get { return _timeStamp; }
		}

		public bool Optimise
		{
			get { return optimiseCheckBox.Checked; }
		}

		/// <summary>
		/// The text as the user left it.
		/// </summary>
		public string Message
		{
			get { return messageTBox.Text; }
		}
		#endregion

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
			this.recipientsLabel = new System.Windows.Forms.Label();
			this.messageTBox = new System.Windows.Forms.TextBox();
			this.countLabel = new System.Windows.Forms.Label();
			this.attachmentLabel = new System.Windows.Forms.Label();
			this.signatureCheckBox = new System.Windows.Forms.CheckBox();
			this.timeStampCheckBox = new System.Windows.Forms.CheckBox();
			this.optimiseCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// recipientsLabel
			//
			this.recipientsLabel.Location = new System.Drawing.Point(12, 12);
			this.recipientsLabel.Name = "recipientsLabel";
			this.recipientsLabel.Size = new System.Drawing.Size(200, 20);
			//
			// messageTBox
			//
			this.messageTBox.Location = new System.Drawing.Point(12, 36);
			this.messageTBox.MaxLength = 1404;
			this.messageTBox.Multiline = true;
			this.messageTBox.Name = "messageTBox";
			this.messageTBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.messageTBox.Size = new System.Drawing.Size(360, 140);
			this.messageTBox.TabIndex = 0;
			//
			// countLabel
			//
			this.countLabel.Location = new System.Drawing.Point(12, 180);
			this.countLabel.Name = "countLabel";
			this.countLabel.Size = new System.Drawing.Size(360, 20);
			//
			// attachmentLabel
			//
			this.attachmentLabel.Location = new System.Drawing.Point(12, 202);
			this.attachmentLabel.Name = "attachmentLabel";
			this.attachmentLabel.Size = new System.Drawing.Size(360, 20);
			//
			// signatureCheckBox
			//
			this.signatureCheckBox.Location = new System.Drawing.Point(12, 226);
			this.signatureCheckBox.Name = "signatureCheckBox";
			this.signatureCheckBox.Size = new System.Drawing.Size(110, 24);
			this.signatureCheckBox.TabIndex = 1;
			this.signatureCheckBox.Text = "Signature";
			//
			// timeStampCheckBox
			//
			this.timeStampCheckBox.Location = new System.Drawing.Point(128, 226);
			this.timeStampCheckBox.Name = "timeStampCheckBox";
			this.timeStampCheckBox.Size = new System.Drawing.Size(110, 24);
			this.timeStampCheckBox.TabIndex = 2;
			this.timeStampCheckBox.Text = "Time Stamp";
			//
			// optimiseCheckBox
			//
			this.optimiseCheckBox.Location = new System.Drawing.Point(244, 226);
			this.optimiseCheckBox.Name = "optimiseCheckBox";
			this.optimiseCheckBox.Size = new System.Drawing.Size(110, 24);
			this.optimiseCheckBox.TabIndex = 3;
			this.optimiseCheckBox.Text = "Optimise";
			//
			// okButton
			//
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(216, 258);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Text = "Send";
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(297, 258);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			//
			// PreviewForm
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(384, 292);
			this.Controls.Add(this.recipientsLabel);
			this.Controls.Add(this.messageTBox);
			this.Controls.Add(this.countLabel);
			this.Controls.Add(this.attachmentLabel);
			this.Controls.Add(this.signatureCheckBox);
			this.Controls.Add(this.timeStampCheckBox);
			this.Controls.Add(this.optimiseCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EmailSMS Message Preview";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Event Handlers
		private void messageTBox_TextChanged(object sender, System.EventArgs e)
		{
			// Characters is the raw length of the box's text, and Messages is what MessageCounter
			// gives for that text. Both refresh on each keystroke and each time a handler rewrites
			// the text.
			countLabel.Text = "Characters: " + messageTBox.TextLength + "    Messages: " + SMSInterfaceClass.MessageCounter(messageTBox.Text);
		}

		/// <summary>
		/// Adds or removes the signature; a signature that cannot be added leaves the box unticked.
		/// </summary>
		private void signatureCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (signatureCheckBox.Checked)
				{
					string signed = SMSInterfaceClass.AppendSignature(messageTBox.Text);
					// An unchanged text means no signature was added, so the box is unticked again
					// to match the text.
					if (signed == messageTBox.Text)
						signatureCheckBox.Checked = false;
					messageTBox.Text = signed;
				}
				else if (messageTBox.Text.EndsWith("\n" + RegistryFunctions.RegistryFunctions.getSignature()))
					messageTBox.Text = SMSInterfaceClass.RemoveSignature(messageTBox.Text);
			}
			catch (Exception ex)
			{
				// The original error travels as the inner exception, under the handler's name.
				throw new Exception("PreviewForm.signatureCheckBox_CheckedChanged", ex);
			}
		}

		private void timeStampCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (timeStampCheckBox.Checked)
				{
					// A fresh stamp is taken at each tick and kept, so a later untick or
					// deoptimise can find this exact string.
					_timeStamp = DateTime.Now.ToString();
					messageTBox.Text = SMSInterfaceClass.AppendTimeStamp(messageTBox.Text, _timeStamp);
				}
				else
				{
					// The stamp is removed before the field is cleared, since RemoveTimeStamp
					// needs the old value.
					messageTBox.Text = SMSInterfaceClass.RemoveTimeStamp(messageTBox.Text, _timeStamp);
					_timeStamp = "";
				}
			}
			catch (Exception ex)
			{
				throw new Exception("PreviewForm.timeStampCheckBox_CheckedChanged", ex);
			}
		}

		private void optimiseCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (optimiseCheckBox.Checked)
					messageTBox.Text = OptimiseFunctions.OptimiseMessage(messageTBox.Text);
				else
					messageTBox.Text = OptimiseFunctions.DeoptimiseMessage(messageTBox.Text, _timeStamp);
			}
			catch (Exception ex)
			{
				throw new Exception("PreviewForm.optimiseCheckBox_CheckedChanged", ex);
			}
		}
		#endregion
	}
}
