/*
 * Dialog for editing SMS rules on up to three tabs: word-replacement rules that shorten messages,
 * plus the filters that decide which new emails and which reminders send a notification. On Load,
 * the notification tabs are filled from RegistryFunctions, and the replacement rules are loaded
 * into definitionDS through OptimiseFunctions and shown sorted in a grid. Selecting a grid row
 * copies that rule into the edit boxes. The Add, Replace and Delete buttons change rows in
 * definitionDS in memory only. OK validates and writes the notification settings, then saves
 * definitionDS; a failed validation keeps the dialog open.
 */
namespace Zentetro.OptionsScreen
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data ;
	using Zentetro.ErrorHandling;
	using Zentetro.SMS.InterfaceFunctions;
	using Zentetro.RegistryFunctions;

	public class RulesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.TabControl RulesTabControl;
		private System.Windows.Forms.TabPage optimisePage;
		private System.Windows.Forms.GroupBox OptimiseRulesGBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox replaceTextBox;
		private System.Windows.Forms.TextBox withTextBox;
		private System.Windows.Forms.Label ReplaceLabel;
		private System.Windows.Forms.Label WithLabel;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button replaceButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGrid optimiseDataGrid;
		private System.Windows.Forms.DataGridTableStyle optimiseTableStyle;
		private System.Windows.Forms.DataGridTextBoxColumn ReplaceGridColumn;
		private System.Windows.Forms.DataGridTextBoxColumn WithGridColumn;
		private System.Windows.Forms.DataGridBoolColumn UseGridColumn;
		private System.Data.DataSet definitionDS;
		private ErrorLog TraceLog;
		private System.Windows.Forms.TextBox phraseTextBox;
		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Label importanceLabel;
		private System.Windows.Forms.CheckBox importanceChkBox;
		private System.Windows.Forms.CheckBox phraseChkBox;
		private System.Windows.Forms.CheckBox sensitivityChkBox;
		private System.Windows.Forms.ComboBox importanceCmbBox;
		private System.Windows.Forms.CheckedListBox sensitivityChkLBox;
		private System.Windows.Forms.GroupBox ReminderOptionsGBox;
		private System.Windows.Forms.TabPage ReminderPage;
		private System.Windows.Forms.TabPage NewMailPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox MailImportanceCmbBox;
		private System.Windows.Forms.CheckBox MailImportanceChkBox;
		private System.Windows.Forms.CheckBox MailPhraseChkBox;
		private System.Windows.Forms.CheckBox MailSensitivityChkBox;
		private System.Windows.Forms.TextBox MailPhraseTxtBox;
		private System.Windows.Forms.CheckedListBox MailSensitivityChkLBox;
		private System.Windows.Forms.Label MailSubLabel;
		private System.Windows.Forms.Label MailMainLabel;
		private System.Windows.Forms.Button ApplyBtn;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only selecting a grid row sets this true. Add, Replace, Delete and any edit of the
		/// Replace box reset it. While it is true, editing the With box enables the Replace button.
		/// </summary>
		private bool _replace = false;
		/// <summary>
		/// Key that chooses the starting tab in RulesForm_Load: "optimise", "newmail" or
		/// "reminder". Anything else, including the empty default, opens the first tab.
		/// </summary>
		private string _ruleForm = "";
		/// <summary>
		/// When true, CloseNewMail refuses to save unless at least one new-mail criterion is
		/// checked; _useReminderBln does the same for CloseReminder.
		/// </summary>
		private bool _useNewMailBln = false;
		private bool _useReminderBln = false;

		/// <summary>
		/// Leaves both use flags false and the tab key empty, so saving never demands a criterion
		/// and the first tab opens.
		/// </summary>
		public RulesForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Initialise();
		}

		public RulesForm(string RuleForm , bool UseReminderBln , bool UseNewMailBln)
		{
			// A failure while building the form is shown with its stack trace instead of being
			// thrown, so the caller still receives an instance.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				_ruleForm = RuleForm;
				_useNewMailBln = UseNewMailBln;
                _useReminderBln = UseReminderBln;
                Initialise();
			}
			catch(System.Exception eX)
			{
				MessageBox.Show(eX.Message + "\n" + eX.StackTrace);
			}
		}

		public RulesForm(string RuleForm , bool UseReminderBln , bool UseNewMailBln , string version)
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				_ruleForm = RuleForm;
				_useNewMailBln = UseNewMailBln;
				_useReminderBln = UseReminderBln;

				// The "express" variant removes the notification tabs, leaving Optimisation as the
				// only page at index 0.
				if(version == "express")
				{
					this.RulesTabControl.TabPages.Clear();
					this.RulesTabControl.TabPages.Add(this.optimisePage);
				}

				Initialise();
			}
			catch(System.Exception eX)
			{
				MessageBox.Show(eX.Message + "\n" + eX.StackTrace);
			}
		}

		/// <summary>
		/// Must run after InitializeComponent, because it attaches handlers to the controls that
		/// method creates. definitionDS starts empty here and is replaced in RulesForm_Load.
		/// </summary>
		private void Initialise()
		{
			definitionDS = new DataSet();

			// An ErrorLog is created only when Trace has no listeners. Otherwise TraceLog stays
			// null, and the handlers report through Trace and TraceHandling instead.
			if(System.Diagnostics.Trace.Listeners.Count < 1)
				TraceLog = new ErrorLog();

			// CurrentCellChanged fires on every cell move, not only on row changes, so the edit
			// boxes are refreshed whenever the grid cursor moves.
			this.optimiseDataGrid.CurrentCellChanged += new System.EventHandler(optimiseDataGrid_Click);
			this.replaceTextBox.TextChanged += new EventHandler(this.replaceTextBox_TextChanged);
			this.withTextBox.TextChanged += new EventHandler(this.withTextBox_TextChanged);
			this.importanceChkBox.CheckedChanged += new EventHandler(this.importanceChkBox_CheckChanged);

			this.phraseChkBox.CheckedChanged += new EventHandler(this.phraseChkBox_CheckChanged);

			this.sensitivityChkBox.CheckedChanged += new EventHandler(this.sensitivityChkBox_CheckChanged);

			this.MailImportanceChkBox.CheckedChanged += new EventHandler(this.MailImportanceChkBox_CheckChanged);

			this.MailPhraseChkBox.CheckedChanged += new EventHandler(this.MailPhraseChkBox_CheckChanged);

			this.MailSensitivityChkBox.CheckedChanged += new EventHandler(this.MailSensitivityChkBox_CheckChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RulesForm));
			this.OKButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.RulesTabControl = new System.Windows.Forms.TabControl();
			this.optimisePage = new System.Windows.Forms.TabPage();
			this.label2 = new System.Windows.Forms.Label();
			this.OptimiseRulesGBox = new System.Windows.Forms.GroupBox();
			this.optimiseDataGrid = new System.Windows.Forms.DataGrid();
			this.optimiseTableStyle = new System.Windows.Forms.DataGridTableStyle();
			this.UseGridColumn = new System.Windows.Forms.DataGridBoolColumn();
			this.ReplaceGridColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.WithGridColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.deleteButton = new System.Windows.Forms.Button();
			this.replaceButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.withTextBox = new System.Windows.Forms.TextBox();
			this.replaceTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ReplaceLabel = new System.Windows.Forms.Label();
			this.WithLabel = new System.Windows.Forms.Label();
			this.NewMailPage = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.MailImportanceCmbBox = new System.Windows.Forms.ComboBox();
			this.MailImportanceChkBox = new System.Windows.Forms.CheckBox();
			this.MailPhraseChkBox = new System.Windows.Forms.CheckBox();
			this.MailSensitivityChkBox = new System.Windows.Forms.CheckBox();
			this.MailPhraseTxtBox = new System.Windows.Forms.TextBox();
			this.MailSensitivityChkLBox = new System.Windows.Forms.CheckedListBox();
			this.MailSubLabel = new System.Windows.Forms.Label();
			this.MailMainLabel = new System.Windows.Forms.Label();
			this.ReminderPage = new System.Windows.Forms.TabPage();
			this.ReminderOptionsGBox = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.importanceCmbBox = new System.Windows.Forms.ComboBox();
			this.importanceChkBox = new System.Windows.Forms.CheckBox();
			this.phraseChkBox = new System.Windows.Forms.CheckBox();
			this.sensitivityChkBox = new System.Windows.Forms.CheckBox();
			this.phraseTextBox = new System.Windows.Forms.TextBox();
			this.sensitivityChkLBox = new System.Windows.Forms.CheckedListBox();
			this.importanceLabel = new System.Windows.Forms.Label();
			this.mainLabel = new System.Windows.Forms.Label();
			this.ApplyBtn = new System.Windows.Forms.Button();
			this.RulesTabControl.SuspendLayout();
			this.optimisePage.SuspendLayout();
			this.OptimiseRulesGBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optimiseDataGrid)).BeginInit();
			this.NewMailPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.ReminderPage.SuspendLayout();
			this.ReminderOptionsGBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(232, 472);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "&OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.Location = new System.Drawing.Point(312, 472);
			this.exitButton.Name = "exitButton";
			this.exitButton.TabIndex = 1;
			this.exitButton.Text = "Cancel";
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// RulesTabControl
			// 
			this.RulesTabControl.Controls.Add(this.optimisePage);
			this.RulesTabControl.Controls.Add(this.NewMailPage);
			this.RulesTabControl.Controls.Add(this.ReminderPage);
			this.RulesTabControl.Location = new System.Drawing.Point(16, 16);
			this.RulesTabControl.Name = "RulesTabControl";
			this.RulesTabControl.SelectedIndex = 0;
			this.RulesTabControl.Size = new System.Drawing.Size(368, 440);
			this.RulesTabControl.TabIndex = 2;
			// 
			// optimisePage
			// 
			this.optimisePage.Controls.Add(this.label2);
			this.optimisePage.Controls.Add(this.OptimiseRulesGBox);
			this.optimisePage.Location = new System.Drawing.Point(4, 22);
			this.optimisePage.Name = "optimisePage";
			this.optimisePage.Size = new System.Drawing.Size(360, 414);
			this.optimisePage.TabIndex = 0;
			this.optimisePage.Text = "Optimisation";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(344, 64);
			this.label2.TabIndex = 1;
			this.label2.Text = "Optmisation will make your SMS message shorter by replacing long words or phrases" +
				" with abbreviations or acronyms.";
			// 
			// OptimiseRulesGBox
			// 
			this.OptimiseRulesGBox.Controls.Add(this.optimiseDataGrid);
			this.OptimiseRulesGBox.Controls.Add(this.deleteButton);
			this.OptimiseRulesGBox.Controls.Add(this.replaceButton);
			this.OptimiseRulesGBox.Controls.Add(this.addButton);
			this.OptimiseRulesGBox.Controls.Add(this.withTextBox);
			this.OptimiseRulesGBox.Controls.Add(this.replaceTextBox);
			this.OptimiseRulesGBox.Controls.Add(this.label1);
			this.OptimiseRulesGBox.Controls.Add(this.ReplaceLabel);
			this.OptimiseRulesGBox.Controls.Add(this.WithLabel);
			this.OptimiseRulesGBox.Location = new System.Drawing.Point(8, 88);
			this.OptimiseRulesGBox.Name = "OptimiseRulesGBox";
			this.OptimiseRulesGBox.Size = new System.Drawing.Size(344, 312);
			this.OptimiseRulesGBox.TabIndex = 0;
			this.OptimiseRulesGBox.TabStop = false;
			// 
			// optimiseDataGrid
			// 
			this.optimiseDataGrid.BackgroundColor = System.Drawing.Color.White;
			this.optimiseDataGrid.CaptionVisible = false;
			this.optimiseDataGrid.DataMember = "";
			this.optimiseDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.optimiseDataGrid.Location = new System.Drawing.Point(8, 128);
			this.optimiseDataGrid.Name = "optimiseDataGrid";
			this.optimiseDataGrid.ParentRowsVisible = false;
			this.optimiseDataGrid.RowHeadersVisible = false;
			this.optimiseDataGrid.Size = new System.Drawing.Size(328, 144);
			this.optimiseDataGrid.TabIndex = 8;
			this.optimiseDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										  this.optimiseTableStyle});
			// 
			// optimiseTableStyle
			// 
			this.optimiseTableStyle.DataGrid = this.optimiseDataGrid;
			this.optimiseTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												 this.UseGridColumn,
																												 this.ReplaceGridColumn,
																												 this.WithGridColumn});
			this.optimiseTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.optimiseTableStyle.MappingName = "definition";
			this.optimiseTableStyle.RowHeadersVisible = false;
			// 
			// UseGridColumn
			// 
			this.UseGridColumn.FalseValue = false;
			this.UseGridColumn.HeaderText = "Use";
			this.UseGridColumn.MappingName = "use";
			this.UseGridColumn.NullValue = resources.GetObject("UseGridColumn.NullValue");
			this.UseGridColumn.TrueValue = true;
			this.UseGridColumn.Width = 30;
			// 
			// ReplaceGridColumn
			// 
			this.ReplaceGridColumn.Format = "";
			this.ReplaceGridColumn.FormatInfo = null;
			this.ReplaceGridColumn.HeaderText = "Replace";
			this.ReplaceGridColumn.MappingName = "phrase";
			this.ReplaceGridColumn.ReadOnly = true;
			this.ReplaceGridColumn.Width = 149;
			// 
			// WithGridColumn
			// 
			this.WithGridColumn.Format = "";
			this.WithGridColumn.FormatInfo = null;
			this.WithGridColumn.HeaderText = "With";
			this.WithGridColumn.MappingName = "replace";
			this.WithGridColumn.ReadOnly = true;
			this.WithGridColumn.Width = 149;
			// 
			// deleteButton
			// 
			this.deleteButton.Enabled = false;
			this.deleteButton.Location = new System.Drawing.Point(264, 280);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.TabIndex = 7;
			this.deleteButton.Text = "&Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// replaceButton
			// 
			this.replaceButton.Enabled = false;
			this.replaceButton.Location = new System.Drawing.Point(184, 280);
			this.replaceButton.Name = "replaceButton";
			this.replaceButton.TabIndex = 6;
			this.replaceButton.Text = "R&eplace";
			this.replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(104, 280);
			this.addButton.Name = "addButton";
			this.addButton.TabIndex = 5;
			this.addButton.Text = "&Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// withTextBox
			// 
			this.withTextBox.Location = new System.Drawing.Point(72, 96);
			this.withTextBox.Name = "withTextBox";
			this.withTextBox.Size = new System.Drawing.Size(256, 20);
			this.withTextBox.TabIndex = 2;
			this.withTextBox.Text = "";
			// 
			// replaceTextBox
			// 
			this.replaceTextBox.Location = new System.Drawing.Point(72, 72);
			this.replaceTextBox.Name = "replaceTextBox";
			this.replaceTextBox.Size = new System.Drawing.Size(256, 20);
			this.replaceTextBox.TabIndex = 1;
			this.replaceTextBox.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "Enter a word or phrase in the Replace box, then enter the abbreviation or acronym" +
				" in the With box.";
			// 
			// ReplaceLabel
			// 
			this.ReplaceLabel.Location = new System.Drawing.Point(16, 72);
			this.ReplaceLabel.Name = "ReplaceLabel";
			this.ReplaceLabel.TabIndex = 3;
			this.ReplaceLabel.Text = "&Replace:";
			// 
			// WithLabel
			// 
			this.WithLabel.Location = new System.Drawing.Point(16, 96);
			this.WithLabel.Name = "WithLabel";
			this.WithLabel.TabIndex = 4;
			this.WithLabel.Text = "&With:";
			// 
			// NewMailPage
			// 
			this.NewMailPage.Controls.Add(this.groupBox1);
			this.NewMailPage.Controls.Add(this.MailMainLabel);
			this.NewMailPage.Location = new System.Drawing.Point(4, 22);
			this.NewMailPage.Name = "NewMailPage";
			this.NewMailPage.Size = new System.Drawing.Size(360, 414);
			this.NewMailPage.TabIndex = 2;
			this.NewMailPage.Text = "New Mail Notification";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.MailImportanceCmbBox);
			this.groupBox1.Controls.Add(this.MailImportanceChkBox);
			this.groupBox1.Controls.Add(this.MailPhraseChkBox);
			this.groupBox1.Controls.Add(this.MailSensitivityChkBox);
			this.groupBox1.Controls.Add(this.MailPhraseTxtBox);
			this.groupBox1.Controls.Add(this.MailSensitivityChkLBox);
			this.groupBox1.Controls.Add(this.MailSubLabel);
			this.groupBox1.Location = new System.Drawing.Point(12, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 296);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "New Email Notification Options";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(88, 112);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(144, 16);
			this.label6.TabIndex = 9;
			this.label6.Text = "AND";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(144, 24);
			this.label5.TabIndex = 8;
			this.label5.Text = "   Have an importance of:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MailImportanceCmbBox
			// 
			this.MailImportanceCmbBox.Items.AddRange(new object[] {
																	  "Low, Normal or High",
																	  "Normal or High",
																	  "High",
																	  "Normal",
																	  "Low"});
			this.MailImportanceCmbBox.Location = new System.Drawing.Point(176, 64);
			this.MailImportanceCmbBox.Name = "MailImportanceCmbBox";
			this.MailImportanceCmbBox.Size = new System.Drawing.Size(144, 21);
			this.MailImportanceCmbBox.TabIndex = 2;
			// 
			// MailImportanceChkBox
			// 
			this.MailImportanceChkBox.Location = new System.Drawing.Point(12, 72);
			this.MailImportanceChkBox.Name = "MailImportanceChkBox";
			this.MailImportanceChkBox.Size = new System.Drawing.Size(3, 3);
			this.MailImportanceChkBox.TabIndex = 1;
			this.MailImportanceChkBox.TabStop = false;
			this.MailImportanceChkBox.Visible = false;
			// 
			// MailPhraseChkBox
			// 
			this.MailPhraseChkBox.Location = new System.Drawing.Point(8, 152);
			this.MailPhraseChkBox.Name = "MailPhraseChkBox";
			this.MailPhraseChkBox.Size = new System.Drawing.Size(272, 24);
			this.MailPhraseChkBox.TabIndex = 3;
			this.MailPhraseChkBox.Text = "   Contain this word or phrase in the subject:";
			// 
			// MailSensitivityChkBox
			// 
			this.MailSensitivityChkBox.Location = new System.Drawing.Point(8, 216);
			this.MailSensitivityChkBox.Name = "MailSensitivityChkBox";
			this.MailSensitivityChkBox.Size = new System.Drawing.Size(144, 24);
			this.MailSensitivityChkBox.TabIndex = 5;
			this.MailSensitivityChkBox.Text = "   Have a sensitivity of:";
			// 
			// MailPhraseTxtBox
			// 
			this.MailPhraseTxtBox.Location = new System.Drawing.Point(32, 184);
			this.MailPhraseTxtBox.Name = "MailPhraseTxtBox";
			this.MailPhraseTxtBox.Size = new System.Drawing.Size(288, 20);
			this.MailPhraseTxtBox.TabIndex = 4;
			this.MailPhraseTxtBox.Text = "";
			// 
			// MailSensitivityChkLBox
			// 
			this.MailSensitivityChkLBox.Items.AddRange(new object[] {
																		"Confidential",
																		"Private",
																		"Personal",
																		"Normal"});
			this.MailSensitivityChkLBox.Location = new System.Drawing.Point(176, 216);
			this.MailSensitivityChkLBox.Name = "MailSensitivityChkLBox";
			this.MailSensitivityChkLBox.Size = new System.Drawing.Size(144, 64);
			this.MailSensitivityChkLBox.TabIndex = 6;
			// 
			// MailSubLabel
			// 
			this.MailSubLabel.Location = new System.Drawing.Point(8, 40);
			this.MailSubLabel.Name = "MailSubLabel";
			this.MailSubLabel.Size = new System.Drawing.Size(312, 23);
			this.MailSubLabel.TabIndex = 4;
			this.MailSubLabel.Text = "Send a notification for reminders generated by items that...";
			// 
			// MailMainLabel
			// 
			this.MailMainLabel.Location = new System.Drawing.Point(16, 8);
			this.MailMainLabel.Name = "MailMainLabel";
			this.MailMainLabel.Size = new System.Drawing.Size(336, 88);
			this.MailMainLabel.TabIndex = 7;
			// 
			// ReminderPage
			// 
			this.ReminderPage.Controls.Add(this.ReminderOptionsGBox);
			this.ReminderPage.Controls.Add(this.mainLabel);
			this.ReminderPage.Location = new System.Drawing.Point(4, 22);
			this.ReminderPage.Name = "ReminderPage";
			this.ReminderPage.Size = new System.Drawing.Size(360, 414);
			this.ReminderPage.TabIndex = 1;
			this.ReminderPage.Text = "Reminder Notification";
			this.ReminderPage.Click += new System.EventHandler(this.reminderPage_Click);
			// 
			// ReminderOptionsGBox
			// 
			this.ReminderOptionsGBox.Controls.Add(this.label4);
			this.ReminderOptionsGBox.Controls.Add(this.label3);
			this.ReminderOptionsGBox.Controls.Add(this.importanceCmbBox);
			this.ReminderOptionsGBox.Controls.Add(this.importanceChkBox);
			this.ReminderOptionsGBox.Controls.Add(this.phraseChkBox);
			this.ReminderOptionsGBox.Controls.Add(this.sensitivityChkBox);
			this.ReminderOptionsGBox.Controls.Add(this.phraseTextBox);
			this.ReminderOptionsGBox.Controls.Add(this.sensitivityChkLBox);
			this.ReminderOptionsGBox.Controls.Add(this.importanceLabel);
			this.ReminderOptionsGBox.Location = new System.Drawing.Point(12, 104);
			this.ReminderOptionsGBox.Name = "ReminderOptionsGBox";
			this.ReminderOptionsGBox.Size = new System.Drawing.Size(336, 296);
			this.ReminderOptionsGBox.TabIndex = 10;
			this.ReminderOptionsGBox.TabStop = false;
			this.ReminderOptionsGBox.Text = "Appointment Reminder Options";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(88, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "AND";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 24);
			this.label3.TabIndex = 7;
			this.label3.Text = "   Have an importance of:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// importanceCmbBox
			// 
			this.importanceCmbBox.Items.AddRange(new object[] {
																  "Low, Normal or High",
																  "Normal or High",
																  "High",
																  "Normal",
																  "Low"});
			this.importanceCmbBox.Location = new System.Drawing.Point(176, 64);
			this.importanceCmbBox.Name = "importanceCmbBox";
			this.importanceCmbBox.Size = new System.Drawing.Size(144, 21);
			this.importanceCmbBox.TabIndex = 2;
			// 
			// importanceChkBox
			// 
			this.importanceChkBox.Location = new System.Drawing.Point(12, 72);
			this.importanceChkBox.Name = "importanceChkBox";
			this.importanceChkBox.Size = new System.Drawing.Size(3, 3);
			this.importanceChkBox.TabIndex = 1;
			this.importanceChkBox.TabStop = false;
			this.importanceChkBox.Text = "Have an importance of:";
			this.importanceChkBox.Visible = false;
			// 
			// phraseChkBox
			// 
			this.phraseChkBox.Location = new System.Drawing.Point(8, 152);
			this.phraseChkBox.Name = "phraseChkBox";
			this.phraseChkBox.Size = new System.Drawing.Size(272, 24);
			this.phraseChkBox.TabIndex = 3;
			this.phraseChkBox.Text = "   Contain this word or phrase in the subject:";
			// 
			// sensitivityChkBox
			// 
			this.sensitivityChkBox.Location = new System.Drawing.Point(8, 216);
			this.sensitivityChkBox.Name = "sensitivityChkBox";
			this.sensitivityChkBox.Size = new System.Drawing.Size(144, 24);
			this.sensitivityChkBox.TabIndex = 5;
			this.sensitivityChkBox.Text = "   Have a sensitivity of:";
			// 
			// phraseTextBox
			// 
			this.phraseTextBox.Location = new System.Drawing.Point(32, 184);
			this.phraseTextBox.Name = "phraseTextBox";
			this.phraseTextBox.Size = new System.Drawing.Size(288, 20);
			this.phraseTextBox.TabIndex = 4;
			this.phraseTextBox.Text = "";
			// 
			// sensitivityChkLBox
			// 
			this.sensitivityChkLBox.Items.AddRange(new object[] {
																	"Confidential",
																	"Private",
																	"Personal",
																	"Normal"});
			this.sensitivityChkLBox.Location = new System.Drawing.Point(176, 216);
			this.sensitivityChkLBox.Name = "sensitivityChkLBox";
			this.sensitivityChkLBox.Size = new System.Drawing.Size(144, 64);
			this.sensitivityChkLBox.TabIndex = 6;
			// 
			// importanceLabel
			// 
			this.importanceLabel.Location = new System.Drawing.Point(8, 40);
			this.importanceLabel.Name = "importanceLabel";
			this.importanceLabel.Size = new System.Drawing.Size(312, 23);
			this.importanceLabel.TabIndex = 4;
			this.importanceLabel.Text = "Send a notification for reminders generated by items that...";
			// 
			// mainLabel
			// 
			this.mainLabel.Location = new System.Drawing.Point(16, 8);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(336, 88);
			this.mainLabel.TabIndex = 2;
			// 
			// ApplyBtn
			// 
			this.ApplyBtn.Enabled = false;
			this.ApplyBtn.Location = new System.Drawing.Point(152, 472);
			this.ApplyBtn.Name = "ApplyBtn";
			this.ApplyBtn.TabIndex = 3;
			this.ApplyBtn.Text = "Apply";
			this.ApplyBtn.Visible = false;
			this.ApplyBtn.Click += new System.EventHandler(this.ApplyBtn_Click);
			// 
			// RulesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 504);
			this.Controls.Add(this.ApplyBtn);
			this.Controls.Add(this.RulesTabControl);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "RulesForm";
			this.Text = "SMS Rules";
			this.Load += new System.EventHandler(this.RulesForm_Load);
			this.RulesTabControl.ResumeLayout(false);
			this.optimisePage.ResumeLayout(false);
			this.OptimiseRulesGBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optimiseDataGrid)).EndInit();
			this.NewMailPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ReminderPage.ResumeLayout(false);
			this.ReminderOptionsGBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog without saving anything, so edits to
			// definitionDS and to the notification controls are not written.
			DialogResult = DialogResult.Cancel;
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				try
				{
					// CloseReminder runs first in the same try, so a reminder validation failure
					// or any other reminder error also skips CloseNewMail.
					CloseReminder();

					CloseNewMail();
				}
				catch (System.ArgumentException)
				{
					// Only ArgumentException, the validation failure, reaches the outer catch.
					// There the message is shown and DialogResult stays unset, so the user can
					// correct the settings. Any other save error is absorbed here.
					throw;
				}
				catch
				{
				}

				try
				{
					// Replacement rules are saved only after both notification tabs passed
					// validation.
					OptimiseFunctions.SetOptimiseDefs(definitionDS);
				}
				catch (System.IO.FileNotFoundException)
				{
					// A missing file is rethrown so the user is told about it; the dialog then
					// still closes with OK.
					throw;
				}
				catch
				{
				}

				// A failed validation and a missing dictionary reach the catches below; other
				// failures while saving are absorbed by the inner catches, so the dialog closes
				// with OK.
				this.DialogResult = DialogResult.OK;
			}
			catch (System.IO.FileNotFoundException eX)
			{
				MessageBox.Show(eX.Message, "EmailSMS Optimise Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				this.DialogResult = DialogResult.OK;
			}
			catch(System.ArgumentException eX)
			{
				System.Windows.Forms.MessageBox.Show(eX.Message , "Invalid Arguments" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
			}
		}

		private void addButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Leaves replace mode, so a later edit of the With box does not re-enable the
				// Replace button.
				this._replace = false;

				// Emptiness is checked on the untrimmed text, while the stored values below are
				// trimmed.
				if(this.replaceTextBox.Text == "")
					throw new ArgumentException("Please enter a value in the Replace field.");

				if(this.withTextBox.Text == "")
					throw new ArgumentException("Please enter a value in the With field");

				System.Data.DataRow[] FoundRows;

				// Single quotes are doubled so the phrase is a valid literal in the Select filter:
				// don't becomes phrase = 'don''t'. Matching follows the table's case-sensitivity
				// setting.
				FoundRows =	definitionDS.Tables[0].Select("phrase = '" + this.replaceTextBox.Text.Trim().Replace("'", "''") + "'");

				if(FoundRows.Length > 0)
				{
					// Adding an existing phrase overwrites it: every matching row is removed
					// before the new row is added, so this path leaves one row per phrase.
					for(int i = 0 ; i < FoundRows.Length ; i++)
						definitionDS.Tables[0].Rows.Remove(FoundRows[i]);
				}

				DataRow newRow = definitionDS.Tables[0].NewRow();

				// New rules start enabled. Use is the only column the grid lets the user edit,
				// because the Replace and With columns are read-only.
				newRow["use"] = true;
				newRow["phrase"] = this.replaceTextBox.Text.Trim();
				newRow["replace"] = this.withTextBox.Text.Trim();		

				definitionDS.Tables[0].Rows.Add(newRow);
			}
			catch(ArgumentException eX)
			{
				// Validation messages go to the user. Other errors are logged through whichever
				// trace route Initialise chose.
				System.Windows.Forms.MessageBox.Show(eX.Message);
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsForm.SMSRulesForm.AddButton_Click");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
				{
					TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.AddButton_Click");
					TraceLog.ProcessExceptions(eX);
				}
			}
		}

		private void RulesForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				#region SELECT STARTING TAB
				// Indices follow the order in which InitializeComponent added the pages:
				// Optimisation 0, New Mail 1, Reminder 2.
				switch(_ruleForm)
				{
					case "optimise" :
						this.RulesTabControl.SelectedIndex = 0;
						break;
					case "reminder" :
						this.RulesTabControl.SelectedIndex = 2;
						break;
					case "newmail" :
						this.RulesTabControl.SelectedIndex = 1;
						break;
					default :
						this.RulesTabControl.SelectedIndex = 0;
						break;

				}
				#endregion

				// Both notification pages load before the rules. Their wrapped exceptions land in
				// the general catch below, which also skips loading the optimise grid.
				LoadReminderPage();

				LoadMailPage();

				// Replaces the empty DataSet from Initialise. The code expects the first table to
				// hold use, phrase and replace columns, matching the grid column styles.
				definitionDS = OptimiseFunctions.GetOptimiseDefs();

				// The grid is bound through the sorted DefaultView, so CurrentRowIndex in the
				// handlers counts rows in sorted order. The Use, Replace and With column styles
				// apply only if the table's name equals the style's mapping name, definition.
				System.Data.DataView dView = this.definitionDS.Tables[0].DefaultView;

				dView.Sort = "phrase ASC";

				optimiseDataGrid.DataSource = dView;
			}
			catch (System.IO.FileNotFoundException eX)
			{
				// The form still opens, with the notification tabs filled and the rules grid left
				// unbound.
				MessageBox.Show(eX.Message, "EmailSMS Optimise Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			catch (Exception eX)
			{
				System.Diagnostics.Trace.WriteLine("Zentetro.OptionsForm.SMSRulesForm.RulesForm_Load\nRules form failed to load.");
				Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
			}
		}

		private void LoadMailPage()
		{
			try
			{
				this.MailMainLabel.Text = "A notification SMS can be sent to your mobile phone when a new";
				this.MailMainLabel.Text += " email arrives in your inbox. The notification can be generated based";
				this.MailMainLabel.Text += " on the new email's importance, sensitivity or subject.";
				this.MailMainLabel.Text += "\n\nOutlook MUST be running in order for New Mail notification to send an SMS.";

				// Enabled is set explicitly because CheckedChanged fires only when the value
				// changes. If the box stays unchecked, no handler runs and the combo would
				// otherwise remain enabled.
				this.MailImportanceChkBox.Checked = RegistryFunctions.UseNewMailImportance();
				this.MailImportanceCmbBox.Enabled = MailImportanceChkBox.Checked;
				// The stored importance is the combo index as text: 0 Low, Normal or High; 1
				// Normal or High; 2 High; 3 Normal; 4 Low. A stored -1 clears the selection.
				this.MailImportanceCmbBox.SelectedIndex = Convert.ToInt32(RegistryFunctions.GetNewMailImportance());

				this.MailPhraseChkBox.Checked = RegistryFunctions.UseNewMailPhrase();
				this.MailPhraseTxtBox.Text = RegistryFunctions.GetNewMailPhrase();
				this.MailPhraseTxtBox.Enabled = MailPhraseChkBox.Checked;

				this.MailSensitivityChkBox.Checked = RegistryFunctions.UseNewMailSensitivity();
				this.MailSensitivityChkLBox.Enabled = MailSensitivityChkBox.Checked;
				LoadNewMailSensitivityValues();
			}
			catch (Exception eX)
			{
				throw new Exception("Zentetro.OptionsForm.SMSRulesForm.LoadMailPage", eX);
			}
		}

		private void LoadReminderPage()
		{
			try
			{
				this.mainLabel.Text = "An SMS can be sent to your mobile phone as a reminder of an Appointment or Task. ";
				this.mainLabel.Text += "The SMS can be scheduled based on the importance, subject or sensitivity";
				this.mainLabel.Text += " of the item that generated the reminder.";

				this.mainLabel.Text += "\n\nOutlook DOES NOT need to be running once an SMS reminder has been scheduled.";

				// importanceChkBox is hidden and outside the tab order, so the value read here is
				// what sets it, and that value alone enables importanceCmbBox.
				this.importanceChkBox.Checked = RegistryFunctions.UseReminderImportance();
				this.importanceCmbBox.Enabled = importanceChkBox.Checked;
				this.importanceCmbBox.SelectedIndex = Convert.ToInt32(RegistryFunctions.GetReminderImportance());

				this.phraseChkBox.Checked = RegistryFunctions.UseReminderPhrase();
				this.phraseTextBox.Text = RegistryFunctions.GetReminderPhrase();
				this.phraseTextBox.Enabled = phraseChkBox.Checked;

				this.sensitivityChkBox.Checked = RegistryFunctions.UseReminderSensitivity();
				this.sensitivityChkLBox.Enabled = sensitivityChkBox.Checked;
				LoadReminderSensitivityValues();
			}
			catch (Exception eX)
			{
				throw new Exception("Zentetro.OptionsForm.SMSRulesForm.LoadReminderPage", eX);
			}
		}

		private void replaceButton_Click(object sender, System.EventArgs e)
		{
			System.Data.DataRow foundRow;

			string Original = "";
			try
			{
				this._replace = false;

				Original = this.optimiseDataGrid[this.optimiseDataGrid.CurrentRowIndex,1].ToString();

				System.Data.DataRow[] FoundRows;

				// Finds the rows by the text in the Replace box. That text matches the selected
				// grid phrase here, because editing it disables this button.
				FoundRows =	definitionDS.Tables[0].Select("phrase = '" + this.replaceTextBox.Text.Trim().Replace("'", "''") + "'");

				// Duplicates after the first match are removed, so only one row receives the new
				// replacement. That row keeps its existing Use flag.
				if(FoundRows.Length > 1)
				{
					for(int idx = 1 ; idx < FoundRows.Length ; idx++)
						definitionDS.Tables[0].Rows.Remove(FoundRows[idx]);
			
						
				}

				foundRow = FoundRows[0];

				foundRow["replace"] = this.withTextBox.Text.Trim();		
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsForm.SMSRulesForm.ReplaceButton_Click");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
				{
					TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.ReplaceButton_Click");
					TraceLog.ProcessExceptions(eX);
				}
			}
		}

		private void optimiseDataGrid_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Column 1 is phrase and column 2 is replace, following the Use, Replace, With
				// column order. Setting the Replace text raises replaceTextBox_TextChanged, which
				// clears _replace and disables Delete, so both are set again afterwards.
				this.replaceTextBox.Text = this.optimiseDataGrid[this.optimiseDataGrid.CurrentRowIndex,1].ToString();
				this.withTextBox.Text = this.optimiseDataGrid[this.optimiseDataGrid.CurrentRowIndex,2].ToString();
				this.deleteButton.Enabled = true;

				// Set only after both boxes are filled, so a later user edit of the With box
				// enables Replace.
				this._replace = true;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsForm.SMSRulesForm.optimiseDataGrid_Click");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
				{
					TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.optimiseDataGrid_Click");
					TraceLog.ProcessExceptions(eX);
				}
			}
		}

		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			string Original = "";
			try
			{
				this._replace = false;

				Original = this.optimiseDataGrid[this.optimiseDataGrid.CurrentRowIndex,1].ToString();

				System.Data.DataRow[] FoundRows;

				// Removes every row with the Replace box's phrase. Rows.Remove drops rows outright
				// rather than marking them deleted, so they are absent from definitionDS when it
				// is saved.
				FoundRows =	definitionDS.Tables[0].Select("phrase = '" + this.replaceTextBox.Text.Replace("'", "''") + "'");

				for(int idx = 0 ; idx < FoundRows.Length ; idx++)
					definitionDS.Tables[0].Rows.Remove(FoundRows[idx]);			
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsForm.SMSRulesForm.deleteButton_Click");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
				{
					TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.deleteButton_Click");
					TraceLog.ProcessExceptions(eX);
				}
			}
		}

		private void replaceTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any edit of the phrase breaks the link to the selected row. Replace and Delete
				// stay off until a row is selected again, while Add stays available.
				this._replace = false;

				this.replaceButton.Enabled = false;
				this.deleteButton.Enabled = false;
			}
			catch(Exception eX)
			{
				TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.replaceTextBox_TextChanged");
				TraceLog.ProcessExceptions(eX);
			}
		}

		private void withTextBox_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Replace is offered only when a row was selected and its phrase has not been
				// edited since.
				if(this._replace)
					this.replaceButton.Enabled = true;
			}
			catch(Exception eX)
			{
				TraceLog.WriteLine("Zentetro.OptionsForm.SMSRulesForm.withTextBox_TextChanged");
				TraceLog.ProcessExceptions(eX);
			}
		}

		private void reminderPage_Click(object sender, System.EventArgs e)
		{
			// Attached to the Reminder tab's Click event; its body does nothing.
			try
			{
			}
			catch
			{

			}
		}

		private void LoadReminderSensitivityValues()
		{
			try
			{
				string sensitivityValues;

				sensitivityValues = RegistryFunctions.GetReminderSensitivity();

				// Stored as comma-separated item indices; for example, "0,2" checks Confidential
				// and Personal. RemoveEmptyEntries makes an empty string check nothing. Items are
				// only ever checked here, never unchecked.
				string[] splitValues = sensitivityValues.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);

				for(int idx = 0 ; idx < splitValues.Length ; idx++)
					this.sensitivityChkLBox.SetItemChecked(Convert.ToInt32(splitValues[idx]),true);
			}
			catch(Exception eX)
			{
				throw new Exception("Zentetro.OptionsForms.SMSRulesForm.LoadReminderSensitivityValues" , eX);
			}
		}

		private void LoadNewMailSensitivityValues()
		{
			try
			{
				string sensitivityValues;

				sensitivityValues = RegistryFunctions.GetNewMailSensitivity();

				// Uses the same index format as the reminder list, applied to the new-mail list.
				string[] splitValues = sensitivityValues.Split(new char[]{','}, StringSplitOptions.RemoveEmptyEntries);

				for(int idx = 0 ; idx < splitValues.Length ; idx++)
					this.MailSensitivityChkLBox.SetItemChecked(Convert.ToInt32(splitValues[idx]),true);
			}
			catch(Exception eX)
			{
				throw new Exception("Zentetro.OptionsForms.SMSRulesForm.LoadNewMailSensitivityValues" , eX);
			}
		}

		private void CloseReminder()
		{
			string sensitivityValues = "";

			try
			{
				#region VALIDATE CHANGES
				// Enforced only when the caller enabled reminder notifications; with the flag
				// false, all three criteria may be off. Validation comes before every write, so a
				// failure saves nothing.
				if(!this.sensitivityChkBox.Checked &&
					!this.importanceChkBox.Checked &&
					!this.phraseChkBox.Checked && 
					this._useReminderBln)
					throw new ArgumentException("At least one reminder notification must be set");
				#endregion

				#region IMPORTANCE SECTION
				RegistryFunctions.SetUseReminderImportance(this.importanceChkBox.Checked);
				// SelectedIndex is stored as text, so with nothing selected the stored value is
				// -1.
				RegistryFunctions.SetReminderImportance(this.importanceCmbBox.SelectedIndex.ToString());
				#endregion

				#region SUBJECT PHRASE SECTION
				RegistryFunctions.SetUseReminderPhrase(this.phraseChkBox.Checked);

				RegistryFunctions.SetReminderPhrase(this.phraseTextBox.Text);
				#endregion

				#region SENSITIVITY SECTION
				// Builds the list that LoadReminderSensitivityValues reads back. Checking
				// Confidential and Personal gives "0,2,", and the trailing comma is then removed
				// to leave "0,2"; with nothing checked the value stays empty.
				for(int idx = 0 ; idx < this.sensitivityChkLBox.Items.Count ; idx++)
				{
					if(this.sensitivityChkLBox.GetItemChecked(idx))
					{
						sensitivityValues += idx.ToString() + ",";
					}
				}

				if(sensitivityValues.Length > 0)
					sensitivityValues = sensitivityValues.Remove(sensitivityValues.Length -1 , 1);

				RegistryFunctions.SetUseReminderSensitivity(this.sensitivityChkBox.Checked);

				RegistryFunctions.SetReminderSensitivity(sensitivityValues);
				#endregion
			}
			catch(ArgumentException eX)
			{
				// Rethrown as ArgumentException so that OKButton_Click and ApplyBtn_Click show the
				// message. Any other failure is wrapped as a plain Exception, which those callers
				// absorb or rethrow instead.
				throw new ArgumentException(eX.Message);
			}	
			catch(Exception eX)
			{
				throw new Exception("Zentetro.OptionsScreen.SMSRulesForm.CloseReminder." , eX);
			}
		}

		private void CloseNewMail()
		{
			string sensitivityValues = "";

			try
			{
				#region VALIDATE CHANGES
				// Same rule as in CloseReminder, governed here by _useNewMailBln.
				if(!this.MailSensitivityChkBox.Checked &&
					!this.MailImportanceChkBox.Checked &&
					!this.MailPhraseChkBox.Checked && 
					this._useNewMailBln)
					throw new ArgumentException("At least one new mail notification must be set");
				#endregion

				#region IMPORTANCE SECTION
				RegistryFunctions.SetUseNewMailImportance(this.MailImportanceChkBox.Checked);
				RegistryFunctions.SetNewMailImportance(this.MailImportanceCmbBox.SelectedIndex.ToString());
				#endregion

				#region SUBJECT PHRASE SECTION
				RegistryFunctions.SetUseNewMailPhrase(this.MailPhraseChkBox.Checked);

				RegistryFunctions.SetNewMailPhrase(this.MailPhraseTxtBox.Text);
				#endregion

				#region SENSITIVITY SECTION
				for(int idx = 0 ; idx < this.MailSensitivityChkLBox.Items.Count ; idx++)
				{
					if(this.MailSensitivityChkLBox.GetItemChecked(idx))
					{
						sensitivityValues += idx.ToString() + ",";
					}
				}

				if(sensitivityValues.Length > 0)
					sensitivityValues = sensitivityValues.Remove(sensitivityValues.Length -1 , 1);

				RegistryFunctions.SetUseNewMailSensitivity(this.MailSensitivityChkBox.Checked);

				RegistryFunctions.SetNewMailSensitivity(sensitivityValues);
				#endregion
			}
			catch(ArgumentException eX)
			{
				throw new ArgumentException(eX.Message);
			}	
			catch(Exception eX)
			{
				throw new Exception("Zentetro.OptionsScreen.SMSRulesForm.CloseNewMail." , eX);
			}
		}

		private void importanceChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Keeps the importance combo usable only while its criterion is checked. The five
				// handlers below follow the same pattern for their own controls.
				this.importanceCmbBox.Enabled = importanceChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.importanceChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.importanceChkBox_CheckChanged");
			}
		}

		private void phraseChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.phraseTextBox.Enabled = phraseChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.phraseChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.phraseChkBox_CheckChanged");
			}
		}

		private void sensitivityChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.sensitivityChkLBox.Enabled = sensitivityChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.sensitivityChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.sensitivityChkBox_CheckChanged");
			}
		}

		private void MailImportanceChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.MailImportanceCmbBox.Enabled = MailImportanceChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailImportanceChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailImportanceChkBox_CheckChanged");
			}
		}

		private void MailPhraseChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.MailPhraseTxtBox.Enabled = MailPhraseChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailPhraseChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailPhraseChkBox_CheckChanged");
			}
		}

		private void MailSensitivityChkBox_CheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.MailSensitivityChkLBox.Enabled = MailSensitivityChkBox.Checked;
			}
			catch(Exception eX)
			{
				if(this.TraceLog == null)
				{
					System.Diagnostics.Trace.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailSensitivityChkBox_CheckChanged");
					Zentetro.ErrorHandling.TraceHandling.ProcessException(eX);
				}
				else
					this.TraceLog.WriteLine("Zentetro.OptionsScreen.SMSRulesForm.MailSensitivityChkBox_CheckChanged");
			}
		}

		private void ApplyBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Saves only the visible tab, chosen by the page's Name, and does not close the
				// dialog. The button is created hidden and disabled.
				switch(this.RulesTabControl.SelectedTab.Name)
				{
					case "optimisePage" :
						OptimiseFunctions.SetOptimiseDefs(definitionDS);
						break;
					case "NewMailPage" :
						this.CloseNewMail();
						break;
					case "ReminderPage" :
						this.CloseReminder();
						break;
					default:
						break;
				}
			}
			catch(ArgumentException eX)
			{
				// Validation messages are shown to the user; other errors are wrapped and rethrown
				// out of the click handler.
				System.Windows.Forms.MessageBox.Show(eX.Message , "Invalid Arguments" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
			}
			catch(Exception eX)
			{
				throw new Exception("Zentetro.OptionsScreen.SMSRulesForm.ApplyBtn_Click." , eX);
			}
		}

		private void ChangeSavedStatus(object sender, System.EventArgs e)
		{
		}
	}
}
