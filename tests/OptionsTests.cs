/*
 * Drives the options form, the advanced proxy form and the rules form, then reads the saved
 * settings back through RegistryFunctions or OptimiseFunctions. Each test starts from
 * StandIns.DemoAccount. A refused OK shows one dialog, while a valid OK shows none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Zentetro.Tests.StandIns;
using Zentetro.OptionsScreen;
using Zentetro.SMS.InterfaceFunctions;
using Registry = Zentetro.RegistryFunctions.RegistryFunctions;

namespace Zentetro.Tests
{
	public class OptionsTests
	{
		[Fact]
		public void OkSavesOptionsAndRefusesABadReplyNumber()
		{
			StandIns.DemoAccount();
			using (optionsForm options = new optionsForm("express"))
			{
				options.Show();
				Find<CheckBox>(options, "previewCheckBox").Checked = false;
				Find<CheckBox>(options, "optimiseCheckBox").Checked = true;
				Find<RadioButton>(options, "mobileRadioBtn").Checked = true;
				Find<TextBox>(options, "replyTxtBox").Text = "my reply";
				Assert.StartsWith("Invalid Reply Number Entered!", Click(options, "okButton").Single());
				// The refused OK writes no reply number, so 0400000000 is still stored.
				Assert.Equal("0400000000", Registry.getReplyNumber());

				Find<TextBox>(options, "replyTxtBox").Text = "0400111222";
				Assert.Empty(Click(options, "okButton"));
				Assert.Equal(DialogResult.OK, options.DialogResult);
			}
			Assert.False(Registry.UsePreview());
			Assert.True(Registry.UseOptimise());
			// Choosing the mobile radio button turns email reply off.
			Assert.False(Registry.getUseEmailReply());
			Assert.Equal("0400111222", Registry.getReplyNumber());
		}

		[Fact]
		public void AdvancedOkTurnsTheProxyOn()
		{
			StandIns.DemoAccount();
			using (ProxyForm advanced = new ProxyForm())
			{
				advanced.Show();
				Find<CheckBox>(advanced, "proxyCheckBox").Checked = true;
				Find<TextBox>(advanced, "proxyAddTBox").Text = "proxy.example.com";
				Find<TextBox>(advanced, "signatureTextBox").Text = "Ann";
				Click(advanced, "okButton");
			}
			Assert.True(Registry.UseProxy());
			Assert.Equal("proxy.example.com", Registry.getProxyAddress());
			// The port field was left untouched, yet 8080 is saved along with the address.
			Assert.Equal("8080", Registry.getProxyPort());
			Assert.Equal("Ann", Registry.getSignature());
			StandIns.DemoAccount();
		}

		[Fact]
		public void RulesSaveADictionaryRowThatOptimisingApplies()
		{
			StandIns.DemoAccount();
			using (RulesForm rules = new RulesForm("optimise", false, false))
			{
				rules.Show();
				DataGrid grid = Find<DataGrid>(rules, "optimiseDataGrid");
				// DataView.Find searches the view's sort key, so the grid row for "great" is
				// selected before the delete.
				grid.CurrentRowIndex = ((DataView)grid.DataSource).Find("great");
				Find<TextBox>(rules, "withTextBox").Text = "gr8!";
				Click(rules, "deleteButton");
				Click(rules, "replaceButton");
				Find<TextBox>(rules, "replaceTextBox").Text = "birthday";
				Find<TextBox>(rules, "withTextBox").Text = "bday";
				// After the replace button, birthday to bday is added as a new row. OK saves the
				// dictionary, which OptimiseMessage then reads.
				Click(rules, "addButton");
				Click(rules, "OKButton");
			}
			// Both the new row and the shipped tomorrow to 2moro rule are applied.
			Assert.Equal("happy bday 2moro", OptimiseFunctions.OptimiseMessage("happy birthday tomorrow"));
		}

		[Fact]
		public void RulesOkWarnsWhenNoReminderRuleIsSet()
		{
			StandIns.DemoAccount();
			Registry.SetUseReminderImportance(false);
			using (RulesForm rules = new RulesForm("reminder", true, false))
			{
				rules.Show();
				// With reminder importance off and no other reminder rule, OK shows this warning
				// and the form does not close with OK.
				Assert.Equal("Invalid Arguments: At least one reminder notification must be set", Click(rules, "OKButton").Single());
				Assert.NotEqual(DialogResult.OK, rules.DialogResult);
			}
			StandIns.DemoAccount();
		}
	}
}
