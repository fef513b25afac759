/*
 * Drives the account forms through their user interface and then checks what ends up in the
 * registry. The wizard test walks NewAccount page by page by pressing its next button through
 * StandIns.Click. The list that Click returns holds the texts of any dialogs shown on the way. The
 * manager test reads the table bound to AccManForm's grid and removes one row. Each form is
 * created in a using block, so it is disposed before the later asserts read stored settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Zentetro.Tests.StandIns;
using Zentetro.AccountForms;
using Zentetro.AccountControls;

namespace Zentetro.Tests
{
	public class AccountTests
	{
		[Fact]
		public void WizardRefusesABadUserNameThenCreatesTheDefaultAccount()
		{
			// EnsureGateway runs before the wizard is built, as it does in
			// GatewayAnswersItsVersion.
			StandIns.EnsureGateway();
			using (NewAccount wizard = new NewAccount())
			{
				wizard.Show();
				Find<TextBox>(wizard, "uidTBox").Text = "not an address";
				Find<TextBox>(wizard, "pwdTBox").Text = "demo";
				// A user name that is not an address gives exactly one dialog, and the wizard
				// stays on the account page instead of moving on.
				List<string> refused = Click(wizard, "nextButton");
				Assert.StartsWith("Invalid Account Details!: The username is invalid, please use a valid email address", refused.Single());
				Assert.True(Find<accountControls>(wizard, "accountControls1").Visible);

				Find<TextBox>(wizard, "uidTBox").Text = "demo@zentetro.com";
				Assert.Empty(Click(wizard, "nextButton"));
				Assert.True(Find<returnEmail>(wizard, "returnEmail1").Visible);
				// The return-address page is filled from the accepted user name, so the valid uid
				// shows up here again.
				Assert.Equal("demo@zentetro.com", Find<TextBox>(wizard, "emailTBox").Text);
				Find<TextBox>(wizard, "myPhoneNoTxt").Text = "0400000001";
				Assert.Empty(Click(wizard, "nextButton"));
				Assert.True(Find<testContol>(wizard, "testContol1").Visible);

				Click(wizard, "testButton");
				Assert.Equal("\tTest Successful !", Find<GroupBox>(wizard, "groupBox1").Text);
				Assert.Empty(Click(wizard, "nextButton"));
				// The registry reads below run after the wizard is disposed, so they see only what
				// its finish step stored.
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
			Assert.Equal("demo@zentetro.com", RegistryFunctions.RegistryFunctions.getDefaultAccount());
			Assert.Equal("0400000001", RegistryFunctions.RegistryFunctions.getReplyNumber());
		}

		[Fact]
		public void ManagerListsAccountsAndRemovesOne()
		{
			StandIns.DemoAccount();
			RegistryFunctions.RegistryFunctions.createNewProfile("bob@example.com", "pw", "bob@example.com", "0411111111");
			using (AccManForm manager = new AccManForm())
			{
				manager.Show();
				DataGrid grid = Find<DataGrid>(manager, "accountGrid");
				DataTable accounts = (DataTable)grid.DataSource;
				DataRow demo = accounts.Select("[Account Name] = 'demo@zentetro.com'").Single();
				Assert.Equal("Default", demo["Options"]);
				Assert.Equal("Zentetro EmailSMS", demo["Provider"]);
				// The grid's current row is set by the row's index in the bound table, so
				// removeButton acts on bob rather than on the default demo account.
				grid.CurrentRowIndex = accounts.Rows.IndexOf(accounts.Select("[Account Name] = 'bob@example.com'").Single());
				Click(manager, "removeButton");
				Assert.DoesNotContain("bob@example.com", RegistryFunctions.RegistryFunctions.AccountList());
				Assert.Contains("demo@zentetro.com", RegistryFunctions.RegistryFunctions.AccountList());
				// Removal updates both the registry account list and the bound table, so the row
				// is gone without rebuilding the form.
				Assert.Empty(accounts.Select("[Account Name] = 'bob@example.com'"));
			}
			// The second manager uses the constructor that takes an ErrorLog, and it must still
			// list the default account exactly once.
			using (AccManForm manager = new AccManForm(new Zentetro.ErrorHandling.ErrorLog()))
			{
				manager.Show();
				Assert.Single(((DataTable)Find<DataGrid>(manager, "accountGrid").DataSource).Select("[Account Name] = 'demo@zentetro.com'"));
			}
		}

		[Fact]
		public void AgreeClickMeansAgreement()
		{
			int agreed = 0;
			using (global::AccountControls.agreementControls terms = new global::AccountControls.agreementControls())
			{
				terms.AgreeClick += delegate { agreed++; };
				Find<CheckBox>(terms, "agreeCBox").Checked = true;
				Find<CheckBox>(terms, "disagreeCBox").Checked = true;
				// Checking the agree box raises AgreeClick once; checking the disagree box
				// afterwards does not raise it again, so the count stays at 1.
				Assert.Equal(1, agreed);
			}
		}
	}
}
