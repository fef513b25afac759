using System;
using System.Windows.Forms;

namespace Zentetro.EmailSmsHelp
{
	/// <summary>
	/// A plain form that DisplayHelp shows and hides at once, so that it has a window handle and
	/// can own the help window.
	/// </summary>
	public class HelpForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpForm()
		{
			InitializeComponent();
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(120, 40);
			this.Name = "HelpForm";
			this.ShowInTaskbar = false;
			this.Text = "EmailSMS Help";
		}
		#endregion
	}
}
