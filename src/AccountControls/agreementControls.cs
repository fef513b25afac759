/*
 * A user control that shows a "Terms of Use" text box above two check boxes that are kept opposite
 * to each other. Checking the agree box raises the parameterless AgreeClick event, so a host can
 * react to acceptance.
 */
namespace AccountControls {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for agreementControls.
	/// </summary>
	public class agreementControls : System.Windows.Forms.UserControl {
		private System.Windows.Forms.GroupBox termsGBox;
		private System.Windows.Forms.TextBox termTBox;
		public event AgreeClick_EventHandler AgreeClick;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox agreeCBox;
		private System.Windows.Forms.CheckBox disagreeCBox;

		public agreementControls() {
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
			this.termsGBox = new System.Windows.Forms.GroupBox();
			this.disagreeCBox = new System.Windows.Forms.CheckBox();
			this.agreeCBox = new System.Windows.Forms.CheckBox();
			this.termTBox = new System.Windows.Forms.TextBox();
			this.termsGBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// termsGBox
			// 
			this.termsGBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.disagreeCBox,
																					this.agreeCBox,
																					this.termTBox});
			this.termsGBox.Location = new System.Drawing.Point(16, 16);
			this.termsGBox.Name = "termsGBox";
			this.termsGBox.Size = new System.Drawing.Size(352, 248);
			this.termsGBox.TabIndex = 0;
			this.termsGBox.TabStop = false;
			this.termsGBox.Text = "Terms of Use";
			// 
			// disagreeCBox
			// 
			this.disagreeCBox.Location = new System.Drawing.Point(144, 216);
			this.disagreeCBox.Name = "disagreeCBox";
			this.disagreeCBox.TabIndex = 4;
			this.disagreeCBox.Text = "I Disagree";
			this.disagreeCBox.CheckedChanged += new System.EventHandler(this.disagreeCBox_CheckedChanged);
			// 
			// agreeCBox
			// 
			this.agreeCBox.Location = new System.Drawing.Point(32, 216);
			this.agreeCBox.Name = "agreeCBox";
			this.agreeCBox.TabIndex = 3;
			this.agreeCBox.Text = "I Agree";
			this.agreeCBox.CheckedChanged += new System.EventHandler(this.agreeCBox_CheckedChanged);
			// 
			// termTBox
			// 
			this.termTBox.Location = new System.Drawing.Point(16, 24);
			this.termTBox.Multiline = true;
			this.termTBox.Name = "termTBox";
			this.termTBox.Size = new System.Drawing.Size(320, 184);
			this.termTBox.TabIndex = 2;
			this.termTBox.Text = "";
			// 
			// agreementControls
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.termsGBox});
			this.Name = "agreementControls";
			this.Size = new System.Drawing.Size(400, 328);
			this.termsGBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void agreeCBox_CheckedChanged(object sender, System.EventArgs e) {
			try {
				// Setting the other box fires its handler, which writes back the inverse of this
				// one. That value already matches, so the exchange stops after one round and the
				// boxes end up opposite.
				disagreeCBox.Checked = !agreeCBox.Checked;
				// Raised only when the agree box becomes checked, so the event means agreement. Any
				// exception from a subscriber is swallowed here.
				if (agreeCBox.Checked)
					OnAgreeClick();
			}
			catch {}
		}

		private void disagreeCBox_CheckedChanged(object sender, System.EventArgs e) {
			agreeCBox.Checked = !disagreeCBox.Checked;
		}

		/// <summary>
		/// When no handler is subscribed, AgreeClick is null and nothing is raised.
		/// </summary>
		protected virtual void OnAgreeClick () {
			if (AgreeClick != null) AgreeClick();
		}
	}
}
