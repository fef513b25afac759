/*
 * Modal dialog for two groups of settings: proxy connection details on one tab, and on the other
 * an SMS signature plus a marker text after which a message is cut. The Load handler fills each
 * control from RegistryFunctions getters, and okButton_Click writes them back through the matching
 * setters and closes the dialog with OK. Each check box enables or disables the inputs it governs,
 * both in its CheckedChanged handler and once more at load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zentetro.RegistryFunctions;
using Zentetro.ErrorHandling;

namespace Zentetro.OptionsScreen
{
	/// <summary>
	/// Summary description for ProxyForm.
	/// </summary>
	public class ProxyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox proxyAddTBox;
		private System.Windows.Forms.TextBox uidTBox;
		private System.Windows.Forms.TextBox pwdTBox;
		private System.Windows.Forms.Label proxyAddressLabel;
		private System.Windows.Forms.Label uidLabel;
		private System.Windows.Forms.Label pwdLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Label descLabel;
		private System.Windows.Forms.CheckBox proxyCheckBox;
		private System.Windows.Forms.GroupBox proxyGrpBox;
		private System.Windows.Forms.Label portLabel;
		private Zentetro.Controls.MaskedTextBox.MaskedTextBox proxyPortTBox;
		private System.Windows.Forms.TabControl advancedTabs;
		private System.Windows.Forms.TabPage signatureTab;
		private System.Windows.Forms.TabPage proxyTab;
		private System.Windows.Forms.CheckBox signatureCheckBox;
		private System.Windows.Forms.TextBox signatureTextBox;
		// Error Handling
		Zentetro.ErrorHandling.ErrorLog TraceLog;
		private System.Windows.Forms.TextBox removeTxtBox;
		private System.Windows.Forms.CheckBox removeCheckBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent runs before TraceLog is created; if it throws, the empty catch
		/// swallows the exception and TraceLog stays unassigned.
		/// </summary>
		public ProxyForm()
		{
			// Required for Windows Form Designer support
			try
			{
				InitializeComponent();
				TraceLog = new Zentetro.ErrorHandling.ErrorLog();
			}
			catch
			{
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProxyForm));
			this.proxyAddTBox = new System.Windows.Forms.TextBox();
			this.uidTBox = new System.Windows.Forms.TextBox();
			this.pwdTBox = new System.Windows.Forms.TextBox();
			this.proxyAddressLabel = new System.Windows.Forms.Label();
			this.uidLabel = new System.Windows.Forms.Label();
			this.pwdLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.descLabel = new System.Windows.Forms.Label();
			this.proxyCheckBox = new System.Windows.Forms.CheckBox();
			this.proxyGrpBox = new System.Windows.Forms.GroupBox();
			this.proxyPortTBox = new Zentetro.Controls.MaskedTextBox.MaskedTextBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.advancedTabs = new System.Windows.Forms.TabControl();
			this.signatureTab = new System.Windows.Forms.TabPage();
			this.removeCheckBox = new System.Windows.Forms.CheckBox();
			this.signatureCheckBox = new System.Windows.Forms.CheckBox();
			this.signatureTextBox = new System.Windows.Forms.TextBox();
			this.removeTxtBox = new System.Windows.Forms.TextBox();
			this.proxyTab = new System.Windows.Forms.TabPage();
			this.proxyGrpBox.SuspendLayout();
			this.advancedTabs.SuspendLayout();
			this.signatureTab.SuspendLayout();
			this.proxyTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// proxyAddTBox
			// 
			this.proxyAddTBox.Location = new System.Drawing.Point(80, 24);
			this.proxyAddTBox.Name = "proxyAddTBox";
			this.proxyAddTBox.Size = new System.Drawing.Size(168, 20);
			this.proxyAddTBox.TabIndex = 0;
			this.proxyAddTBox.Text = "";
			// 
			// uidTBox
			// 
			this.uidTBox.Location = new System.Drawing.Point(80, 56);
			this.uidTBox.Name = "uidTBox";
			this.uidTBox.Size = new System.Drawing.Size(168, 20);
			this.uidTBox.TabIndex = 2;
			this.uidTBox.Text = "";
			// 
			// pwdTBox
			// 
			this.pwdTBox.Location = new System.Drawing.Point(80, 88);
			this.pwdTBox.Name = "pwdTBox";
			this.pwdTBox.PasswordChar = '*';
			this.pwdTBox.Size = new System.Drawing.Size(168, 20);
			this.pwdTBox.TabIndex = 3;
			this.pwdTBox.Text = "";
			// 
			// proxyAddressLabel
			// 
			this.proxyAddressLabel.Location = new System.Drawing.Point(16, 24);
			this.proxyAddressLabel.Name = "proxyAddressLabel";
			this.proxyAddressLabel.Size = new System.Drawing.Size(64, 23);
			this.proxyAddressLabel.TabIndex = 3;
			this.proxyAddressLabel.Text = "Server:";
			// 
			// uidLabel
			// 
			this.uidLabel.Location = new System.Drawing.Point(16, 56);
			this.uidLabel.Name = "uidLabel";
			this.uidLabel.Size = new System.Drawing.Size(72, 23);
			this.uidLabel.TabIndex = 4;
			this.uidLabel.Text = "User ID:";
			// 
			// pwdLabel
			// 
			this.pwdLabel.Location = new System.Drawing.Point(16, 88);
			this.pwdLabel.Name = "pwdLabel";
			this.pwdLabel.Size = new System.Drawing.Size(72, 23);
			this.pwdLabel.TabIndex = 5;
			this.pwdLabel.Text = "Password:";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(312, 336);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exitButton.Location = new System.Drawing.Point(400, 336);
			this.exitButton.Name = "exitButton";
			this.exitButton.TabIndex = 7;
			this.exitButton.Text = "Exit";
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// descLabel
			// 
			this.descLabel.Location = new System.Drawing.Point(16, 40);
			this.descLabel.Name = "descLabel";
			this.descLabel.Size = new System.Drawing.Size(432, 48);
			this.descLabel.TabIndex = 8;
			this.descLabel.Text = "Your internet connection will automatically be detected. Change these settings o" +
				"nly if you have trouble with the default Connection settings.";
			// 
			// proxyCheckBox
			// 
			this.proxyCheckBox.Location = new System.Drawing.Point(16, 104);
			this.proxyCheckBox.Name = "proxyCheckBox";
			this.proxyCheckBox.Size = new System.Drawing.Size(192, 24);
			this.proxyCheckBox.TabIndex = 1;
			this.proxyCheckBox.Text = "I use a proxy server";
			this.proxyCheckBox.CheckedChanged += new System.EventHandler(this.proxyCheckBox_CheckedChanged);
			// 
			// proxyGrpBox
			// 
			this.proxyGrpBox.Controls.Add(this.proxyPortTBox);
			this.proxyGrpBox.Controls.Add(this.proxyAddressLabel);
			this.proxyGrpBox.Controls.Add(this.proxyAddTBox);
			this.proxyGrpBox.Controls.Add(this.uidTBox);
			this.proxyGrpBox.Controls.Add(this.uidLabel);
			this.proxyGrpBox.Controls.Add(this.pwdTBox);
			this.proxyGrpBox.Controls.Add(this.pwdLabel);
			this.proxyGrpBox.Controls.Add(this.portLabel);
			this.proxyGrpBox.Location = new System.Drawing.Point(16, 136);
			this.proxyGrpBox.Name = "proxyGrpBox";
			this.proxyGrpBox.Size = new System.Drawing.Size(440, 120);
			this.proxyGrpBox.TabIndex = 10;
			this.proxyGrpBox.TabStop = false;
			this.proxyGrpBox.Enter += new System.EventHandler(this.proxyGrpBox_Enter);
			// 
			// proxyPortTBox
			// 
			this.proxyPortTBox.DateOnly = false;
			this.proxyPortTBox.DecimalOnly = false;
			this.proxyPortTBox.DigitOnly = false;
			this.proxyPortTBox.IPAddrOnly = false;
			this.proxyPortTBox.Location = new System.Drawing.Point(328, 24);
			this.proxyPortTBox.Name = "proxyPortTBox";
			this.proxyPortTBox.PhoneWithAreaCode = false;
			this.proxyPortTBox.SSNOnly = false;
			this.proxyPortTBox.TabIndex = 8;
			this.proxyPortTBox.Text = "8080";
			// 
			// portLabel
			// 
			this.portLabel.Location = new System.Drawing.Point(288, 24);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(64, 23);
			this.portLabel.TabIndex = 7;
			this.portLabel.Text = "Port:";
			// 
			// advancedTabs
			// 
			this.advancedTabs.Controls.Add(this.signatureTab);
			this.advancedTabs.Controls.Add(this.proxyTab);
			this.advancedTabs.Location = new System.Drawing.Point(16, 16);
			this.advancedTabs.Name = "advancedTabs";
			this.advancedTabs.SelectedIndex = 0;
			this.advancedTabs.Size = new System.Drawing.Size(480, 296);
			this.advancedTabs.TabIndex = 11;
			// 
			// signatureTab
			// 
			this.signatureTab.Controls.Add(this.removeCheckBox);
			this.signatureTab.Controls.Add(this.signatureCheckBox);
			this.signatureTab.Controls.Add(this.signatureTextBox);
			this.signatureTab.Controls.Add(this.removeTxtBox);
			this.signatureTab.Location = new System.Drawing.Point(4, 22);
			this.signatureTab.Name = "signatureTab";
			this.signatureTab.Size = new System.Drawing.Size(472, 270);
			this.signatureTab.TabIndex = 0;
			this.signatureTab.Text = "Signature Settings";
			// 
			// removeCheckBox
			// 
			this.removeCheckBox.Location = new System.Drawing.Point(16, 104);
			this.removeCheckBox.Name = "removeCheckBox";
			this.removeCheckBox.Size = new System.Drawing.Size(424, 32);
			this.removeCheckBox.TabIndex = 2;
			this.removeCheckBox.Text = "Remove everything after and including the following text when sending an SMS: (Can" +
				" be used to remove email signatures from SMS messages)";
			this.removeCheckBox.CheckedChanged += new System.EventHandler(this.removeCheckBox_CheckedChanged);
			// 
			// signatureCheckBox
			// 
			this.signatureCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.signatureCheckBox.Location = new System.Drawing.Point(16, 24);
			this.signatureCheckBox.Name = "signatureCheckBox";
			this.signatureCheckBox.Size = new System.Drawing.Size(312, 24);
			this.signatureCheckBox.TabIndex = 0;
			this.signatureCheckBox.Text = "Add this signature to the end of my SMS message";
			this.signatureCheckBox.CheckedChanged += new System.EventHandler(this.signatureCheckBox_CheckedChanged);
			// 
			// signatureTextBox
			// 
			this.signatureTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.signatureTextBox.Location = new System.Drawing.Point(16, 56);
			this.signatureTextBox.MaxLength = 160;
			this.signatureTextBox.Name = "signatureTextBox";
			this.signatureTextBox.Size = new System.Drawing.Size(304, 20);
			this.signatureTextBox.TabIndex = 1;
			this.signatureTextBox.Text = "";
			// 
			// removeTxtBox
			// 
			this.removeTxtBox.Location = new System.Drawing.Point(16, 152);
			this.removeTxtBox.MaxLength = 2000;
			this.removeTxtBox.Multiline = true;
			this.removeTxtBox.Name = "removeTxtBox";
			this.removeTxtBox.Size = new System.Drawing.Size(304, 100);
			this.removeTxtBox.TabIndex = 3;
			this.removeTxtBox.Text = "";
			// 
			// proxyTab
			// 
			this.proxyTab.Controls.Add(this.proxyCheckBox);
			this.proxyTab.Controls.Add(this.proxyGrpBox);
			this.proxyTab.Controls.Add(this.descLabel);
			this.proxyTab.Location = new System.Drawing.Point(4, 22);
			this.proxyTab.Name = "proxyTab";
			this.proxyTab.Size = new System.Drawing.Size(472, 270);
			this.proxyTab.TabIndex = 1;
			this.proxyTab.Text = "Proxy Settings";
			// 
			// ProxyForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.exitButton;
			this.ClientSize = new System.Drawing.Size(502, 372);
			this.Controls.Add(this.advancedTabs);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ProxyForm";
			this.Text = "Advanced Options";
			this.Load += new System.EventHandler(this.ProxyForm_Load);
			this.proxyGrpBox.ResumeLayout(false);
			this.advancedTabs.ResumeLayout(false);
			this.signatureTab.ResumeLayout(false);
			this.proxyTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Settings are written one at a time, so if a setter throws, the earlier ones are already
		/// saved. The exception is wrapped with this method's name and rethrown, and DialogResult
		/// is never set, so the dialog stays open.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				#region save proxy settings
				Zentetro.RegistryFunctions.RegistryFunctions.setProxyPwd(pwdTBox.Text.Trim());
				Zentetro.RegistryFunctions.RegistryFunctions.setProxyUid(uidTBox.Text.Trim());
				Zentetro.RegistryFunctions.RegistryFunctions.setProxyAddress(proxyAddTBox.Text.Trim());
				Zentetro.RegistryFunctions.RegistryFunctions.setProxyPort(proxyPortTBox.Text.Trim());
				Zentetro.RegistryFunctions.RegistryFunctions.setUseProxy(proxyCheckBox.Checked);
				#endregion
				#region save signature settings
				// Unlike the other text fields, the signature is saved untrimmed, so leading or
				// trailing spaces are kept.
				Zentetro.RegistryFunctions.RegistryFunctions.setSignature(signatureTextBox.Text);
				Zentetro.RegistryFunctions.RegistryFunctions.setUseSignature(signatureCheckBox.Checked);
				#endregion
				#region save the remove everything after "?" settings
				Zentetro.RegistryFunctions.RegistryFunctions.setRemoveText(this.removeTxtBox.Text.Trim());
				Zentetro.RegistryFunctions.RegistryFunctions.setUseRemoveText(this.removeCheckBox.Checked);
				#endregion
				// okButton has no DialogResult of its own, so this assignment is what closes the
				// modal dialog with OK.
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception err)
			{
				throw new Exception("ProxyForm.okButton_Click", err);
			}
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			// exitButton is also the form's CancelButton and has DialogResult.Cancel set in the
			// designer, so pressing Esc ends with the same result.
			this.DialogResult = DialogResult.Cancel;
		}

		private void proxyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling the group box disables every proxy field inside it, including the port
			// box.
			this.proxyGrpBox.Enabled = proxyCheckBox.Checked;
		}

		private void ProxyForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				#region proxy vars
				proxyCheckBox.Checked = Zentetro.RegistryFunctions.RegistryFunctions.UseProxy();
				uidTBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getProxyUid();
				pwdTBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getProxyPwd();
				proxyAddTBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getProxyAddress();
				// The stored port, if any, overwrites the designer default of 8080 shown in the
				// box.
				proxyPortTBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getProxyPort();
				#endregion

				#region Signature settings
				signatureCheckBox.Checked = Zentetro.RegistryFunctions.RegistryFunctions.UseSignature();
				signatureTextBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getSignature();
				// Set directly because CheckedChanged fires only when the value changes; if the
				// stored flag is false, the check box stays unchecked, its handler never runs, and
				// the text box would otherwise stay enabled.
				signatureTextBox.Enabled = signatureCheckBox.Checked;
				#endregion

				#region remove everyting after "?" settings
				removeCheckBox.Checked = Zentetro.RegistryFunctions.RegistryFunctions.UseRemoveText();
				removeTxtBox.Text = Zentetro.RegistryFunctions.RegistryFunctions.getRemoveText();
				removeTxtBox.Enabled = this.removeCheckBox.Checked;
				#endregion

				// An empty stored port falls back to 8080. For example, on first run getProxyPort
				// may give "" and the box shows 8080 again.
				if(proxyPortTBox.Text == "")
					proxyPortTBox.Text = "8080";
				
				// Applied here for the same reason as the signature box: an unchanged false flag
				// raises no CheckedChanged event.
				proxyGrpBox.Enabled = proxyCheckBox.Checked;

			}//end of try
			catch(Exception err)
			{
				throw new Exception("ProxyForm.ProxyForm_Load", err);
			}//end of catch
		}

		private void connectionLine_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void proxyGrpBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Errors here are logged through TraceLog, not rethrown, so a failure cannot escape the
		/// event handler.
		/// </summary>
		private void signatureCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				signatureTextBox.Enabled = signatureCheckBox.Checked;
			}//end of try
			catch(Exception ex)
			{
				//process error
				TraceLog.ProcessExceptions(ex);
			}//end of catch
		}
		private void removeCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				removeTxtBox.Enabled = this.removeCheckBox.Checked;
			}//end of try
			catch(Exception ex)
			{
				//process error
				TraceLog.ProcessExceptions(ex);
			}//end of catch
		}
	}
}
