/*
 * Two pickers hold the date and the time separately. ScheduleDate joins them into one value and
 * splits a value back into them.
 */
using System;
using System.Windows.Forms;

namespace Zentetro.SMS.MessageForm
{
	/// <summary>
	/// Asks for the date and time at which a message is to be sent.
	/// </summary>
	public class DateScheduleForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.DateTimePicker datePicker;
		private System.Windows.Forms.DateTimePicker timePicker;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DateScheduleForm()
		{
			InitializeComponent();
			// Set after InitializeComponent because the pickers exist only from then on; the form
			// opens at the current date and time.
			ScheduleDate = DateTime.Now;
		}

		/// <summary>
		/// The chosen date and time, to the minute.
		/// </summary>
		public DateTime ScheduleDate
		{
			// Seconds are dropped: a time of 14:37:52 on the chosen day gives 14:37:00 on that
			// day.
			get { return datePicker.Value.Date.Add(new TimeSpan(timePicker.Value.Hour, timePicker.Value.Minute, 0)); }
			set
			{
				datePicker.Value = value.Date;
				timePicker.Value = value;
			}
		}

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
			this.dateLabel = new System.Windows.Forms.Label();
			this.datePicker = new System.Windows.Forms.DateTimePicker();
			this.timePicker = new System.Windows.Forms.DateTimePicker();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// dateLabel
			//
			this.dateLabel.Location = new System.Drawing.Point(12, 12);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(260, 20);
			this.dateLabel.Text = "Send the message on:";
			//
			// datePicker
			//
			this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Long;
			this.datePicker.Location = new System.Drawing.Point(12, 36);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(170, 20);
			this.datePicker.TabIndex = 0;
			//
			// timePicker
			//
			this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.timePicker.Location = new System.Drawing.Point(188, 36);
			this.timePicker.Name = "timePicker";
			this.timePicker.ShowUpDown = true;
			this.timePicker.Size = new System.Drawing.Size(84, 20);
			this.timePicker.TabIndex = 1;
			//
			// okButton
			//
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(116, 72);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(197, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			//
			// DateScheduleForm
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 106);
			this.Controls.Add(this.dateLabel);
			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.timePicker);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DateScheduleForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schedule Message";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
