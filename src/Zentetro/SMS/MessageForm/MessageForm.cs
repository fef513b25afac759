/*
 * Hosts the compose window that sends a text to picked contacts or to a stored broadcast group, as
 * SMS or, when a media file is attached, as MMS. The constructors call InitializeComponent before
 * Initialise, which builds the send helpers and hooks their completion events and the message
 * box's TextChanged handler. The Load handler then applies registry preferences. The Send button
 * turns the chosen tab's input into a recipient list and settings on the SMS or MMS helper, then
 * SMSLogin checks the account, may show a preview, and starts delivery. The completion handlers
 * clear the form afterwards.
 */
namespace Zentetro.SMS.MessageForm
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Zentetro.SMS.Send;
	using Zentetro.ContactsForm;
	using Zentetro.SMS.InterfaceFunctions;
	using Zentetro.AccountForms;
	using Zentetro.ErrorHandling;
	using Zentetro.RegistryFunctions;
	using Zentetro.EmailSmsHelp;
	using Zentetro.OptionsScreen;

	/// <summary>
	/// Summary description for MessageForm.
	/// </summary>
	public class MessageForm :  System.Windows.Forms.Form
	{
		#region Win32
		/// <summary>
		/// Win32 import that brings the window with the given handle to the front, with the handle
		/// passed as an int.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint="SetForegroundWindow")]
		public static extern int SetForegroundWindow(int hwnd); 
		#endregion

		#region Private Members
		/// <summary>
		/// Free-text recipient entry on the Messaging tab, where entries are separated by commas or
		/// semicolons.
		/// </summary>
		private System.Windows.Forms.TextBox recipientTBox;
		private System.Windows.Forms.Button toButton;
		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.Button exitbutton;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem editMenu;
		private System.Windows.Forms.MenuItem helpMenu;
		private System.Windows.Forms.MenuItem cutMenuItem;
		private System.Windows.Forms.MenuItem copyMenuItem;
		private System.Windows.Forms.MenuItem pasteMenuItem;
		private System.Windows.Forms.ToolTip toolTipControl;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Recipients keyed by their text. On the Messaging tab it is kept in step with
		/// recipientTBox, and for a broadcast it holds one entry whose key and value are both the
		/// group name.
		/// </summary>
		private System.Collections.SortedList recipientList;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel sbarPanelCount;
		private System.Windows.Forms.StatusBarPanel sbarPanelMsg;
		private System.Windows.Forms.ImageList zentetroImages;
		private System.Windows.Forms.CheckBox scheduleCheckBox;
		/// <summary>
		/// Loaded from resources like zentetroImages, but only zentetroImages is assigned to a
		/// button here.
		/// </summary>
		private System.Windows.Forms.ImageList dalvedorImages;
		private System.Windows.Forms.Button rcLinkButton;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button sigButton;
		private System.Windows.Forms.Button timeStampButton;
		/// <summary>
		/// The message body, capped at 1404 characters both by MaxLength and by SMSTextChanged,
		/// which also catches pasted text.
		/// </summary>
		private System.Windows.Forms.RichTextBox messageTBox;
		private System.Windows.Forms.StatusBarPanel errorPanel;
private System.Windows.Forms.Button optimiseButton;
		/// <summary>
		/// Created in Initialise, while the form itself calls only the static members of
		/// SMSInterfaceClass.
		/// </summary>
		private SMSInterfaceClass smsIFace;
		/// <summary>
		/// Performs SMS delivery and raises SMSMessageComplete, which smsComplete handles.
		/// </summary>
		private SMSFunctions sendsms;
		/// <summary>
		/// The MMS counterpart of sendsms, used whenever lblAttachment holds a file path.
		/// </summary>
		private MMSFunctions sendMMS;
		/// <summary>
		/// The exact stamp text that was appended, so that it can be removed again, and empty when
		/// the body carries no stamp.
		/// </summary>
		private string _timeStamp = "";
		/// <summary>
		/// True while the registry signature is appended to the message body.
		/// </summary>
		private bool	_signature;
		/// <summary>
		/// True while the body is in optimised form, which also makes the send path optimise the
		/// text again.
		/// </summary>
		private bool _optimise = false;
		/// <summary>
		/// Set at construction, so the schedule dialog is pre-filled only once a later date has
		/// been picked.
		/// </summary>
		private System.DateTime _scheduleDate = DateTime.Now;
		private System.Windows.Forms.Panel TitlePanel;
		private System.Windows.Forms.Button btnAttachMMS;
		/// <summary>
		/// Its Text is the attachment path, and an empty Text is what selects SMS rather than MMS
		/// throughout the form.
		/// </summary>
		private System.Windows.Forms.Label lblAttachment;
		private System.Windows.Forms.Button btnClearMMS;
		private System.Windows.Forms.TabControl tabContacts;
		private System.Windows.Forms.TabPage tabBroadcast;
		private System.Windows.Forms.Button btnGroups;
		/// <summary>
		/// Holds either the formatted group entries built by btnGroups_Click or one of several
		/// fixed prompt strings that sendButton_Click rejects as "no group".
		/// </summary>
		private System.Windows.Forms.ComboBox cboGroups;
		private System.Windows.Forms.TabPage tabMessaging;
		private System.Windows.Forms.Button btnEditGroups;
		private System.Windows.Forms.MenuItem menuTestConn;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuSettings;
		/// <summary>
		/// Backing field for SMSMessage, holding the text that will be handed to the send helpers.
		/// </summary>
		private string _smsMsg = "";
		private ErrorLog TraceLog;
		/// <summary>
		/// Set to "express" only by the string constructor, and it makes the contact picker open in
		/// its "express" mode.
		/// </summary>
		private string _version = "";
		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor, used by Main, which leaves _version empty and the Messaging tab
		/// selected.
		/// </summary>
		public MessageForm()
		{
			InitializeComponent();
			// Must follow InitializeComponent because it subscribes to events on messageTBox.
			Initialise();
		}

		/// <summary>
		/// Anything other than "express" or "broadcast" just gives a plain form. Any exception
		/// during setup is swallowed, so the form may come up partly initialised.
		/// </summary>
		public MessageForm(string callingVersion)
		{
			try
			{
				InitializeComponent();
				Initialise();

				if (callingVersion == "express")
					_version = callingVersion;
				// Opening on the Broadcast tab means sendButton_Click takes the group path.
				if (callingVersion == "broadcast")
					tabContacts.SelectedTab = tabBroadcast;
			}
			catch {}
		}
		
			#region Private Methods
		/// <summary>
		/// Creates the logger first so the catch blocks below can use it, then the send helpers and
		/// recipient list, and then wires the completion and text-change events. Failures are
		/// logged, not rethrown.
		/// </summary>
		private void Initialise()
		{
			try
			{				
				TraceLog = new ErrorLog();

				//Instantiate SMSFunctions Class
				sendsms = new SMSFunctions();
				sendMMS = new MMSFunctions();
				
				// Instantiate SMSInterfaceClass
				smsIFace = new SMSInterfaceClass();

				recipientList = new SortedList();				
				
				//subscribe to the SMSMessageComplete event
				sendsms.SMSMessageComplete +=new SendSMSComplete(smsComplete);
				// Both completion handlers clear the form only when the status they receive is
				// true.
				sendMMS.MMSMessageComplete +=new SendMMSComplete(mmsComplete);
				
				//subscribe to the text change event
				messageTBox.TextChanged +=new EventHandler(SMSTextChanged);
			}
			catch (SMSExceptions sExc)
			{
				TraceLog.ProcessExceptions(sExc);
			}
			catch (Exception e)
			{				
				TraceLog.ProcessExceptions(e);
			}

		}
		#endregion
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the form with the default constructor, so _version is empty and the Messaging
			// tab is selected.
			Application.Run(new MessageForm());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes only the designer container, which owns the tooltip and image lists, when
			// called from Dispose rather than from the finaliser.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageForm));
			this.recipientTBox = new System.Windows.Forms.TextBox();
			this.toButton = new System.Windows.Forms.Button();
			this.sendButton = new System.Windows.Forms.Button();
			this.exitbutton = new System.Windows.Forms.Button();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.editMenu = new System.Windows.Forms.MenuItem();
			this.cutMenuItem = new System.Windows.Forms.MenuItem();
			this.copyMenuItem = new System.Windows.Forms.MenuItem();
			this.pasteMenuItem = new System.Windows.Forms.MenuItem();
			this.menuSettings = new System.Windows.Forms.MenuItem();
			this.menuTestConn = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.helpMenu = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.toolTipControl = new System.Windows.Forms.ToolTip(this.components);
			this.btnAttachMMS = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.sbarPanelMsg = new System.Windows.Forms.StatusBarPanel();
			this.sbarPanelCount = new System.Windows.Forms.StatusBarPanel();
			this.errorPanel = new System.Windows.Forms.StatusBarPanel();
			this.zentetroImages = new System.Windows.Forms.ImageList(this.components);
			this.scheduleCheckBox = new System.Windows.Forms.CheckBox();
			this.dalvedorImages = new System.Windows.Forms.ImageList(this.components);
			this.rcLinkButton = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.optimiseButton = new System.Windows.Forms.Button();
			this.timeStampButton = new System.Windows.Forms.Button();
			this.sigButton = new System.Windows.Forms.Button();
			this.messageTBox = new System.Windows.Forms.RichTextBox();
			this.TitlePanel = new System.Windows.Forms.Panel();
			this.lblAttachment = new System.Windows.Forms.Label();
			this.btnClearMMS = new System.Windows.Forms.Button();
			this.tabContacts = new System.Windows.Forms.TabControl();
			this.tabMessaging = new System.Windows.Forms.TabPage();
			this.tabBroadcast = new System.Windows.Forms.TabPage();
			this.btnEditGroups = new System.Windows.Forms.Button();
			this.btnGroups = new System.Windows.Forms.Button();
			this.cboGroups = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.sbarPanelMsg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbarPanelCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorPanel)).BeginInit();
			this.panel2.SuspendLayout();
			this.tabContacts.SuspendLayout();
			this.tabMessaging.SuspendLayout();
			this.tabBroadcast.SuspendLayout();
			this.SuspendLayout();
			// 
			// recipientTBox
			// 
			this.recipientTBox.Location = new System.Drawing.Point(88, 24);
			this.recipientTBox.Name = "recipientTBox";
			this.recipientTBox.Size = new System.Drawing.Size(352, 20);
			this.recipientTBox.TabIndex = 0;
			this.recipientTBox.Text = "";
			this.toolTipControl.SetToolTip(this.recipientTBox, "Selected recipients for SMS Message");
			// 
			// toButton
			// 
			this.toButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.toButton.Image = ((System.Drawing.Image)(resources.GetObject("toButton.Image")));
			this.toButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toButton.Location = new System.Drawing.Point(8, 24);
			this.toButton.Name = "toButton";
			this.toButton.Size = new System.Drawing.Size(72, 23);
			this.toButton.TabIndex = 0;
			this.toButton.TabStop = false;
			this.toButton.Text = "To...";
			this.toButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTipControl.SetToolTip(this.toButton, "Select recipients from your contacts list");
			this.toButton.Click += new System.EventHandler(this.toButton_Click);
			// 
			// sendButton
			// 
			this.sendButton.Location = new System.Drawing.Point(264, 440);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(78, 23);
			this.sendButton.TabIndex = 2;
			this.sendButton.Text = "Send";
			this.toolTipControl.SetToolTip(this.sendButton, "Send message to selected recipients");
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// exitbutton
			// 
			this.exitbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exitbutton.Location = new System.Drawing.Point(384, 440);
			this.exitbutton.Name = "exitbutton";
			this.exitbutton.TabIndex = 3;
			this.exitbutton.Text = "Close";
			this.toolTipControl.SetToolTip(this.exitbutton, "Exit without sending message.");
			this.exitbutton.Click += new System.EventHandler(this.exitbutton_Click);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.editMenu,
																					 this.menuSettings,
																					 this.helpMenu});
			// 
			// editMenu
			// 
			this.editMenu.Index = 0;
			this.editMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.cutMenuItem,
																					 this.copyMenuItem,
																					 this.pasteMenuItem});
			this.editMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.editMenu.Text = "&Edit";
			// 
			// cutMenuItem
			// 
			this.cutMenuItem.Index = 0;
			this.cutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cutMenuItem.Text = "Cu&t";
			this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
			// 
			// copyMenuItem
			// 
			this.copyMenuItem.Index = 1;
			this.copyMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.copyMenuItem.Text = "&Copy";
			this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
			// 
			// pasteMenuItem
			// 
			this.pasteMenuItem.Index = 2;
			this.pasteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.pasteMenuItem.Text = "&Paste";
			this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
			// 
			// menuSettings
			// 
			this.menuSettings.Index = 1;
			this.menuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuTestConn,
																						 this.menuOptions});
			this.menuSettings.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuSettings.ShowShortcut = false;
			this.menuSettings.Text = "&Settings";
			// 
			// menuTestConn
			// 
			this.menuTestConn.Index = 0;
			this.menuTestConn.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.menuTestConn.Text = "&Test Connection...";
			this.menuTestConn.Click += new System.EventHandler(this.menuTestConn_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.Index = 1;
			this.menuOptions.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuOptions.Text = "&Options...";
			this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
			// 
			// helpMenu
			// 
			this.helpMenu.Index = 2;
			this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.helpMenuItem,
																					 this.aboutMenuItem});
			this.helpMenu.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.helpMenu.Text = "&Help";
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 0;
			this.helpMenuItem.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.helpMenuItem.Text = "&Help";
			this.helpMenuItem.Click += new System.EventHandler(this.helpMenuItem_Click);
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 1;
			this.aboutMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.aboutMenuItem.Text = "&About";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// btnAttachMMS
			// 
			this.btnAttachMMS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAttachMMS.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachMMS.Image")));
			this.btnAttachMMS.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnAttachMMS.Location = new System.Drawing.Point(20, 176);
			this.btnAttachMMS.Name = "btnAttachMMS";
			this.btnAttachMMS.Size = new System.Drawing.Size(72, 23);
			this.btnAttachMMS.TabIndex = 14;
			this.btnAttachMMS.Text = "MMS...";
			this.btnAttachMMS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTipControl.SetToolTip(this.btnAttachMMS, "Attach media to message to form MMS");
			this.btnAttachMMS.Click += new System.EventHandler(this.browseMMS);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 477);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.sbarPanelMsg,
																						 this.sbarPanelCount,
																						 this.errorPanel});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(474, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 7;
			// 
			// sbarPanelMsg
			// 
			this.sbarPanelMsg.Text = "Messages: 0";
			this.sbarPanelMsg.ToolTipText = "Determine if the signature is applied";
			this.sbarPanelMsg.Width = 90;
			// 
			// sbarPanelCount
			// 
			this.sbarPanelCount.Text = "Characters: 0";
			this.sbarPanelCount.ToolTipText = "The number of characters in the current message";
			this.sbarPanelCount.Width = 90;
			// 
			// errorPanel
			// 
			this.errorPanel.Width = 300;
			// 
			// zentetroImages
			// 
			this.zentetroImages.ImageSize = new System.Drawing.Size(101, 32);
			this.zentetroImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("zentetroImages.ImageStream")));
			this.zentetroImages.TransparentColor = System.Drawing.SystemColors.ActiveCaptionText;
			// 
			// scheduleCheckBox
			// 
			this.scheduleCheckBox.Location = new System.Drawing.Point(208, 400);
			this.scheduleCheckBox.Name = "scheduleCheckBox";
			this.scheduleCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.scheduleCheckBox.Size = new System.Drawing.Size(256, 24);
			this.scheduleCheckBox.TabIndex = 10;
			this.scheduleCheckBox.TabStop = false;
			this.scheduleCheckBox.Text = "Schedule Delivery (SMS Messages Only)";
			this.scheduleCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.scheduleCheckBox.CheckedChanged += new System.EventHandler(this.scheduleCheckBox_CheckedChanged);
			// 
			// dalvedorImages
			// 
			this.dalvedorImages.ImageSize = new System.Drawing.Size(70, 32);
			this.dalvedorImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dalvedorImages.ImageStream")));
			this.dalvedorImages.TransparentColor = System.Drawing.SystemColors.HighlightText;
			// 
			// rcLinkButton
			// 
			this.rcLinkButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rcLinkButton.ForeColor = System.Drawing.SystemColors.Control;
			this.rcLinkButton.ImageIndex = 0;
			this.rcLinkButton.ImageList = this.zentetroImages;
			this.rcLinkButton.Location = new System.Drawing.Point(16, 416);
			this.rcLinkButton.Name = "rcLinkButton";
			this.rcLinkButton.Size = new System.Drawing.Size(104, 35);
			this.rcLinkButton.TabIndex = 11;
			this.rcLinkButton.TabStop = false;
			this.rcLinkButton.Click += new System.EventHandler(this.rcLinkButton_Click);
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.Add(this.optimiseButton);
			this.panel2.Controls.Add(this.timeStampButton);
			this.panel2.Controls.Add(this.sigButton);
			this.panel2.Location = new System.Drawing.Point(8, 208);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(456, 24);
			this.panel2.TabIndex = 12;
			// 
			// optimiseButton
			// 
			this.optimiseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.optimiseButton.Image = ((System.Drawing.Image)(resources.GetObject("optimiseButton.Image")));
			this.optimiseButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.optimiseButton.Location = new System.Drawing.Point(200, 0);
			this.optimiseButton.Name = "optimiseButton";
			this.optimiseButton.Size = new System.Drawing.Size(100, 21);
			this.optimiseButton.TabIndex = 0;
			this.optimiseButton.TabStop = false;
			this.optimiseButton.Text = " Optimise";
			this.optimiseButton.Click += new System.EventHandler(this.optimiseButton_Click);
			// 
			// timeStampButton
			// 
			this.timeStampButton.BackColor = System.Drawing.SystemColors.Control;
			this.timeStampButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.timeStampButton.Image = ((System.Drawing.Image)(resources.GetObject("timeStampButton.Image")));
			this.timeStampButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.timeStampButton.Location = new System.Drawing.Point(100, 0);
			this.timeStampButton.Name = "timeStampButton";
			this.timeStampButton.Size = new System.Drawing.Size(100, 21);
			this.timeStampButton.TabIndex = 0;
			this.timeStampButton.TabStop = false;
			this.timeStampButton.Text = "    Time Stamp";
			this.timeStampButton.Click += new System.EventHandler(this.timeStampButton_Click);
			// 
			// sigButton
			// 
			this.sigButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.sigButton.Image = ((System.Drawing.Image)(resources.GetObject("sigButton.Image")));
			this.sigButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sigButton.Location = new System.Drawing.Point(0, 0);
			this.sigButton.Name = "sigButton";
			this.sigButton.Size = new System.Drawing.Size(100, 21);
			this.sigButton.TabIndex = 0;
			this.sigButton.TabStop = false;
			this.sigButton.Text = "Signature";
			this.sigButton.Click += new System.EventHandler(this.sigButton_Click);
			// 
			// messageTBox
			// 
			this.messageTBox.Location = new System.Drawing.Point(8, 232);
			this.messageTBox.MaxLength = 1404;
			this.messageTBox.Name = "messageTBox";
			this.messageTBox.Size = new System.Drawing.Size(456, 160);
			this.messageTBox.TabIndex = 1;
			this.messageTBox.Text = "";
			// 
			// TitlePanel
			// 
			this.TitlePanel.Location = new System.Drawing.Point(0, 0);
			this.TitlePanel.Name = "TitlePanel";
			this.TitlePanel.Size = new System.Drawing.Size(480, 64);
			this.TitlePanel.TabIndex = 13;
			// 
			// lblAttachment
			// 
			this.lblAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAttachment.ForeColor = System.Drawing.Color.Blue;
			this.lblAttachment.Location = new System.Drawing.Point(104, 176);
			this.lblAttachment.Name = "lblAttachment";
			this.lblAttachment.Size = new System.Drawing.Size(272, 23);
			this.lblAttachment.TabIndex = 15;
			this.lblAttachment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnClearMMS
			// 
			this.btnClearMMS.Location = new System.Drawing.Point(380, 176);
			this.btnClearMMS.Name = "btnClearMMS";
			this.btnClearMMS.Size = new System.Drawing.Size(72, 23);
			this.btnClearMMS.TabIndex = 16;
			this.btnClearMMS.Text = "Clear MMS";
			this.btnClearMMS.Click += new System.EventHandler(this.clearMMS);
			// 
			// tabContacts
			// 
			this.tabContacts.Controls.Add(this.tabMessaging);
			this.tabContacts.Controls.Add(this.tabBroadcast);
			this.tabContacts.Location = new System.Drawing.Point(8, 72);
			this.tabContacts.Name = "tabContacts";
			this.tabContacts.SelectedIndex = 0;
			this.tabContacts.Size = new System.Drawing.Size(456, 88);
			this.tabContacts.TabIndex = 17;
			// 
			// tabMessaging
			// 
			this.tabMessaging.Controls.Add(this.toButton);
			this.tabMessaging.Controls.Add(this.recipientTBox);
			this.tabMessaging.Location = new System.Drawing.Point(4, 22);
			this.tabMessaging.Name = "tabMessaging";
			this.tabMessaging.Size = new System.Drawing.Size(448, 62);
			this.tabMessaging.TabIndex = 0;
			this.tabMessaging.Text = "Messaging";
			// 
			// tabBroadcast
			// 
			this.tabBroadcast.Controls.Add(this.btnEditGroups);
			this.tabBroadcast.Controls.Add(this.btnGroups);
			this.tabBroadcast.Controls.Add(this.cboGroups);
			this.tabBroadcast.Location = new System.Drawing.Point(4, 22);
			this.tabBroadcast.Name = "tabBroadcast";
			this.tabBroadcast.Size = new System.Drawing.Size(448, 62);
			this.tabBroadcast.TabIndex = 1;
			this.tabBroadcast.Text = "Broadcast Messaging";
			// 
			// btnEditGroups
			// 
			this.btnEditGroups.Location = new System.Drawing.Point(344, 24);
			this.btnEditGroups.Name = "btnEditGroups";
			this.btnEditGroups.Size = new System.Drawing.Size(96, 23);
			this.btnEditGroups.TabIndex = 1;
			this.btnEditGroups.Text = "Edit Groups...";
			this.btnEditGroups.Click += new System.EventHandler(this.btnEditGroups_Click);
			// 
			// btnGroups
			// 
			this.btnGroups.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGroups.Image = ((System.Drawing.Image)(resources.GetObject("btnGroups.Image")));
			this.btnGroups.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnGroups.Location = new System.Drawing.Point(8, 24);
			this.btnGroups.Name = "btnGroups";
			this.btnGroups.Size = new System.Drawing.Size(72, 23);
			this.btnGroups.TabIndex = 0;
			this.btnGroups.Text = "Groups...";
			this.btnGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnGroups.Click += new System.EventHandler(this.btnGroups_Click);
			// 
			// cboGroups
			// 
			this.cboGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroups.Location = new System.Drawing.Point(88, 24);
			this.cboGroups.MaxDropDownItems = 30;
			this.cboGroups.Name = "cboGroups";
			this.cboGroups.Size = new System.Drawing.Size(248, 21);
			this.cboGroups.TabIndex = 0;
			// 
			// MessageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 499);
			this.Controls.Add(this.tabContacts);
			this.Controls.Add(this.TitlePanel);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.scheduleCheckBox);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.exitbutton);
			this.Controls.Add(this.sendButton);
			this.Controls.Add(this.rcLinkButton);
			this.Controls.Add(this.messageTBox);
			this.Controls.Add(this.lblAttachment);
			this.Controls.Add(this.btnClearMMS);
			this.Controls.Add(this.btnAttachMMS);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MessageForm";
			this.Text = "EmailSMS Compose Message";
			this.Load += new System.EventHandler(this.MessageForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.sbarPanelMsg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbarPanelCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorPanel)).EndInit();
			this.panel2.ResumeLayout(false);
			this.tabContacts.ResumeLayout(false);
			this.tabMessaging.ResumeLayout(false);
			this.tabBroadcast.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Wraps _smsMsg, and SMSLogin reads it for the preview and writes the final body back into
		/// it.
		/// </summary>
		private string SMSMessage
		{
			get {return _smsMsg;}
			set {_smsMsg = value;}
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// Handles the Load event for the form
		/// CHANGE - 27/5/2004 Version 2.3
		/// use OnLoad instead of constructors as OnLoad fires after UI stuffs done and 
		///	makes UI more read responsive. 
		/// </summary>
		private void MessageForm_Load(object sender, System.EventArgs e)
		{
			// Any failure while loading the banner or applying preferences is swallowed, leaving
			// the form usable without those extras.
			try
			{
				System.IO.Stream bannerStream; 
		
				//WORK OUT WHICH MASTER SHOULD BE USED
				if ((RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor"))
				{
					// The registry "Distributor" value picks which embedded gradient image becomes
					// the title banner.
					bannerStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.SMS.MessageForm.Images.dalvedor_message_gradient.gif");
				}
				else
				{
					bannerStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Zentetro.SMS.MessageForm.Images.zentetro_message_gradient.gif");
				}
				//LOAD GRADIENT BACKGROUND INTO FORM
				TitlePanel.BackgroundImage = System.Drawing.Image.FromStream(bannerStream);

				//Set Message length
				messageTBox.MaxLength = 1404;
				
				//SET THE SIGNATURE IF REQUIRED
				if (RegistryFunctions.UseSignature()) 
					this.OnSignatureClick();

				// The signature and optimise toggles run here, so a saved preference is already
				// applied to the empty body before the user types.
				if (RegistryFunctions.UseOptimise()) 
					this.OnOptimiseClick();

				// MMS controls start disabled and are enabled only when the registry "MMS" value
				// is exactly "On".
				btnAttachMMS.Enabled = false;
				lblAttachment.Enabled = false;
				btnClearMMS.Enabled = false;

				if (RegistryFunctions.ZentetroApplicationKey("MMS") == "On")
				{
					btnAttachMMS.Enabled = true;
					lblAttachment.Enabled = true;
					btnClearMMS.Enabled = true;
				}

				// Seeds the group box with a prompt string, which the broadcast validation in
				// sendButton_Click lists as meaning no group is chosen.
				if (cboGroups.Items.Count == 0)
				{
					cboGroups.Items.Clear();
					cboGroups.Items.Add("<--- Click Button To View Groups");
					cboGroups.SelectedIndex = cboGroups.Items.Count - 1;
				}
			}
			catch {}
		}

		/// <summary>
		/// Click event for Send button
		/// </summary>
		private void sendButton_Click(object sender, System.EventArgs e)
		{
			// Each tab first validates its input, then picks SMS or MMS by whether lblAttachment
			// is empty, fills the matching helper and calls SMSLogin. Any exception is shown in a
			// warning box.
			string newRecipientList = "";
			string[] number = null;
			string grpText = "";
			string grpMem = "";

			try
			{

				//IF NOT BROADCAST THEN CHECK TAB CONTACT STATUS
				if (tabContacts.SelectedTab == tabMessaging)
				{

					//VALIDATE SMS MESSAGE CONTAINS AT LEAST 1 CHARACTER OR AN MMS ATTACHMENT
					if ((this.messageTBox.Text == "") && (this.lblAttachment.Text == ""))
					{
						// Either body text or an attachment is enough, so an MMS may be sent with
						// an empty body.
						MessageBox.Show("Please enter some text or attach MMS content before sending a message", "Missing Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						
						errorPanel.Text ="This message has not been sent";
					}
						//VALIDATE RECIPIENT HAS BEEN SELECTED
					else if (this.recipientTBox.Text == "")
					{
						MessageBox.Show("Please enter a recipient mobile or contact name to send a message", "Missing Numbers or Contacts", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						
						errorPanel.Text ="This message has not been sent";
					}
					//END VALIDATION

					else
					{					
				
						//EVALUATE IF MESSAGE IS TO BE SHORTENED BEFORE SENDING
						if (this._optimise)
						{
							// The optimised text goes to the helper while the text box keeps what
							// the user sees.
							this.SMSMessage = OptimiseFunctions.OptimiseMessage(this.messageTBox.Text);
						}
						else
						{
							this.SMSMessage = this.messageTBox.Text;
						}

						//Split the recipientTBox string and create sendList
						//And validate that only valid numbers are put in the sendList
						//while sorting out the double-ups
					
						//To divide up the recipents, replace comma's with semicolons and split
						//Modified to handle MMS sending
						//Version 2.3

						if (this.lblAttachment.Text == "")
						{
							//SMS SENDING ONLY
							newRecipientList = recipientTBox.Text.Replace(",", ";");
							// Commas are turned into semicolons first, so "0400111222,Bob;Ann"
							// splits into three entries. Only the whole string is trimmed, not
							// each entry.
							newRecipientList = newRecipientList.Trim();
							number = newRecipientList.Split(';');

							//might as well get rid of Recipients not in the text box also by
							//cross checking with recipientlist.
							bool isThere = false;
							string compareTo = "";
							// Drops any recipientList key that no longer appears among the typed
							// entries. Example: keys {A, B, C} with entries {A, C} removes B at
							// index 1, and counter-- revisits index 1, which now holds C.
							for (int counter = 0; counter < recipientList.Count; counter++)
							{
								compareTo = recipientList.GetKey(counter).ToString();
								for (int numberCtr = 0; numberCtr < number.Length; numberCtr ++)
								{
									if (compareTo == number[numberCtr])
									{
										isThere = true;
										break;
									}
								}
								if (isThere == false)
								{
									recipientList.Remove(recipientList.GetKey(counter));
									counter--;
								}
								isThere = false;
							}

							// ValidateNumbers takes both the typed entries and the pruned list and
							// returns the list that is actually sent.
							recipientList = SendSMSFunctions.ValidateNumbers(number, recipientList);

							sendsms.SMSMessage = SMSMessage;
							sendsms.RecipientList = recipientList;
							// A broadcast sent earlier set a group size; this send has none.
							sendsms.GroupContains = 0;
							// An unchecked schedule box sends 0 in place of an OLE Automation
							// date.
							sendsms.ScheduleDate = scheduleCheckBox.Checked? this._scheduleDate.ToOADate():00;
						}
						else
						{
							//MMS SENDING - MODIFIED TO SEND MMS MESSAGES
							newRecipientList = recipientTBox.Text.Replace(",", ";");
							newRecipientList = newRecipientList.Trim();
							// Same recipient handling as the SMS path, but the result goes to the
							// MMS helper.
							number = newRecipientList.Split(';');

							//might as well get rid of Recipients not in the text box also by
							//cross checking with recipientlist.
							bool isThere = false;
							string compareTo = "";
							for (int counter = 0; counter < recipientList.Count; counter++)
							{
								compareTo = recipientList.GetKey(counter).ToString();
								for (int numberCtr = 0; numberCtr < number.Length; numberCtr ++)
								{
									if (compareTo == number[numberCtr])
									{
										isThere = true;
										break;
									}
								}
								if (isThere == false)
								{
									recipientList.Remove(recipientList.GetKey(counter));
									counter--;
								}
								isThere = false;
							}

							recipientList = SendSMSFunctions.ValidateNumbers(number, recipientList);

							sendMMS.MMSMessage = SMSMessage;
							sendMMS.RecipientList = recipientList;
							// Cleared here for the same reason as on the SMS path.
							sendMMS.GroupContains = 0;
							// Scheduling is passed to the MMS helper too, although the check box
							// label says it covers SMS only.
							sendMMS.ScheduleDate = scheduleCheckBox.Checked? this._scheduleDate.ToOADate():00;
						}
					//LOGIN TO SERVER USER/PASS = SENDER, SECRET BY CALLING FUNCTION
						this.SMSLogin();
					}
				}
				else
				{
					//VALIDATE MESSAGE ENTRY
					if ((this.messageTBox.Text == "") && (this.lblAttachment.Text == ""))
					{
						// The broadcast path repeats the body-or-attachment check before looking
						// at the group.
						MessageBox.Show("Please enter some text or attach MMS content before sending a message", "Missing Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						
						errorPanel.Text ="This message has not been sent";
					}
						//VALIDATE RECIPIENT HAS BEEN SELECTED
					else if ((cboGroups.Text == "") ||
						(cboGroups.Text == "<--- Click Button To View Groups") ||
						(cboGroups.Text == "No Groups Defined! Click 'Edit Groups...' --->") ||
						(cboGroups.Text == "Defined Groups Do Not Contain Any Contacts!") ||
						(cboGroups.Text == "   -------  SELECT BROADCAST GROUP  -------"))
					{
						// These strings are the prompts written by MessageForm_Load and
						// btnGroups_Click. Any entry other than these and the semicolon warning is
						// treated as a real group.
						MessageBox.Show("Please select a group by clicking on the 'Groups...' button.\n\nTo add, remove or modify a group, click on the 'Edit Groups...' button.", "No Broadcast Group Selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						
						errorPanel.Text ="This message has not been sent";
					}
					//END VALIDATION

					else
					{
						//EVALUATE IF MESSAGE IS TO BE SHORTENED BEFORE SENDING
						if (this._optimise)
						{
							this.SMSMessage = OptimiseFunctions.OptimiseMessage(this.messageTBox.Text);
						}
						else
						{
							this.SMSMessage = this.messageTBox.Text;
						}

						//BEGIN EXTRACTING GROUP INFORMATION HERE

						if (this.lblAttachment.Text == "")
						{
							//SMS SENDING ONLY
							grpText = cboGroups.Text.Substring(0, cboGroups.Text.IndexOf("    [", 0));

							// A broadcast sends to the group by name, so the list is reset to that
							// single name.
							recipientList.Clear();
							recipientList.Add(grpText, grpText);

							//Get number of group members from cboGroups text box
							grpMem = cboGroups.Text.Remove(0, grpText.Length + 5);
							grpMem = grpMem.Replace(" entries]", "");
							grpMem = grpMem.Trim();

							//PLACE SMS TEXT INTO SMSFUNCTIONS CLASS
							sendsms.SMSMessage = SMSMessage;
							sendsms.RecipientList = recipientList;
							// A count that does not parse throws, as does an entry without "    ["
							// (IndexOf gives -1 for Substring), and both end in the catch below.
							sendsms.GroupContains = Convert.ToInt32(grpMem);
							// As on the Messaging tab, 0 stands for no schedule date.
							sendsms.ScheduleDate = scheduleCheckBox.Checked? this._scheduleDate.ToOADate():00;
						}
						else
						{
							//MMS SENDING ONLY - DICTATED BY MMS CONTENT ATTACHMENT- V2.3
							grpText = cboGroups.Text.Substring(0, cboGroups.Text.IndexOf("    [", 0));

							recipientList.Clear();
							recipientList.Add(grpText, grpText);

							//Get number of group members from cboGroups text box
							grpMem = cboGroups.Text.Remove(0, grpText.Length + 5);
							grpMem = grpMem.Replace(" entries]", "");
							grpMem = grpMem.Trim();

							//PLACE SMS TEXT INTO SMSFUNCTIONS CLASS
							sendMMS.MMSMessage = SMSMessage;
							sendMMS.RecipientList = recipientList;
							// The parsed member count drives the recipient number shown in the
							// preview.
							sendMMS.GroupContains = Convert.ToInt32(grpMem);
							sendMMS.ScheduleDate = scheduleCheckBox.Checked? this._scheduleDate.ToOADate():00;
						}
					//LOGIN TO SERVER USER/PASS = SENDER, SECRET BY CALLING FUNCTION
						this.SMSLogin();
					}
				}
            }
			catch (Exception genException)
			{
				//New ErrorHandling May 3 2004
				MessageBox.Show(genException.Message, "Unresolved Contact", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
		}

		/// <summary>
		/// Click Event for toButton
		/// calls ContactForm to select recipientList
		/// </summary>
		private void toButton_Click(object sender, System.EventArgs e)
		{
			//CALLS CONTACTFORM FOR SELECTING CONTACTS AND CELL NUMBER RECIPIENTS
			try
			{
				// Both branches differ only in the ContactForm constructor. The picked contacts
				// are merged with the current list and the typed entries, which are split on
				// commas only.
				if (_version == "express")
				{
					ContactForm frmContacts = new ContactForm("express");

					frmContacts.ShowDialog();

					if (frmContacts.DialogResult == DialogResult.OK)
					{
						//call SendSMSFunctions.appendList passes orig recipientList and new from Contact Form
						this.recipientList = SendSMSFunctions.AppendList(this.recipientList, frmContacts.ContactsList, this.recipientTBox.Text.Split(','));
						// Rewrites recipientTBox from the merged list.
						this.displayRecipient();
					} //show the numbers in recipientTBox

					// Disposed on both OK and cancel because ShowDialog does not dispose the form.
					frmContacts.Dispose();
					frmContacts = null;
				}
				else
				{
					ContactForm frmContacts = new ContactForm();

					frmContacts.ShowDialog();

					if (frmContacts.DialogResult == DialogResult.OK)
					{
						//call SendSMSFunctions.appendList passes orig recipientList and new from Contact Form
						this.recipientList = SendSMSFunctions.AppendList(this.recipientList, frmContacts.ContactsList, this.recipientTBox.Text.Split(','));
						this.displayRecipient();
					} //show the numbers in recipientTBox

					frmContacts.Dispose();
					frmContacts = null;
				}
			}
			catch (Exception ex)
			{
				// Logging here means a failed contact pick leaves the recipient box unchanged.
				TraceLog.WriteLine("MessageForm.toButton_Click");
				TraceLog.ProcessExceptions(ex);
			}
			
			finally {}
		}
		/// <summary>
		/// Handles the Click event for the exit Button
		/// </summary>
		private void exitbutton_Click(object sender, System.EventArgs e)
		{
			//Close and set dialog result to Cancel to signal closure.
			TraceLog.Flush();
			// Matches the Cancel DialogResult set on the button, so a caller that shows this form
			// modally sees Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Needs the helpers already loaded by sendButton_Click. If account details check out, it
		/// either shows the preview and applies its choices or goes straight to
		/// ConfirmLoginDetails. Otherwise it offers the account wizard, and each known exception
		/// type gets its own message or log entry.
		/// </summary>
		private void SMSLogin()
		{
			string errMsg = "";

			//ASK SMSFUNCTIONS TO CHECK USER DETAILS
				try
				{
					//VALIDATE LOGIN FOR VALID DETAILS...
				
					if(SMSFunctions.checkUserDetails())
					{
						//PREVIEW CHECK
						if((RegistryFunctions.UsePreview()) || (lblAttachment.Text != "") || (this.tabContacts.SelectedTab == this.tabBroadcast))
						{
							//Show the message preview form
							int numberRecipient;
							// Uses the group count for a broadcast and the list size otherwise.
							// Example: a group parsed as 12 members shows 12 even though
							// recipientList has one entry.
							if (lblAttachment.Text == "")
							{
								if (sendsms.GroupContains > 0)
									numberRecipient = sendsms.GroupContains;
								else
									numberRecipient = recipientList.Count;
							}
							else
							{
								if (sendMMS.GroupContains > 0)
									numberRecipient = sendMMS.GroupContains;
								else
									numberRecipient = recipientList.Count;
							}


							PreviewForm previewOutput = new PreviewForm(numberRecipient, this.SMSMessage, this._signature, this._timeStamp, this._optimise, this.lblAttachment.Text);
							previewOutput.ShowDialog();

							//evaluate preview screen: proceed with send, edit changes or abort
							if (previewOutput.DialogResult == DialogResult.OK)
							{	//proceed with send..
								// Applies any signature, stamp or optimise toggle changed in the
								// preview back to the body, so the text read on the next line
								// already reflects them.
								this.LoadPreviewSettings(previewOutput.Signature, previewOutput.TimeStamp, previewOutput.Optimise);
								//place the message to use in a string variable for use if hit CANCEL button in Confirm
								if (lblAttachment.Text == "")
								{
									//SMS SENDING
									this.sendsms.SMSMessage = SMSMessage = this.messageTBox.Text;
									// Only this OK branch and the no-preview branch start
									// delivery. The cancel branch below just leaves the form ready
									// for editing.
									this.sendsms.ConfirmLoginDetails();
								}
								else
								{
									//MMS SENDING - modified to send MMS message
									this.sendMMS.MMSMessage = SMSMessage = this.messageTBox.Text;
									// The attachment path is handed over only now, just before MMS
									// delivery.
									this.sendMMS.MMSContentPath = lblAttachment.Text;
									this.sendMMS.ConfirmLoginDetails();
								}
							}
							else
							{	//cancel send and make changes to message...
								//but make sure to set the sig and timestamp too as it was set already
								this.LoadPreviewSettings(previewOutput.Signature, previewOutput.TimeStamp, previewOutput.Optimise);
								//place the message to use in a string variable for use if hit CANCEL button in Confirm
								if (lblAttachment.Text == "")
								{
									//SMS SENDING
									this.sendsms.SMSMessage = SMSMessage = this.messageTBox.Text;
								}
								else
								{
									//MMS SENDING - CANCEL PARTS - MMS CONTACT TO CONFIRM
									this.sendMMS.MMSMessage = SMSMessage = this.messageTBox.Text;
									// The path is stored even on cancel, so the MMS helper holds
									// the latest attachment.
									this.sendMMS.MMSContentPath = lblAttachment.Text;
								}
							}
						}
						else
						{
							//DON'T USE PREVIEW
							if (lblAttachment.Text == "")
							{
								//SMS GO TO ConfirmLogin
								this.sendsms.ConfirmLoginDetails();
							}
							else
							{
								//MMS ADDITION
								this.sendMMS.MMSContentPath = lblAttachment.Text;
								// Without a preview the helper keeps the SMSMessage text set in
								// sendButton_Click, which is optimised when _optimise is on.
								this.sendMMS.ConfirmLoginDetails();
							}
						}
					}
					else
					{ 
						//PROMPT USE EMAILSMS NEW ACCOUNT WIZARD
						errMsg = "Unable to find account information. To use EmailSMS you must setup an account first.\n\nDo you wish to run the account activation wizard now?";
					
						// The wizard runs only on OK, and in every case the message is reported as
						// not sent.
						if (MessageBox.Show(errMsg, "Invalid Account Information", MessageBoxButtons.OKCancel) == DialogResult.OK)
						{
							NewAccount newAcc = new NewAccount();
							newAcc.ShowDialog();
							newAcc.Dispose();
						}
						
						errorPanel.Text ="This message has not been sent";
					}
				}
				catch (ContactsException contExc)
				{
					MessageBox.Show(contExc.Message);
				}
				catch (RegistryException regExc)
				{
					// Registry and account failures both tell the user to create or activate an
					// account and then log the exception.
					MessageBox.Show("Unable to read Zentetro Registry entries. Please create a new account to rectify problem");
					TraceLog.ProcessExceptions(regExc);
				}
				catch (AccountException acctExc)
				{
					MessageBox.Show("Unable to find account information, please run the Account Activation wizard");
					TraceLog.Write("MessageForm.sendButton_Click");
					TraceLog.ProcessExceptions(acctExc);
				}
				catch (SMSExceptions smsExc)
				{
					TraceLog.Write("MessageForm.sendButton_Click");
					TraceLog.ProcessExceptions(smsExc);
				}
				catch (Exception genException)
				{
					TraceLog.Write("MessageForm.sendButton_Click");
					TraceLog.ProcessExceptions(genException);
				}
		}

		//Reset the Form for completed SMS
		private void smsComplete(bool completionStatus)
		{
			// Runs when the SMS helper raises its completion event, and a false status leaves
			// everything in place for a retry.
			try 
			{
				if (completionStatus)
				{
					this.messageTBox.Text = "";
					this.recipientTBox.Text = "";
					errorPanel.Text = "";
					// The list is cleared along with the text box so the pruning in
					// sendButton_Click starts empty next time.
					this.recipientList.Clear();
					if (lblAttachment.Text != "") 
						lblAttachment.Text = "";

					// The stamp state is reset, while the optimise and schedule settings carry
					// over to the next message.
					this._timeStamp = "";
					timeStampButton.BackColor = System.Drawing.SystemColors.Control;
					// Puts a fresh signature back into the now empty body, preceded by a line
					// break, so _signature stays true to the text.
					if (_signature)
						messageTBox.Text = System.Environment.NewLine + RegistryFunctions.getSignature();
				}
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.smsComplete");
				TraceLog.ProcessExceptions(genException);
			}
		}			

		//Reset the Form for completed MMS
		private void mmsComplete(bool completionStatus)
		{
			// The same reset as smsComplete, run for the MMS helper's completion event.
			try 
			{
				if (completionStatus)
				{
					this.messageTBox.Text = "";
					this.recipientTBox.Text = "";
					errorPanel.Text = "";
					this.recipientList.Clear();
					if (lblAttachment.Text != "") 
						lblAttachment.Text = "";

					this._timeStamp = "";
					timeStampButton.BackColor = System.Drawing.SystemColors.Control;
					if (_signature)
						messageTBox.Text = System.Environment.NewLine + RegistryFunctions.getSignature();
				}
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.mmsComplete");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the click event for the closeMenuItem
		/// </summary>
		private void closeMenuItem_Click(object sender, System.EventArgs e)
		{
			//Exit the app;
			try 
			{
				// Closes the System.Diagnostics trace listeners, and setting DialogResult closes
				// the form when it is shown modally.
				System.Diagnostics.Trace.Close();
				this.DialogResult = DialogResult.Cancel;
			}
			catch{}
		}

		/// <summary>
		/// Handles the Click event for the cutMenuItem 
		/// </summary>
		private void cutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Cutting is a copy of the selection followed by replacing it with an empty string.
			try 
			{
				//place messageTBox.SelectedText into clipboard
				//empty the textbox text
				System.Windows.Forms.Clipboard.SetDataObject(messageTBox.SelectedText);
				messageTBox.SelectedText = "";
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.cutMenuItem_Click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the copyMenuItem
		/// </summary>
		private void copyMenuItem_Click(object sender, System.EventArgs e)
		{
			try 
			{
				//place messageTBox.SelectedText into clipboard
				System.Windows.Forms.Clipboard.SetDataObject(messageTBox.SelectedText);
			}

			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.copyMenuItem_Click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the pasteMenuItem
		/// </summary>
		private void pasteMenuItem_Click(object sender, System.EventArgs e)
		{
			string msgClipboard = "";

			try 
			{
				// When the clipboard holds no text, msgClipboard stays empty, so the selection is
				// simply deleted.
				IDataObject objectClipboard = System.Windows.Forms.Clipboard.GetDataObject();

				if (objectClipboard.GetDataPresent(DataFormats.Text))
					msgClipboard = (string) objectClipboard.GetData(DataFormats.Text);
				messageTBox.SelectedText = msgClipboard;
			}

			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.pasteMenuItem_Click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the aboutMenuItem
		/// </summary>
		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			// The About form is built outside the try, so only a failure while it is shown gets
			// logged.
			aboutForm formAbout = new aboutForm();

			try 
			{
				formAbout.ShowDialog();
			}
			catch (Exception genException)
			{
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the RC LinkButton
		/// </summary>
		private void rcLinkButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Hands the address to the shell to open, and any failure is ignored.
				System.Diagnostics.Process.Start("www.messaging-vendor.example?cn=osmso");
			}
			catch
			{}
		}

		/// <summary>
		/// Handles the Click event for the clear Button
		/// </summary>
		private void clearMMS(object sender, System.EventArgs e)
		{
			//CLEAR THE ATTACHMENT tEXT BOX
			try 
			{
				// Clearing the path turns the next send back into an SMS.
				lblAttachment.Text = "";
			}

			catch
			{}
		}

		/// <summary>
		/// Handles the Click event for the Attach Media Button
		/// </summary>
		private void browseMMS(object sender, System.EventArgs e)
		{
			//BROWSE FOR AN ATTACHMENT & ADD TO THE ATTACHMENT TEXT BOX	
			try 
			{
				// Lets the user pick one image or audio file and accepts it only if it is no
				// larger than 30720 bytes (30 × 1024). Dialog or file errors are swallowed.
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.Title = "Attach Media for MMS";
				openFileDialog1.Multiselect = false;
				openFileDialog1.Filter = "Image Files (*.jpg; *.jpeg; *.jpe; *.gif; *.bmp)|*.jpg;*.jpeg;*.jpe;*.gif;*.bmp|Audio Files (*.mid; *.midi; *amr)|*.mid;*.midi;*amr";
				openFileDialog1.FilterIndex = 1;
				openFileDialog1.RestoreDirectory = true;

				if(openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					//CHECK FILE SIZE FOR EACH
					long length = 0;
					// Open the file.
					System.IO.FileStream fileMMSStream = new System.IO.FileStream(openFileDialog1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
					// The file is opened only to read its length, then closed whatever the size.
					length = fileMMSStream.Length;
					if(length <= 30720)
						lblAttachment.Text = openFileDialog1.FileName;
					else
						MessageBox.Show("This file is too large to send as an MMS attachment (Max 30K). \n\nPlease select a smaller file.", "File Too Large!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					fileMMSStream.Close();
				}
				openFileDialog1.Dispose();
			}
			catch {}	
		}

		/// <summary>
		/// Handles the TextChanged event for SMS Message
		/// </summary>
		private void SMSTextChanged(object sender, System.EventArgs e)
		{
			//MONITOR CHARACTER COUNT IN SMS BODY
			//trim if they are able to paste something over the limit
			try 
			{
				// Setting Text here raises TextChanged again, and that second pass finds 1404
				// characters and only updates the counters.
				if (this.messageTBox.Text.Length > 1404) 
					this.messageTBox.Text = this.messageTBox.Text.Substring(0, 1404);

				sbarPanelCount.Text = "Characters: " + this.messageTBox.TextLength;
				// The message count comes from MessageCounter and is shown in the first status
				// panel.
				sbarPanelMsg.Text = "Messages: " + SMSInterfaceClass.MessageCounter(this.messageTBox.Text);
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.SMSTextChanged");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event for the scheduleDate checkbox
		/// </summary>
		private void scheduleCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			try 
			{
				// Only checking opens the date dialog. Unchecking leaves _scheduleDate and the
				// label as they were, and the send path then passes 0.
				if(scheduleCheckBox.Checked)
				{
					DateScheduleForm sendSMSAt = new DateScheduleForm();
					// A stored date already in the past is not offered as the default.
					if(this._scheduleDate > System.DateTime.Now)
						sendSMSAt.ScheduleDate = this._scheduleDate;
					
					sendSMSAt.ShowDialog();

					// Cancelling unchecks the box, which raises this handler again with Checked
					// false, so nothing further happens.
					if(sendSMSAt.DialogResult == DialogResult.OK)
					{
						this._scheduleDate = sendSMSAt.ScheduleDate;
						scheduleCheckBox.Text = "Schedule to send on " + this._scheduleDate.ToString();
					}
					else
						scheduleCheckBox.Checked = false;
				}
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.scheduleCheckBox_CheckChanged");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the timeStampButton
		/// </summary>
		private void timeStampButton_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// OnTimeStampClick rethrows its errors, so they are logged here.
				this.OnTimeStampClick();
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.timeStampButton_Click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Toggles the stamp. It adds DateTime.Now text via AppendTimeStamp and remembers it, or
		/// removes the remembered text via RemoveTimeStamp. Errors are wrapped and rethrown to the
		/// caller.
		/// </summary>
		private void OnTimeStampClick()
		{
			try 
			{
				if(this._timeStamp == "")
				{
					// Keeps at least 23 of the 1404 characters free (1404 - 1381) before a stamp
					// is allowed.
					if(messageTBox.Text.Length <= 1381)
					{
						this._timeStamp = DateTime.Now.ToString();
						messageTBox.Text = SMSInterfaceClass.AppendTimeStamp(messageTBox.Text, this._timeStamp);
						timeStampButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
					}
					else
						MessageBox.Show("Adding a Timestamp will take this message over its maximum length (9 SMS messages long).\nPlease shorten your message if you wish to add a Timestamp.", "Cannot Add Timestamp!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{	//REMOVE THE TIMESTAMP FROM BODY
					// Removal relies on the exact string stored when the stamp was added.
					messageTBox.Text = SMSInterfaceClass.RemoveTimeStamp(messageTBox.Text, this._timeStamp);
					this._timeStamp = "";
					timeStampButton.BackColor = System.Drawing.SystemColors.Control;
				}
			}
			catch (Exception genException) 
			{
				throw new Exception("zentetro.SMS.MessageForm.OnTimeStampClick", genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the Signature/sigButton
		/// </summary>
		private void sigButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// OnSignatureClick logs its own errors, so this catch handles little beyond that.
				this.OnSignatureClick();
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.sigButton_click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Toggles the signature held in the registry, and errors are logged here rather than
		/// rethrown.
		/// </summary>
		private void OnSignatureClick()
		{
			try
			{	//adds a signature to the text in the message Text Box
				if (!this._signature)
				{
					if(RegistryFunctions.getSignature().Trim() != "")
					{
						// Room check. Example: with a 1390-character body there are 14 characters
						// free, so a 13-character signature passes (14 >= 14) and a 14-character
						// one fails (14 >= 15).
						if((1404 - messageTBox.Text.Length) >= ((RegistryFunctions.getSignature().Trim()).Length + 1))
						{
							messageTBox.Text = SMSInterfaceClass.AppendSignature(messageTBox.Text);
							sigButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
							this._signature = true;
						}
						else
							MessageBox.Show("Adding your Signature will take this message over its maximum length (9 SMS messages long).\nPlease shorten your message if you wish to add your Signature.", "Cannot Add Signature!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

					}
					else
						MessageBox.Show("Please setup a Signature to append to message.", "Invalid Signature",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{	//REMOVES THE SIGNATURE IF THERE IS ONE PRESENT
					// The flag is cleared before RemoveSignature so that the state matches even if
					// the removal throws.
					this._signature = false;
					messageTBox.Text = SMSInterfaceClass.RemoveSignature(messageTBox.Text);
					sigButton.BackColor = System.Drawing.SystemColors.Control;
				}
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.OnSignatureClick");
				TraceLog.ProcessExceptions(genException);
			}

		}
		
		/// <summary>
		/// Handles the Click event for the optimiseButton
		/// </summary>
		private void optimiseButton_Click(object sender, System.EventArgs e)
		{
			try 
			{
				this.OnOptimiseClick();
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.optimiseButton_Click");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Toggles the body between OptimiseMessage and DeoptimiseMessage. A missing file is shown
		/// to the user, and any other error is wrapped and rethrown.
		/// </summary>
		private void OnOptimiseClick()
		{
			try
			{
				if (!_optimise)
				{
					_optimise = true;
					// Rewriting Text fires SMSTextChanged, so the counters show the optimised
					// length.
					messageTBox.Text = OptimiseFunctions.OptimiseMessage(messageTBox.Text);
					optimiseButton.BackColor = System.Drawing.SystemColors.ActiveBorder;
				}
				else
				{
					_optimise = false;
					// The current stamp text is passed along with the body when it is restored.
					messageTBox.Text = OptimiseFunctions.DeoptimiseMessage(messageTBox.Text, _timeStamp);
					optimiseButton.BackColor = System.Drawing.SystemColors.Control;
				}
			}
			catch (System.IO.FileNotFoundException fnfExc)
			{	//Capture the dictionary file not found as a large problem might be there
				MessageBox.Show(fnfExc.Message, "EmailSMS Optimise Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception genException) 
			{
				throw new Exception("Zentetro.SMS.MessageForm.OnOptimiseClick", genException);
			}
		}


		/// <summary>
		/// Hosts and converts recipientList with SIMTEXT/Semi-Colon seperated
		/// Contact Name/Mobile Number to display in the To TxtBox
		/// </summary>
		private void displayRecipient()
		{
			// Displays the list built from recipientList, and an empty result leaves whatever the
			// user typed.
			try 
			{
				string recipientTo = SendSMSFunctions.CreateDisplayList(recipientList);
				this.recipientTBox.Text = recipientTo == "" ? this.recipientTBox.Text : recipientTo;
			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("MessageForm.displayRecipient");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Confirms SMS settings in preview screen, so the appropriate settings as 
		/// applied to the sms before sending.
		/// </summary>
		private void LoadPreviewSettings(bool signature, string timestamp, bool optimise)
		{
			// Each toggle runs only where the form's state differs from the preview's, and one
			// call flips it to match. For the stamp, that call removes a present stamp or adds a
			// fresh one based on the current time.
			try 
			{
				if (this._signature != signature)
					this.OnSignatureClick();

				if (this._timeStamp != timestamp)
					this.OnTimeStampClick();

				if (this._optimise != optimise)
					this.OnOptimiseClick();

			}
			catch (Exception genException) 
			{
				TraceLog.WriteLine("Zentetro.SMS.messageForm.LoadPreviewSettings");
				TraceLog.ProcessExceptions(genException);
			}
		}

		/// <summary>
		/// Handles the Click event for the HelpmenuItem
		/// </summary>
		private void helpMenuItem_Click(object sender, System.EventArgs e)
		{
			//SHOW HELP FORM
			try 
			{
				// Errors from the help display are logged rather than shown.
				DisplayHelp.ShowHelp();
			}
			catch (Exception genException)
			{
				TraceLog.ProcessExceptions(genException);
			}			
		}

		/// <summary>
		/// Fills the group box from the server string of semicolon-separated triples. In each
		/// triple the first field is skipped, the second is the name and the third the member
		/// count. Example: "7;Sales;12;8;Staff;0" lists only "Sales    [12 entries]" under the
		/// header, because zero-count groups are left out.
		/// </summary>
		private void btnGroups_Click(object sender, System.EventArgs e)
		{
			char[] arrChars;
			int numberOfSemiColons;
			bool noGroups = false;
			string strCompositeGroups;

			try
			{
				strCompositeGroups = getGroupNames();	//ll, 2527, ggg, 3421

				this.cboGroups.Items.Clear();

				if (strCompositeGroups.Length > 0)
				{
					//PARSE GROUP NAMES
					arrChars = strCompositeGroups.ToCharArray(0, strCompositeGroups.Length);
					numberOfSemiColons = 0;
					for (int i = 0; i < arrChars.Length; i++)
						if (arrChars[i] == ';')
							numberOfSemiColons ++;

					// The field count is the number of semicolons plus one, so a name containing
					// ';' throws the count off a multiple of three. Example: "7;A;B;12" has 4
					// fields and gives the warning.
					if ((numberOfSemiColons + 1)%3 > 0)
					{
						cboGroups.Items.Add("Please do not use semicolons in group names.");
						cboGroups.SelectedIndex = cboGroups.Items.Count - 1;
						// No group list was made, so the empty-groups check below keeps this warning.
						noGroups = true;
					}
					else
					{
						string groupName = "";
						string fullname = "";
						int position = 1;

						//ADD HEADER TO GROUPS LIST
						cboGroups.Items.Add("   -------  SELECT BROADCAST GROUP  -------");
	
						// Position 1 skips the first field, a ';' then moves to 2. Position 2
						// collects the name, and its closing ';' starts "name    [". Position 3
						// collects the count, and its ';' finishes the entry and returns to 1.
						for (int charSearch = 0; charSearch < arrChars.Length; charSearch ++)
						{
							if ((arrChars[charSearch] != ';') && (position != 1))
							{
								groupName = groupName + arrChars[charSearch];
							}
							else if ((arrChars[charSearch] == ';') && (position == 1))
							{
								position = 2;
							}
							else if((arrChars[charSearch] == ';') && (position == 2))
							{
								position = 3;
								fullname = groupName + "    [";
								groupName = "";
							}
							else if ((arrChars[charSearch] == ';') && (position == 3))
							{
								position = 1;
								fullname = fullname + groupName + " entries]";
								if (groupName != "0")
									cboGroups.Items.Add(fullname);
								groupName = "";
							}
							// The last triple has no closing ';', so the final character completes
							// that entry here.
							if (charSearch == arrChars.Length - 1)
							{
								fullname = fullname + groupName + " entries]";
								if (groupName != "0")
									cboGroups.Items.Add(fullname);
								groupName = "";
							}
						}
					}
				}
				else
				{
					cboGroups.Items.Add("No Groups Defined! Click 'Edit Groups...' --->");

					noGroups = true;
				}

				// A single item with noGroups false is just the header, meaning every group
				// counted "0".
				if (cboGroups.Items.Count == 1 && !noGroups)
				{
					cboGroups.Items.Clear();
					cboGroups.Items.Add("Defined Groups Do Not Contain Any Contacts!");
				}
			}
			catch {}

			finally
			{
				// Runs even after a swallowed error, so the header, warning or prompt in slot 0 is
				// selected.
				cboGroups.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Asks the server for the group string using the registry serial and key, through a proxy
		/// when one is configured. Every failure is swallowed, so the caller gets an empty string.
		/// </summary>
		private string getGroupNames()
		{
			//This SMS method defined via webservice (listlib:getGroupNames) will
			//be the composite that follows names1;count1;weight1;names2;count2;weight2
			//This value retrieved will then be used in btnGroups_Click to set cboGroups comboBox
			string serN = "";
			string sK = "";
			string compositGroupNames = "";
			string host = "";
			string portN = "";
			int webStatus;

			com.zentetro.xml.ISOAPServerservice server = new com.zentetro.xml.ISOAPServerservice();
			System.Net.IWebProxy webProx;

			try
			{
				serN = RegistryFunctions.getSerial();
				sK = RegistryFunctions.getSMSKey();
		
				try 
				{
					if( RegistryFunctions.UseProxy())
					{
						host = RegistryFunctions.getProxyAddress();
						if( host.Length >=7)
							if( host.Substring(0,7) == "http://")
								host = host.Remove(0,7);
							
						portN = RegistryFunctions.getProxyPort();
						if ((host.Length > 0) && (portN.Length > 0))
						{
							webProx = new System.Net.WebProxy(host.Trim(), Convert.ToInt32(portN.Trim()));
							server.Proxy = webProx;

							string uid = "", pwd = "";
							uid = RegistryFunctions.getProxyUid().Trim();
							pwd = RegistryFunctions.getProxyPwd().Trim();
										
							// Credentials are set only when both the proxy user and password are
							// non-empty.
							if ((uid.Length > 0) && (pwd.Length > 0))
								server.Proxy.Credentials = new System.Net.NetworkCredential(uid, pwd);
						}
					}
				}
				catch {}
		
				// With no serial it requests one and queries once. With a serial but no key it
				// makes no call and returns "".
				if ((serN.Length <= 0) || (sK.Length <= 0))
				{
					//msgs option
					if (serN.Length <= 0)
					{
						Zentetro.SMS.Send.SMSFunctions.NewWebSerialNumber();
						serN = RegistryFunctions.getSerial();
						webStatus = server.GetListNames(serN, sK, ref compositGroupNames);
					}
				}
				else
				{
					webStatus = server.GetListNames(serN, sK, ref compositGroupNames);
					// Status 4 or 10 gets a new serial, re-reads both registry values and retries
					// once, and any other status is not checked.
					if ((webStatus == 4) || (webStatus == 10))
					{	//serial bad, so get new one, get new serN then retry = OK
						Zentetro.SMS.Send.SMSFunctions.NewWebSerialNumber();
						serN = RegistryFunctions.getSerial();
						sK = RegistryFunctions.getSMSKey();
						webStatus = server.GetListNames(serN, sK, ref compositGroupNames);
					}
				}
			}
			catch {}
			finally {webProx = null; server.Dispose(); System.GC.Collect();}

			// Empty when no call ran or the call failed, which btnGroups_Click shows as "No Groups
			// Defined!".
			return compositGroupNames;
		}

		/// <summary>
		/// Makes sure a serial exists, checks credits through the server when both serial and key
		/// are set, and refreshes the serial on status 4 or 10. It then opens the group editor for
		/// that serial and reloads the group list when the editor closes.
		/// </summary>
		private void btnEditGroups_Click(object sender, System.EventArgs e)
		{
			//FIND THE CURRENT CREDITS LEFT - MUST BE GREATER THAN 0 TO ADD NEW GROUPS
			string serialNumber = "";
			string secret = "";
			int result = -99;
			double countLeft = 0.0;

			string host = "";
			string portN = "";

			com.zentetro.xml.ISOAPServerservice server = new com.zentetro.xml.ISOAPServerservice();
			System.Net.IWebProxy webProx;

			try
			{
				serialNumber = RegistryFunctions.getSerial();
				secret = RegistryFunctions.getSMSKey();
		
				// With no serial one is requested, and the credit query is skipped whenever either
				// value is missing.
				if ((serialNumber.Length <= 0) || (secret.Length <= 0))
				{
					//first run-through of a web service - get serial number
					if (serialNumber.Length <= 0)
					{
						Zentetro.SMS.Send.SMSFunctions.NewWebSerialNumber();
						serialNumber = RegistryFunctions.getSerial();
					}
				}
				else
				{
					try 
					{
						if( RegistryFunctions.UseProxy())
						{

							host = RegistryFunctions.getProxyAddress();
							if( host.Length >=7)
								if( host.Substring(0,7) == "http://")
									host = host.Remove(0,7);
							
							portN = RegistryFunctions.getProxyPort();
							if ((host.Length > 0) && (portN.Length > 0))
							{
								webProx = new System.Net.WebProxy(host.Trim(), Convert.ToInt32(portN.Trim()));
								server.Proxy = webProx;

								string uid = "", pwd = "";
								uid = RegistryFunctions.getProxyUid().Trim();
								pwd = RegistryFunctions.getProxyPwd().Trim();
										
								if ((uid.Length > 0) && (pwd.Length > 0))
									server.Proxy.Credentials = new System.Net.NetworkCredential(uid, pwd);
							}
						}
					}
					catch {}

					// countLeft is filled by reference, and only the status value decides whether
					// the serial is refreshed.
					result = server.GetCreditsLeft(serialNumber, secret, ref countLeft);
					if ((result == 4) || (result == 10))
					{	//serial bad, so get new one, get new serN then retry = OK
						Zentetro.SMS.Send.SMSFunctions.NewWebSerialNumber();
						serialNumber = RegistryFunctions.getSerial();
					}
				}
				
				// Any failure up to here, including in the editor, shows the error box below.
				Groups frmGroups = new Groups(serialNumber);

				frmGroups.ShowDialog();

				//refresh list of groups
				if ((frmGroups.DialogResult == DialogResult.OK) || (frmGroups.DialogResult == DialogResult.Cancel))
					this.btnGroups.PerformClick();
			}
			catch
			{
				//Display message to user - New ErrorHandling May 3 2004
				MessageBox.Show("EmailSMS could not open Groups for editing.\n\nPlease contact your systems administrator for further assistance.", "EmailSMS Edit Groups", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The server object is disposed on every path.
				webProx = null; server.Dispose(); System.GC.Collect();
			}
		}

		private void menuTestConn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any error from the connection test is ignored.
				RegistryFunctions.testConnection();
			}
			catch{}
		}

		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The options screen always opens in its "express" mode, whatever _version holds.
				OptionsScreen.optionsForm frmOptions = new OptionsScreen.optionsForm("express");
				frmOptions.ShowDialog();
				frmOptions.Dispose();
			}
			catch{}
		}
		#endregion
	}
}
