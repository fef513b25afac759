/*
 * Shows a countdown before SMS notifications go out and reports the user's choice through
 * DialogResult. Load sets a 30-second count and starts a one-second timer. Each tick lowers the
 * count and refreshes the label, and the tick after the count reaches zero sets OK. The Cancel
 * button stops the timer and sets Cancel; it is also the form's accept and cancel button, so Enter
 * and Escape both press it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zentetro.ErrorHandling;

namespace Zentetro.SMS.InterfaceFunctions
{
	/// <summary>
	/// Countdown dialog shown before SMS notifications are sent.
	/// </summary>
	public class NotificationSendForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.Label CounterLabel;
		private System.Windows.Forms.Timer CountDownTimer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Seconds left before the form returns OK; Load sets it to 30 and each tick lowers it by
		/// one.
		/// </summary>
		private int _counter = 0;
		private System.Windows.Forms.Button ExitButton;

		public NotificationSendForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			BringToFront();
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
			this.ExitButton = new System.Windows.Forms.Button();
			this.MainLabel = new System.Windows.Forms.Label();
			this.CounterLabel = new System.Windows.Forms.Label();
			this.CountDownTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ExitButton
			// 
			this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ExitButton.Location = new System.Drawing.Point(104, 152);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(96, 24);
			this.ExitButton.TabIndex = 0;
			this.ExitButton.Text = "Cancel";
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// MainLabel
			// 
			this.MainLabel.Location = new System.Drawing.Point(16, 16);
			this.MainLabel.Name = "MainLabel";
			this.MainLabel.Size = new System.Drawing.Size(288, 64);
			this.MainLabel.TabIndex = 1;
			this.MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CounterLabel
			// 
			this.CounterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CounterLabel.Location = new System.Drawing.Point(16, 96);
			this.CounterLabel.Name = "CounterLabel";
			this.CounterLabel.Size = new System.Drawing.Size(288, 32);
			this.CounterLabel.TabIndex = 2;
			this.CounterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CountDownTimer
			// 
			this.CountDownTimer.Interval = 1000;
			// 
			// NotificationSendForm
			// 
			this.AcceptButton = this.ExitButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ExitButton;
			this.ClientSize = new System.Drawing.Size(314, 198);
			this.Controls.Add(this.CounterLabel);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.ExitButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "NotificationSendForm";
			this.Text = "Send Reminder SMS";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.NotificationSendForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void NotificationSendForm_Load(object sender, System.EventArgs e)
		{
			CountDownTimer.Tick += new System.EventHandler(TimerTick);
			CountDownTimer.Start();
			_counter = 30;
			MainLabel.Text = "One or more SMS notifications are about to be sent.\n\n";
			MainLabel.Text += "The arrival of new e-mail or the display of a reminder ";
			MainLabel.Text += "has generated the notifications.\n\n\n";
			MainLabel.Text += "Click Cancel if you do not want to send the SMS notifications.";
			CounterLabel.Text = "SMS notification will be sent in ";
			CounterLabel.Text += _counter.ToString() + " seconds";


		}
		private void TimerTick(object sender, System.EventArgs e)
		{
			try
			{
				// Starting from 30, the label counts down from 29 to 0, and only the following
				// tick sets OK, so OK comes about 31 seconds after Load.
				if( _counter > 0 )
				{
					_counter--;
					CounterLabel.Text = "SMS notification will be sent in ";
					CounterLabel.Text += _counter.ToString() + " seconds";
				}
				else {DialogResult = DialogResult.OK;}
			}
			catch (Exception ex)
			{
				TraceHandling.AppendText("Zentetro.SMS.InterfaceFunctions.ReminderSendForm.TimerTick");
				TraceHandling.ProcessException(ex);
			}
		}

		private void ExitButton_Click(object sender, System.EventArgs e)
		{
			CountDownTimer.Stop();
			DialogResult = DialogResult.Cancel;

		}
	//----------------------------------------------
	}
}
