/*
 * Tests the non-form parts one at a time: account storage under HKCU software\zentetro, the
 * gateway web service, the sent-items log, message splitting and time stamps, the
 * regular-expression checks, the notification rules and the optimise dictionary. Most tests are
 * direct calls with fixed inputs, and their expected outputs pin down the current rules.
 */
using System;
using System.Collections;
using System.Data;
using Microsoft.Win32;
using Xunit;
using Zentetro.RegistryFunctions;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.SentItems;
using MS_Outlook = Microsoft.Office.Interop.Outlook;

namespace Zentetro.Tests
{
	public class GatewayPartsTests
	{
		[Fact]
		public void NewProfileIsReadBack()
		{
			RegistryFunctions.RegistryFunctions.createNewProfile("ann@example.com", "secret", "ann@mail.com", "0411111111");
			SortedList values = RegistryFunctions.RegistryFunctions.getVariables("ann@example.com");
			Assert.Equal("ann@example.com", values["uid"]);
			Assert.Equal("secret", values["pwd"]);
			Assert.Equal("ann@mail.com", values["returnAddress"]);
			// The registry value named password differs from the plain text that was given, yet
			// getVariables returns the plain text again.
			Assert.NotEqual("secret", Registry.CurrentUser.OpenSubKey("software\\zentetro\\ann@example.com").GetValue("password"));
		}

		[Fact]
		public void FirstEntryMakesTheKeyAndTheDefaultAccount()
		{
			// The whole key is deleted, without throwing if it is absent, so checkAccountKey
			// starts out false.
			Registry.CurrentUser.DeleteSubKeyTree("software\\zentetro", false);
			Assert.False(RegistryFunctions.RegistryFunctions.checkAccountKey());
			RegistryFunctions.RegistryFunctions.createRegistryEntry("first@example.com", "pw", "first@mail.com", "0400000009");
			Assert.True(RegistryFunctions.RegistryFunctions.checkAccountKey());
			// With no earlier account, the first entry becomes the default and getPassword reads
			// its password.
			Assert.Equal("first@example.com", RegistryFunctions.RegistryFunctions.getDefaultAccount());
			Assert.Equal("pw", RegistryFunctions.RegistryFunctions.getPassword());
		}

		[Fact]
		public void ProxySettingTakesEffect()
		{
			StandIns.DemoAccount();
			RegistryFunctions.RegistryFunctions.setUseProxy(true);
			Assert.True(RegistryFunctions.RegistryFunctions.UseProxy());
			RegistryFunctions.RegistryFunctions.setUseProxy(false);
			Assert.False(RegistryFunctions.RegistryFunctions.UseProxy());
		}

		[Fact]
		public void GatewayAnswersItsVersion()
		{
			StandIns.EnsureGateway();
			using (RegistryFunctions.com.zentetro.xml.ISOAPServerservice server = new RegistryFunctions.com.zentetro.xml.ISOAPServerservice())
				Assert.Contains("stand-in", server.RedWebServiceVersion());
		}

		[Fact]
		public void SentItemsAreLoggedAndCleared()
		{
			StandIns.DemoAccount();
			// The last argument is a number:id result, as ConfirmLoginDetails produces. The entry
			// is logged as Completed under the default account.
			new SentItemFunctions().AddNewEntry("SMS Message", "0412345678", "hello log", "", "0412345678:1");
			DataTable table = SentItemFunctions.LoadXmlFile(SentItemFunctions.CreateTable());
			// New entries are appended, so the last row is the one just added.
			DataRow row = table.Rows[table.Rows.Count - 1];
			Assert.Equal("hello log", row["Message"]);
			Assert.Equal("Completed", row["Status"]);
			Assert.Equal("demo@zentetro.com", row["Account"]);
			SentItemFunctions.ClearLog();
			Assert.Equal(0, SentItemFunctions.LoadXmlFile(SentItemFunctions.CreateTable()).Rows.Count);
			using (SentItemsForm usage = new SentItemsForm())
			{
				usage.Show();
				// The exit button hides the usage form; it is not disposed until the using block
				// ends.
				StandIns.Click(usage, "exitButton");
				Assert.False(usage.Visible);
			}
		}

