/*
 * Shows a modal options dialog that loads messaging settings from the registry in Load, lets the
 * user edit them, and writes them back when OK passes validation. Each constructor makes sure the
 * registry key exists, then enables the reply, message and notification groups and the advanced
 * button only when at least one account is listed. The account manager button repeats that check
 * after its own dialog closes. Two fields steer the notification group: _version set to "express"
 * by the string constructor keeps it disabled, and _advOptions false disables it in Load. The
 * reminder and new-mail checkboxes check the notify number whenever they change and write their
 * importance flags at once; the other values are saved only by the OK handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.RegistryFunctions;
using Zentetro.ErrorHandling;

namespace Zentetro.OptionsScreen
{
	/// <summary>
	/// Options dialog for the EmailSMS settings.
	/// </summary>
	public class optionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList zentetroImages;
		private System.Windows.Forms.Button rcLinkButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.GroupBox accountGroup;
		private System.Windows.Forms.Label accManagerLabel;
		private System.Windows.Forms.Button accManagerButton;
		/// <summary>
		/// Container the designer passes to both image lists; Dispose releases it, and those lists
		/// with it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox previewCheckBox;
		private System.Windows.Forms.Button AdvanceOpButton;
		private System.Windows.Forms.CheckBox optimiseCheckBox;
		private System.Windows.Forms.Button RulesButton;
		private System.Windows.Forms.GroupBox NotificationGBox;
		private System.Windows.Forms.CheckBox ReminderChkBox;
		private System.Windows.Forms.Button ReminderRulesButton;
		private System.Windows.Forms.CheckBox NewMailChkBox;
		private System.Windows.Forms.Button NewMailRulesButton;
		private System.Windows.Forms.ImageList dalvedorImages;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		/// <summary>
		/// Receives logged exceptions; constructors without an ErrorLog parameter create a new one,
		/// the others share the caller's instance.
		/// </summary>
		private Zentetro.ErrorHandling.ErrorLog TraceLog;
		private System.Windows.Forms.RadioButton emailRadioBtn;
		private System.Windows.Forms.RadioButton mobileRadioBtn;
		private System.Windows.Forms.GroupBox replyHandleGroup;
		private System.Windows.Forms.GroupBox messageOptionsGroup;
		/// <summary>
		/// Reply number, capped at 14 characters by the designer; the OK handler validates its
		/// trimmed text only when the mobile reply option is chosen.
		/// </summary>
		private System.Windows.Forms.TextBox replyTxtBox;
		private System.Windows.Forms.Label MailMobileLabel;
		/// <summary>
		/// Number for notifications, also capped at 14 characters; it is filled in Load and checked
		/// by both notification checkbox handlers and by OK.
		/// </summary>
		private System.Windows.Forms.TextBox notifyTxtBox;
		/// <summary>
		/// Defaults to true and is changed only by the bool constructors; Load disables the
		/// notification group when it is false, after a constructor may already have enabled it.
		/// </summary>
		private bool _advOptions = true;
		/// <summary>
		/// Stays empty unless the string constructor receives "express"; each later enable step
		/// skips the notification group while it holds that value.
		/// </summary>
		private string _version = "";

		/// <summary>
		/// Used by Main; with no version or log passed, it creates its own ErrorLog and, when
		/// accounts exist, enables every option group including notifications.
		/// </summary>
		public optionsForm()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				TraceLog = new ErrorLog();
				// The key is created before AccountList is read; with zero accounts the three
				// settings groups and the advanced button are disabled, and any exception leaves
				// the designer defaults in place.
				if(!RegistryFunctions.RegistryFunctions.checkAccountKey())
					RegistryFunctions.RegistryFunctions.createZentetroKey();
				if(RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
				{
					NotificationGBox.Enabled = false;
					replyHandleGroup.Enabled = false;
					messageOptionsGroup.Enabled = false;
					AdvanceOpButton.Enabled = false;
				}
				else
				{
					if(_version != "express")
						NotificationGBox.Enabled = true;
					replyHandleGroup.Enabled = true;
					messageOptionsGroup.Enabled = true;
					AdvanceOpButton.Enabled = true;
				}
			}
			catch{}
		}

		/// <summary>
		/// "express" disables notifications here and is stored, so the account check below and the
		/// one in the account manager handler leave that group off.
		/// </summary>
		public optionsForm(string callingVersion)
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				TraceLog = new ErrorLog();
				if(callingVersion == "express")
				{
					NotificationGBox.Enabled = false;
					_version = callingVersion;
				}
                if(!RegistryFunctions.RegistryFunctions.checkAccountKey())
					RegistryFunctions.RegistryFunctions.createZentetroKey();
				if(RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
				{
					NotificationGBox.Enabled = false;
					replyHandleGroup.Enabled = false;
					messageOptionsGroup.Enabled = false;
					AdvanceOpButton.Enabled = false;
				}
				else
				{
					if(_version != "express")
						NotificationGBox.Enabled = true;
					replyHandleGroup.Enabled = true;
					messageOptionsGroup.Enabled = true;
					AdvanceOpButton.Enabled = true;
				}
			}
			catch{}
		}

        /// <summary>
        /// The flag takes effect only in Load, which runs after this constructor and can disable
        /// the notification group enabled here.
        /// </summary>
        public optionsForm(bool UseAdvancedOptions)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                TraceLog = new ErrorLog();
                _advOptions = UseAdvancedOptions;
                if (!RegistryFunctions.RegistryFunctions.checkAccountKey())
                    RegistryFunctions.RegistryFunctions.createZentetroKey();
                if (RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
                {
                    NotificationGBox.Enabled = false;
                    replyHandleGroup.Enabled = false;
                    messageOptionsGroup.Enabled = false;
                    AdvanceOpButton.Enabled = false;
                }
                else
                {
                    if (_version != "express")
                        NotificationGBox.Enabled = true;
                    replyHandleGroup.Enabled = true;
                    messageOptionsGroup.Enabled = true;
                    AdvanceOpButton.Enabled = true;
                }
            }
            catch { }
        }
        /// <summary>
        /// Same as the bool constructor, but logs to the caller's ErrorLog instead of a new one.
        /// </summary>
        public optionsForm(bool UseAdvancedOptions, ErrorLog oTraceLog)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                TraceLog = oTraceLog;
                _advOptions = UseAdvancedOptions;
                if (!RegistryFunctions.RegistryFunctions.checkAccountKey())
                    RegistryFunctions.RegistryFunctions.createZentetroKey();
                if (RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
                {
                    NotificationGBox.Enabled = false;
                    replyHandleGroup.Enabled = false;
                    messageOptionsGroup.Enabled = false;
                    AdvanceOpButton.Enabled = false;
                }
                else
                {
                    if (_version != "express")
                        NotificationGBox.Enabled = true;
                    replyHandleGroup.Enabled = true;
                    messageOptionsGroup.Enabled = true;
                    AdvanceOpButton.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Uses the caller's ErrorLog and keeps the default flags, so the notification group
        /// follows the account count alone.
        /// </summary>
        public optionsForm(ErrorLog oTraceLog)
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                TraceLog = oTraceLog;
                if (!RegistryFunctions.RegistryFunctions.checkAccountKey())
                    RegistryFunctions.RegistryFunctions.createZentetroKey();
                if (RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
                {
                    NotificationGBox.Enabled = false;
                    replyHandleGroup.Enabled = false;
                    messageOptionsGroup.Enabled = false;
                    AdvanceOpButton.Enabled = false;
                }
                else
                {
                    if (_version != "express")
                        NotificationGBox.Enabled = true;
                    replyHandleGroup.Enabled = true;
                    messageOptionsGroup.Enabled = true;
                    AdvanceOpButton.Enabled = true;
                }
            }
            catch { }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(optionsForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.zentetroImages = new System.Windows.Forms.ImageList(this.components);
			this.rcLinkButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.accountGroup = new System.Windows.Forms.GroupBox();
			this.accManagerButton = new System.Windows.Forms.Button();
			this.accManagerLabel = new System.Windows.Forms.Label();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.replyHandleGroup = new System.Windows.Forms.GroupBox();
			this.mobileRadioBtn = new System.Windows.Forms.RadioButton();
			this.emailRadioBtn = new System.Windows.Forms.RadioButton();
			this.replyTxtBox = new System.Windows.Forms.TextBox();
			this.RulesButton = new System.Windows.Forms.Button();
			this.optimiseCheckBox = new System.Windows.Forms.CheckBox();
			this.messageOptionsGroup = new System.Windows.Forms.GroupBox();
			this.previewCheckBox = new System.Windows.Forms.CheckBox();
			this.AdvanceOpButton = new System.Windows.Forms.Button();
			this.NotificationGBox = new System.Windows.Forms.GroupBox();
			this.MailMobileLabel = new System.Windows.Forms.Label();
			this.notifyTxtBox = new System.Windows.Forms.TextBox();
			this.NewMailRulesButton = new System.Windows.Forms.Button();
			this.NewMailChkBox = new System.Windows.Forms.CheckBox();
			this.ReminderRulesButton = new System.Windows.Forms.Button();
			this.ReminderChkBox = new System.Windows.Forms.CheckBox();
			this.dalvedorImages = new System.Windows.Forms.ImageList(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.accountGroup.SuspendLayout();
			this.replyHandleGroup.SuspendLayout();
			this.messageOptionsGroup.SuspendLayout();
			this.NotificationGBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(408, 64);
			this.panel1.TabIndex = 0;
			// 
			// zentetroImages
			// 
			this.zentetroImages.ImageSize = new System.Drawing.Size(101, 32);
			this.zentetroImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("zentetroImages.ImageStream")));
			this.zentetroImages.TransparentColor = System.Drawing.SystemColors.ActiveCaptionText;
			// 
			// rcLinkButton
			// 
			this.rcLinkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rcLinkButton.ForeColor = System.Drawing.SystemColors.Control;
			this.rcLinkButton.ImageIndex = 0;
			this.rcLinkButton.ImageList = this.zentetroImages;
			this.rcLinkButton.Location = new System.Drawing.Point(16, 512);
			this.rcLinkButton.Name = "rcLinkButton";
			this.rcLinkButton.Size = new System.Drawing.Size(104, 35);
			this.rcLinkButton.TabIndex = 13;
			this.rcLinkButton.TabStop = false;
			this.rcLinkButton.Click += new System.EventHandler(this.rcLinkButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(240, 520);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 14;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exitButton.Location = new System.Drawing.Point(320, 520);
			this.exitButton.Name = "exitButton";
			this.exitButton.TabIndex = 15;
			this.exitButton.Text = "Cancel";
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// accountGroup
			// 
			this.accountGroup.Controls.Add(this.accManagerButton);
			this.accountGroup.Controls.Add(this.accManagerLabel);
			this.accountGroup.Controls.Add(this.pictureBox4);
			this.accountGroup.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.accountGroup.Location = new System.Drawing.Point(8, 72);
			this.accountGroup.Name = "accountGroup";
			this.accountGroup.Size = new System.Drawing.Size(392, 48);
			this.accountGroup.TabIndex = 16;
			this.accountGroup.TabStop = false;
			this.accountGroup.Text = "Account Management";
			// 
			// accManagerButton
			// 
			this.accManagerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.accManagerButton.Location = new System.Drawing.Point(248, 16);
			this.accManagerButton.Name = "accManagerButton";
			this.accManagerButton.Size = new System.Drawing.Size(128, 23);
			this.accManagerButton.TabIndex = 1;
			this.accManagerButton.Text = "EmailSMS Accounts...";
			this.accManagerButton.Click += new System.EventHandler(this.accManagerButton_Click);
			// 
			// accManagerLabel
			// 
			this.accManagerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.accManagerLabel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.accManagerLabel.Location = new System.Drawing.Point(40, 18);
			this.accManagerLabel.Name = "accManagerLabel";
			this.accManagerLabel.Size = new System.Drawing.Size(272, 23);
			this.accManagerLabel.TabIndex = 0;
			this.accManagerLabel.Text = "Create and update EmailSMS accounts";
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(8, 16);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(24, 24);
			this.pictureBox4.TabIndex = 4;
			this.pictureBox4.TabStop = false;
			// 
			// replyHandleGroup
			// 
			this.replyHandleGroup.Controls.Add(this.mobileRadioBtn);
			this.replyHandleGroup.Controls.Add(this.emailRadioBtn);
			this.replyHandleGroup.Controls.Add(this.replyTxtBox);
			this.replyHandleGroup.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)), true);
			this.replyHandleGroup.Location = new System.Drawing.Point(8, 128);
			this.replyHandleGroup.Name = "replyHandleGroup";
			this.replyHandleGroup.Size = new System.Drawing.Size(392, 88);
			this.replyHandleGroup.TabIndex = 17;
			this.replyHandleGroup.TabStop = false;
			this.replyHandleGroup.Text = "Reply Handling";
			this.replyHandleGroup.Enter += new System.EventHandler(this.replyHandleGroup_Enter);
			// 
			// mobileRadioBtn
			// 
			this.mobileRadioBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.mobileRadioBtn.Location = new System.Drawing.Point(48, 56);
			this.mobileRadioBtn.Name = "mobileRadioBtn";
			this.mobileRadioBtn.Size = new System.Drawing.Size(200, 24);
			this.mobileRadioBtn.TabIndex = 7;
			this.mobileRadioBtn.Text = "Send replies to mobile number :";
			this.mobileRadioBtn.CheckedChanged += new System.EventHandler(this.mobileRadioBtn_CheckedChanged);
			// 
			// emailRadioBtn
			// 
			this.emailRadioBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.emailRadioBtn.Location = new System.Drawing.Point(48, 24);
			this.emailRadioBtn.Name = "emailRadioBtn";
			this.emailRadioBtn.Size = new System.Drawing.Size(200, 24);
			this.emailRadioBtn.TabIndex = 6;
			this.emailRadioBtn.Text = "Send replies to me as an E-Mail";
			this.emailRadioBtn.CheckedChanged += new System.EventHandler(this.emailRadioBtn_CheckedChanged);
			// 
			// replyTxtBox
			// 
			this.replyTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.replyTxtBox.Location = new System.Drawing.Point(264, 56);
			this.replyTxtBox.MaxLength = 14;
			this.replyTxtBox.Name = "replyTxtBox";
			this.replyTxtBox.Size = new System.Drawing.Size(112, 20);
			this.replyTxtBox.TabIndex = 5;
			this.replyTxtBox.Text = "";
			// 
			// RulesButton
			// 
			this.RulesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.RulesButton.Location = new System.Drawing.Point(304, 56);
			this.RulesButton.Name = "RulesButton";
			this.RulesButton.Size = new System.Drawing.Size(72, 23);
			this.RulesButton.TabIndex = 3;
			this.RulesButton.Text = "Rules";
			this.RulesButton.Click += new System.EventHandler(this.RulesButton_Click);
			// 
			// optimiseCheckBox
			// 
			this.optimiseCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.optimiseCheckBox.Location = new System.Drawing.Point(40, 56);
			this.optimiseCheckBox.Name = "optimiseCheckBox";
			this.optimiseCheckBox.Size = new System.Drawing.Size(224, 24);
			this.optimiseCheckBox.TabIndex = 2;
			this.optimiseCheckBox.Text = "Optimise SMS Message before sending";
			// 
			// messageOptionsGroup
			// 
			this.messageOptionsGroup.Controls.Add(this.previewCheckBox);
			this.messageOptionsGroup.Controls.Add(this.RulesButton);
			this.messageOptionsGroup.Controls.Add(this.optimiseCheckBox);
			this.messageOptionsGroup.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.messageOptionsGroup.Location = new System.Drawing.Point(8, 368);
			this.messageOptionsGroup.Name = "messageOptionsGroup";
			this.messageOptionsGroup.Size = new System.Drawing.Size(392, 88);
			this.messageOptionsGroup.TabIndex = 18;
			this.messageOptionsGroup.TabStop = false;
			this.messageOptionsGroup.Text = "Message Options";
			// 
			// previewCheckBox
			// 
			this.previewCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.previewCheckBox.Location = new System.Drawing.Point(40, 24);
			this.previewCheckBox.Name = "previewCheckBox";
			this.previewCheckBox.Size = new System.Drawing.Size(280, 24);
			this.previewCheckBox.TabIndex = 0;
			this.previewCheckBox.Text = "Display preview window when sending a message";
			this.previewCheckBox.CheckedChanged += new System.EventHandler(this.previewCheckBox_CheckedChanged);
			// 
			// AdvanceOpButton
			// 
			this.AdvanceOpButton.Location = new System.Drawing.Point(240, 480);
			this.AdvanceOpButton.Name = "AdvanceOpButton";
			this.AdvanceOpButton.Size = new System.Drawing.Size(152, 23);
			this.AdvanceOpButton.TabIndex = 19;
			this.AdvanceOpButton.Text = "Advanced Options";
			this.AdvanceOpButton.Click += new System.EventHandler(this.AdvanceOpButton_Click);
			// 
			// NotificationGBox
			// 
			this.NotificationGBox.Controls.Add(this.MailMobileLabel);
			this.NotificationGBox.Controls.Add(this.notifyTxtBox);
			this.NotificationGBox.Controls.Add(this.NewMailRulesButton);
			this.NotificationGBox.Controls.Add(this.NewMailChkBox);
			this.NotificationGBox.Controls.Add(this.ReminderRulesButton);
			this.NotificationGBox.Controls.Add(this.ReminderChkBox);
			this.NotificationGBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NotificationGBox.Location = new System.Drawing.Point(8, 224);
			this.NotificationGBox.Name = "NotificationGBox";
			this.NotificationGBox.Size = new System.Drawing.Size(392, 136);
			this.NotificationGBox.TabIndex = 20;
			this.NotificationGBox.TabStop = false;
			this.NotificationGBox.Text = "Notification Options for Outlook";
			// 
			// MailMobileLabel
			// 
			this.MailMobileLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MailMobileLabel.Location = new System.Drawing.Point(56, 24);
			this.MailMobileLabel.Name = "MailMobileLabel";
			this.MailMobileLabel.Size = new System.Drawing.Size(200, 24);
			this.MailMobileLabel.TabIndex = 5;
			this.MailMobileLabel.Text = "My Mobile Phone Number : ";
			this.MailMobileLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// notifyTxtBox
			// 
			this.notifyTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.notifyTxtBox.Location = new System.Drawing.Point(264, 24);
			this.notifyTxtBox.MaxLength = 14;
			this.notifyTxtBox.Name = "notifyTxtBox";
			this.notifyTxtBox.Size = new System.Drawing.Size(112, 20);
			this.notifyTxtBox.TabIndex = 4;
			this.notifyTxtBox.Text = "";
			// 
			// NewMailRulesButton
			// 
			this.NewMailRulesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewMailRulesButton.Location = new System.Drawing.Point(304, 96);
			this.NewMailRulesButton.Name = "NewMailRulesButton";
			this.NewMailRulesButton.TabIndex = 3;
			this.NewMailRulesButton.Text = "Rules";
			this.NewMailRulesButton.Click += new System.EventHandler(this.NewMailRulesButton_Click);
			// 
			// NewMailChkBox
			// 
			this.NewMailChkBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.NewMailChkBox.Location = new System.Drawing.Point(40, 96);
			this.NewMailChkBox.Name = "NewMailChkBox";
			this.NewMailChkBox.Size = new System.Drawing.Size(256, 24);
			this.NewMailChkBox.TabIndex = 2;
			this.NewMailChkBox.Text = "Send notification when New Mail arrives";
			this.NewMailChkBox.CheckedChanged += new System.EventHandler(this.NewMailChkBox_CheckedChanged);
			// 
			// ReminderRulesButton
			// 
			this.ReminderRulesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ReminderRulesButton.Location = new System.Drawing.Point(304, 64);
			this.ReminderRulesButton.Name = "ReminderRulesButton";
			this.ReminderRulesButton.TabIndex = 1;
			this.ReminderRulesButton.Text = "Rules";
			this.ReminderRulesButton.Click += new System.EventHandler(this.ReminderRulesButton_Click);
			// 
			// ReminderChkBox
			// 
			this.ReminderChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ReminderChkBox.Location = new System.Drawing.Point(40, 64);
			this.ReminderChkBox.Name = "ReminderChkBox";
			this.ReminderChkBox.Size = new System.Drawing.Size(272, 24);
			this.ReminderChkBox.TabIndex = 0;
			this.ReminderChkBox.Text = "Schedule reminders for Appointments and Tasks";
			this.ReminderChkBox.CheckedChanged += new System.EventHandler(this.ReminderChkBox_CheckedChanged);
			// 
			// dalvedorImages
			// 
			this.dalvedorImages.ImageSize = new System.Drawing.Size(16, 16);
			this.dalvedorImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dalvedorImages.ImageStream")));
			this.dalvedorImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 152);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 21;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(16, 248);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.TabIndex = 22;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.pictureBox3.Location = new System.Drawing.Point(16, 392);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(16, 16);
			this.pictureBox3.TabIndex = 23;
			this.pictureBox3.TabStop = false;
			// 
			// optionsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(406, 556);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.NotificationGBox);
			this.Controls.Add(this.AdvanceOpButton);
			this.Controls.Add(this.messageOptionsGroup);
			this.Controls.Add(this.replyHandleGroup);
			this.Controls.Add(this.accountGroup);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.rcLinkButton);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "optionsForm";
			this.Text = "EmailSMS Options";
			this.Load += new System.EventHandler(this.optionsForm_Load);
			this.accountGroup.ResumeLayout(false);
			this.replyHandleGroup.ResumeLayout(false);
			this.messageOptionsGroup.ResumeLayout(false);
			this.NotificationGBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the dialog with the default constructor, so it has its own log and no version
			// restriction.
			Application.Run(new optionsForm());
		}

		/// <summary>
		/// Opens a web address through the shell; a failure to launch is ignored.
		/// </summary>
		private void rcLinkButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("www.zentetro.example?cn=osmso");
			}
			catch{}
		}

		/// <summary>
		/// Cancel is also this button's designer DialogResult; on a modal form either setting
		/// closes the dialog.
		/// </summary>
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Writes settings only when at least one account exists, then sets OK, which closes a
		/// modal dialog; with no accounts nothing is written but OK is still returned. A validation
		/// failure throws ArgumentException, whose message picks the warning below, and since OK is
		/// never set the dialog stays open for correction.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!RegistryFunctions.RegistryFunctions.checkAccountKey())
					RegistryFunctions.RegistryFunctions.createZentetroKey();

				if(RegistryFunctions.RegistryFunctions.AccountList().Length > 0)
				{
					RegistryFunctions.RegistryFunctions.setUsePreview(this.previewCheckBox.Checked);
					RegistryFunctions.RegistryFunctions.setUseOptimise(this.optimiseCheckBox.Checked);
					
					//use Email reply option
					RegistryFunctions.RegistryFunctions.setUseEmailReply(this.emailRadioBtn.Checked);

					//if mobile reply is used then save the entered reply number
					if(!this.emailRadioBtn.Checked)
						//check if reply string contains illegal chars
						if(RegExFunctions.CheckReplyString(this.replyTxtBox.Text.Trim()))
						{
							// Reached only with the mobile option chosen and text that passes
							// CheckReplyString; otherwise blank text throws "empty" and anything
							// else throws "IllegalChars".
							RegistryFunctions.RegistryFunctions.SetReplyNumber(this.replyTxtBox.Text.Trim());
						}
						else
						{
							//if string is empty
							if(this.replyTxtBox.Text.Trim().Length == 0)
								throw new ArgumentException("empty");
							else
								//else string contains illegal chars
								throw new ArgumentException("IllegalChars");
						}

					// check if either Outlook notification options are selected and notify string is valid
					if(this.ReminderChkBox.Checked || this.NewMailChkBox.Checked)
					{
						// With either notification ticked, the number must pass CheckNotifyString,
						// otherwise "invalid" is thrown before either flag is written.
						if(!RegExFunctions.CheckNotifyString(this.notifyTxtBox.Text.Trim()))
							throw new ArgumentException("invalid");
						else
						{
							RegistryFunctions.RegistryFunctions.setUseNewMailNotification(this.NewMailChkBox.Checked);
							RegistryFunctions.RegistryFunctions.setUseReminderNotification(this.ReminderChkBox.Checked);
						}
					}
					else
					{
						// With both unticked, both flags are saved as false whatever the number
						// holds. Example: both unticked and a blank number writes false and false,
						// passes the blank-allowed check below, and stores an empty number.
						RegistryFunctions.RegistryFunctions.setUseNewMailNotification(false);
						RegistryFunctions.RegistryFunctions.setUseReminderNotification(false);
					}

					// check if notify string is valid; the field may be blank if notifications are not required
					if(!RegExFunctions.CheckNotifyString(this.notifyTxtBox.Text.Trim()) && this.notifyTxtBox.Text.Trim() != "")
						throw new ArgumentException("invalid");

					//save entered notification string
					RegistryFunctions.RegistryFunctions.SetNotifyMobile(this.notifyTxtBox.Text.Trim());
				}
				//set dialog result to OK
				this.DialogResult = DialogResult.OK;
            }
			catch(RegistryException exc)
			{
				// checkAccountKey, createZentetroKey and the setters can raise RegistryException;
				// all of them end up at this one message.
				MessageBox.Show("Unable to locate a valid EmailSMS account, please create a new account in order to set the options");
				// Every RegistryException, whichever registry call raised it, gets the same
				// account message and is logged; DialogResult is not set, so the dialog stays
				// open.
				TraceLog.ProcessExceptions(exc);
			}
			catch(ArgumentException replyExc)
			{
				// The text chosen at the throw sites selects the warning: "empty" and "invalid"
				// have their own, and "IllegalChars" falls through to the allowed-characters
				// message.
				if(replyExc.Message == "empty")
					MessageBox.Show("The Reply Number field cannot be empty.\n\nPlease enter a mobile number or a word!",
									"Invalid Reply Number Entered!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else if(replyExc.Message == "invalid")
					MessageBox.Show("Please enter a valid mobile number for the reminders to be sent to.",
									"Invalid Reminder Number Entered!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					MessageBox.Show("The Reply Number field can only contain the following characters:\n\nThe letters a to z. The letters A to Z. And the digits 0 to 9. \n\nThe special character + can also be used but must be placed at the start of the Reply Number.\n\n\nPlease remove any other characters (including spaces) from the Reply Numbers field.",
									"Invalid Reply Number Entered!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception exc)
			{
				// Any other exception is only logged, and the dialog stays open without a message.
				TraceLog.ProcessExceptions(exc);
			}
		}

		/// <summary>
		/// Runs after construction, so it can override the group states set there. A
		/// RegistryException stops the loading where it occurred, leaving later controls at their
		/// designer state.
		/// </summary>
		private void optionsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				System.IO.Stream s;
				
				// A Distributor value equal to one specific name selects the alternate header
				// gradient; any other value uses the default image.
				if(RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor")
					s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.OptionsScreen.Images.dalvedor_options_gradient.gif");
				else
					s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.OptionsScreen.Images.zentetro_options_gradient.gif");
			
				// The names above must match the embedded resources; a missing one gives a null
				// stream, Image.FromStream then throws, and the general handler logs it.
				this.panel1.BackgroundImage = Image.FromStream(s);

				this.previewCheckBox.Checked = RegistryFunctions.RegistryFunctions.UsePreview();
				this.optimiseCheckBox.Checked = RegistryFunctions.RegistryFunctions.UseOptimise();

				//get notify mobile value first..
				this.notifyTxtBox.Text = RegistryFunctions.RegistryFunctions.GetNotifyNumber();

				//now check if either Reminder or NewMail notification options are selected
				if(this.notifyTxtBox.Text == null || this.notifyTxtBox.Text.Trim() == "")
				{
					// An empty number forces both boxes off, whatever flags are stored.
					this.ReminderChkBox.Checked = false;
					this.NewMailChkBox.Checked = false;
				}
				else
				{
					// The number is loaded before this because ticking a box fires its
					// CheckedChanged handler, which checks notifyTxtBox and would untick the box
					// with a warning if the field did not yet hold a valid number.
					this.ReminderChkBox.Checked = RegistryFunctions.RegistryFunctions.UseReminderNotification();
					this.NewMailChkBox.Checked = RegistryFunctions.RegistryFunctions.UseNewMailNotification();
				}

				// Applied after the flags are loaded, so the stored choices are shown but cannot
				// be changed.
				if(this._advOptions == false)
					this.NotificationGBox.Enabled = false;

				//then check for Email reply
				this.replyTxtBox.Text = RegistryFunctions.RegistryFunctions.getReplyNumber();
				// Ticking a radio button fires its handler, which also sets replyTxtBox.Enabled;
				// the explicit assignments here fix the final state whatever order those events
				// run in.
				if(RegistryFunctions.RegistryFunctions.getUseEmailReply())
				{
					this.emailRadioBtn.Checked = true;
					this.replyTxtBox.Enabled = false;
				}
				else
				{
					this.mobileRadioBtn.Checked = true;
					this.replyTxtBox.Enabled = true;
				}
			}
			catch(RegistryException exc)
			{
				// Resets the stored values to defaults, but the controls are not reloaded from
				// them.
				RegistryFunctions.RegistryFunctions.setDefaultValues();
				TraceLog.ProcessExceptions(exc);
			}
			catch(Exception exc)
			{
				TraceLog.ProcessExceptions(exc);
			}
		}

		/// <summary>
		/// Setting Cancel first asks a modal form to close once this handler returns. Meanwhile the
		/// account manager runs modally, and on OK or Cancel the same account check as the
		/// constructors re-enables or disables the groups.
		/// </summary>
		private void accManagerButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.DialogResult = DialogResult.Cancel;
				AccountForms.AccManForm accForm = new AccountForms.AccManForm();
				accForm.ShowDialog();
				if(accForm.DialogResult == DialogResult.OK || accForm.DialogResult == DialogResult.Cancel)
				{
					if(!RegistryFunctions.RegistryFunctions.checkAccountKey())
						RegistryFunctions.RegistryFunctions.createZentetroKey();
					if(RegistryFunctions.RegistryFunctions.AccountList().Length < 1)
					{
						NotificationGBox.Enabled = false;
						replyHandleGroup.Enabled = false;
						messageOptionsGroup.Enabled = false;
						AdvanceOpButton.Enabled = false;
					}
					else
					{
						if(_version != "express")
							NotificationGBox.Enabled = true;
						replyHandleGroup.Enabled = true;
						messageOptionsGroup.Enabled = true;
						AdvanceOpButton.Enabled = true;
					}
				}
			}
			catch(System.Exception exc)
			{
				this.TraceLog.WriteLine("OptionForm.accManagerButton_Click");
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		private void previewCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
			}
			catch(System.Exception exc)
			{
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		/// <summary>
		/// Opens the advanced options dialog modally; this form reads nothing back from it.
		/// </summary>
		private void AdvanceOpButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				ProxyForm advancedOptions = new ProxyForm();
				advancedOptions.ShowDialog();
			}
			catch(System.Exception exc)
			{
				this.TraceLog.WriteLine("OptionForm.AdvanceButton_Click");
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		private void replyHandleGroup_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Opens the rules dialog in optimise mode with the current notification box states; only
		/// this call passes _version.
		/// </summary>
		private void RulesButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				RulesForm RulesFrm = new RulesForm("optimise", this.ReminderChkBox.Checked, this.NewMailChkBox.Checked, _version);
				RulesFrm.ShowDialog();
				RulesFrm.Close();
				RulesFrm = null;
			}
			catch(System.Exception exc)
			{
				this.TraceLog.WriteLine("OptionForm.AdvanceButton_Click");
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		private void ReminderRulesButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The same dialog in reminder mode, without the version argument.
				RulesForm RulesFrm = new RulesForm("reminder", this.ReminderChkBox.Checked, this.NewMailChkBox.Checked);
				RulesFrm.ShowDialog();
				RulesFrm.Close();
				RulesFrm = null;
			}
			catch(System.Exception exc)
			{
				this.TraceLog.WriteLine("OptionForm.AdvanceButton_Click");
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		private void NewMailRulesButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The new-mail mode of the same dialog.
				RulesForm RulesFrm = new RulesForm("newmail", this.ReminderChkBox.Checked, this.NewMailChkBox.Checked);
				RulesFrm.ShowDialog();
				RulesFrm.Close();
				RulesFrm = null;
			}
			catch(System.Exception exc)
			{
				this.TraceLog.WriteLine("OptionForm.AdvanceButton_Click");
				this.TraceLog.ProcessExceptions(exc);
			}
		}

		/// <summary>
		/// Runs on every change of the box, including changes made in Load. With a valid number the
		/// reminder importance flag is written at once, not on OK, so Cancel keeps it. With an
		/// invalid number a new tick is undone, which re-enters this handler unticked and does
		/// nothing more, then the warning is shown.
		/// </summary>
		private void ReminderChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			string notifyString = "";
			try
			{
				notifyString = notifyTxtBox.Text.Trim();
				if(RegExFunctions.CheckNotifyString(notifyString))
					RegistryFunctions.RegistryFunctions.SetUseReminderImportance(ReminderChkBox.Checked);
				else
					if(ReminderChkBox.Checked)
					{
						this.ReminderChkBox.Checked = false;
						MessageBox.Show("A valid mobile number must be provided in order for reminders to be activated.\nPlease enter a mobile number in the 'My Mobile Phone Number' box above.",
										"Reminders Cannot Be Set!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
			}
			catch{}
		}

		/// <summary>
		/// Mirrors the reminder handler for new mail, writing its importance flag at once when the
		/// number is valid and undoing an invalid tick.
		/// </summary>
		private void NewMailChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			string notifyString = "";

			try
			{
				notifyString = notifyTxtBox.Text.Trim();
				if(RegExFunctions.CheckNotifyString(notifyString))
					RegistryFunctions.RegistryFunctions.SetUseNewMailImportance(NewMailChkBox.Checked);
				else
					if(NewMailChkBox.Checked)
					{
						this.NewMailChkBox.Checked = false;
						MessageBox.Show("A valid mobile number must be provided in order for New Mail Notofication to be activated.\nPlease enter a mobile number in the 'My Mobile Phone Number' box above.",
										"New Mail Notification Cannot Be Set!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
			}
			catch{}
		}

		/// <summary>
		/// Acts only when email becomes selected, copying the mobile button's state into the reply
		/// box's Enabled flag.
		/// </summary>
		private void emailRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.emailRadioBtn.Checked)
					this.replyTxtBox.Enabled = this.mobileRadioBtn.Checked;
			}
			catch{}
		}

		/// <summary>
		/// Enables the reply box when mobile becomes selected; unticking is left to the email
		/// handler.
		/// </summary>
		private void mobileRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.mobileRadioBtn.Checked)
					this.replyTxtBox.Enabled = this.mobileRadioBtn.Checked;
			}
			catch{}
		}
	}
}
