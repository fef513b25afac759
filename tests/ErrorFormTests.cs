/*
 * Checks the text ErrorForm builds when it loads, from values set on it beforehand. Load runs on
 * Show, so each property must be set before Show is called.
 */
using System;
using System.Windows.Forms;
using Xunit;
using Zentetro.ErrorHandling;

namespace Zentetro.Tests
{
	public class ErrorFormTests
	{
		static string Text(Form form, string name)
		{
			// Controls.Find searches nested controls and the first match is used; a name with no
			// match throws.
			return form.Controls.Find(name, true)[0].Text;
		}

		[Fact]
		public void LoadReportsErrorsScheduledDateAndFailures()
		{
			DateTime when = new DateTime(2030, 1, 2, 12, 0, 0);
			using (ErrorForm form = new ErrorForm())
			{
				form.ErrorMsg = "07700: bad number";
				form.futureDate = when.ToOADate();
				form.totalSuccess = 7;
				form.TotalMessages = 10;
				form.Show();
				Assert.Equal("07700: bad number", Text(form, "errorTextBox"));
				Assert.StartsWith("Some errors occured", Text(form, "descLabel"));
				string message = Text(form, "messageTextBox");
				Assert.Contains("Successfully scheduled 7 messages to be sent on " + when.ToString(), message);
				// 10 messages with 7 successes leaves 3 failures. These are reported next to the
				// scheduled date taken from the OLE Automation value.
				Assert.Contains("3 messages failed.", message);
			}
		}

		[Fact]
		public void LoadReportsSuccessForOneMessageSentAtOnce()
		{
			using (ErrorForm form = new ErrorForm())
			{
				form.totalSuccess = 1;
				form.TotalMessages = 1;
				form.Show();
				Assert.Equal("Message successfully sent to all recipients.", Text(form, "descLabel"));
				// With no future date the text says sent instead of scheduled, and a count of 1
				// uses the singular.
				Assert.Equal("Successfully sent 1 message", Text(form, "messageTextBox"));
			}
		}
	}
}