		[Fact]
		public void MessagesSplitPast160Characters()
		{
			Assert.Equal(1, SMSInterfaceClass.MessageCounter(new string('a', 160)));
			Assert.Equal(2, SMSInterfaceClass.MessageCounter(new string('a', 161)));
			// Each part holds up to 156 characters after its "n/m\n" prefix, while a single
			// unsplit message takes up to 160. So 313 needs 3 parts, since 2 × 156 = 312.
			Assert.Equal(3, SMSInterfaceClass.MessageCounter(new string('a', 313)));
			string[] parts = SMSInterfaceClass.parseMessage(new string('a', 156) + "bcdefghijk", 2);
			// 156 a's plus the 4-character prefix make the first part 160 characters long; the
			// remaining 10 go to part 2.
			Assert.Equal("1/2\n" + new string('a', 156), parts[0]);
			Assert.Equal("2/2\nbcdefghijk", parts[1]);
			Assert.Equal(new[] { "short" }, SMSInterfaceClass.parseMessage("short", 1));
		}

		[Fact]
		public void TimeStampIsAddedAndRemoved()
		{
			string stamped = SMSInterfaceClass.AppendTimeStamp("hi", "10:15 1/1/30");
			Assert.Equal("hi\n10:15 1/1/30", stamped);
			Assert.Equal("hi", SMSInterfaceClass.RemoveTimeStamp(stamped, "10:15 1/1/30"));
			// Text that has no stamp comes back unchanged.
			Assert.Equal("hi", SMSInterfaceClass.RemoveTimeStamp("hi", "10:15 1/1/30"));
		}

		[Fact]
		public void RegularExpressionsCheckInput()
		{
			Assert.True(RegExFunctions.ValidateEmail("ann@example.com"));
			Assert.False(RegExFunctions.ValidateEmail("ann.example.com"));
			// Spaces inside a number are accepted, but letters are not.
			Assert.True(RegExFunctions.CheckNumber("04 1234 5678"));
			Assert.False(RegExFunctions.CheckNumber("12ab"));
			Assert.True(RegExFunctions.CheckMobileEmail("0412345678@sms.example.com"));
			Assert.True(RegExFunctions.CheckReplyString("+Zentetro1"));
			// A reply string with a space is refused, while a leading plus is accepted.
			Assert.False(RegExFunctions.CheckReplyString("my reply"));
			Assert.True(RegExFunctions.CheckNotifyString("+61412345678"));
			Assert.False(RegExFunctions.CheckNotifyString("0412a"));
		}

		[Fact]
		public void NotificationRulesFollowTheSettings()
		{
			Assert.True(NotifyFunctions.CheckNotifyImportance(MS_Outlook.OlImportance.olImportanceLow, "0"));
			Assert.True(NotifyFunctions.CheckNotifyImportance(MS_Outlook.OlImportance.olImportanceNormal, "1"));
			Assert.False(NotifyFunctions.CheckNotifyImportance(MS_Outlook.OlImportance.olImportanceNormal, "2"));
			Assert.True(NotifyFunctions.CheckNotifyImportance(MS_Outlook.OlImportance.olImportanceLow, "4"));
			Assert.True(NotifyFunctions.CheckNotifyPhrase("URGENT: call", "urgent"));
			// The phrase matches regardless of case, but only as a whole word.
			Assert.False(NotifyFunctions.CheckNotifyPhrase("urgently", "urgent"));
			Assert.True(NotifyFunctions.CheckNotifySensitivity(MS_Outlook.OlSensitivity.olPrivate, "0,1"));
			// The importance and sensitivity arguments are lists of setting codes; these cases pin
			// down which combinations trigger a notification.
			Assert.False(NotifyFunctions.CheckNotifySensitivity(MS_Outlook.OlSensitivity.olNormal, "0,1,2"));
		}

		[Fact]
		public void OptimiseUsesTheShippedDictionary()
		{
			DataSet saved = OptimiseFunctions.GetOptimiseDefs();
			// Accepting the changes before saving writes the shipped definitions back as they are,
			// so the dictionary stays the same.
			saved.AcceptChanges();
			OptimiseFunctions.SetOptimiseDefs(saved);
			string optimised = OptimiseFunctions.OptimiseMessage("See you Tomorrow, thanks");
			Assert.Equal("See you 2moro, thx", optimised);
			// Deoptimising restores the words but not their case, so Tomorrow comes back as
			// tomorrow.
			Assert.Equal("See you tomorrow, thanks", OptimiseFunctions.DeoptimiseMessage(optimised));
		}
	}
}
