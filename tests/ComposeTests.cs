/*
 * Sends through MessageForm the way a user would, by filling its text boxes and pressing its
 * buttons. It then checks the dialogs shown and the lines in StandIns.Outbox. Compose sets up the
 * demo account and shows a form in the given mode. Click presses a button through StandIns.Run and
 * passes each dialog to the optional answer callback. The tests cover the preview and status path,
 * scheduling, refusal of empty text, a broadcast group and an MMS attachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Zentetro.Tests.StandIns;
using Zentetro.SMS.MessageForm;

namespace Zentetro.Tests
{
	public class ComposeTests
	{
		/// <summary>Clicks a button of the form; dialogs get answer, then OK, until the status dialog has shown.</summary>
		static List<string> Click(Control form, string button, Action<Form> answer = null)
		{
			// Stopping on any text that contains "Missing" lets a refusal test finish without a
			// status dialog.
			return StandIns.Run(Find<Button>(form, button).PerformClick, dialogs => dialogs.Any(d => d.StartsWith("Sending Status")) || dialogs.Any(d => d.Contains("Missing")), answer);
		}

		static MessageForm Compose(string version, string to, string text)
		{
			StandIns.DemoAccount();
			MessageForm form = new MessageForm(version);
			form.Show();
			Find<TextBox>(form, "recipientTBox").Text = to;
			Find<RichTextBox>(form, "messageTBox").Text = text;
			return form;
		}

		[Fact]
		public void SendGoesThroughThePreviewToEachRecipient()
		{
			using (MessageForm form = Compose("express", "0412345678,0422222222", "compose hello"))
			{
				List<string> dialogs = Click(form, "sendButton");
				// With preview on, the first dialog is the preview showing the recipient count,
				// and the second is the status. The message box is cleared after the send.
				Assert.StartsWith("EmailSMS Message Preview: ", dialogs[0]);
				Assert.Contains("Recipients: 2", dialogs[0]);
				Assert.Contains("Successfully sent 2 messages", dialogs[1]);
				Assert.Equal("", Find<RichTextBox>(form, "messageTBox").Text);
			}
			Assert.Contains("\t0412345678\tzentetro\t", StandIns.Outbox);
			Assert.Contains("\t0422222222\tzentetro\t", StandIns.Outbox);
		}

		[Fact]
		public void ScheduleSendsForTheChosenTime()
		{
			DateTime when = DateTime.Today.AddDays(3).AddHours(8).AddMinutes(30);
			using (MessageForm form = Compose("express", "0412345678", "compose scheduled"))
			{
				// Ticking the schedule box opens DateScheduleForm at once, so the tick runs inside
				// Run and the answer sets the chosen date.
				StandIns.Run(() => Find<CheckBox>(form, "scheduleCheckBox").Checked = true, dialogs => true, dialog => ((DateScheduleForm)dialog).ScheduleDate = when);
				Click(form, "sendButton");
			}
			Assert.Contains("\tscheduled for " + when.ToString("yyyy-MM-dd HH:mm") + "\t0412345678\tzentetro\t", StandIns.Outbox);
		}

		[Fact]
		public void EmptyMessageIsRefused()
		{
			using (MessageForm form = Compose("express", "0412345678", ""))
			{
				string before = StandIns.Outbox;
				List<string> dialogs = Click(form, "sendButton");
				Assert.Equal("Missing Message: Please enter some text or attach MMS content before sending a message", dialogs.Single());
				// The refusal happens before any sending, so the outbox does not change.
				Assert.Equal(before, StandIns.Outbox);
			}
		}

		[Fact]
		public void BroadcastReachesEveryMemberOfANewGroup()
		{
			using (MessageForm form = Compose("broadcast", "", "compose broadcast"))
			{
				// The group editor dialog is answered by entering a name and two comma-separated
				// members and pressing add before it closes.
				StandIns.Run(Find<Button>(form, "btnEditGroups").PerformClick, shown => true, dialog =>
				{
					Find<TextBox>(dialog, "nameTextBox").Text = "Team";
					Find<TextBox>(dialog, "membersTextBox").Text = "0411000001, 0411000002";
					Find<Button>(dialog, "addButton").PerformClick();
				});
				ComboBox groups = Find<ComboBox>(form, "cboGroups");
				// The combo box lists each group with its entry count. Last picks the newest match
				// if an earlier run left a group with the same name.
				groups.SelectedItem = groups.Items.Cast<string>().Last(g => g.StartsWith("Team    [2 entries]"));
				List<string> dialogs = Click(form, "sendButton");
				Assert.Contains("Recipients: 2", dialogs[0]);

				// Back on the messaging tab the typed recipient is used instead of the group, so
				// the preview counts one recipient.
				Find<TabControl>(form, "tabContacts").SelectedTab = Find<TabPage>(form, "tabMessaging");
				Find<TextBox>(form, "recipientTBox").Text = "0412345678";
				Find<RichTextBox>(form, "messageTBox").Text = "compose after broadcast";
				Assert.Contains("Recipients: 1", Click(form, "sendButton")[0]);
			}
			Assert.Contains("\t0411000001\tzentetro\t", StandIns.Outbox);
			Assert.Contains("\t0411000002\tzentetro\t", StandIns.Outbox);
		}

		[Fact]
		public void AttachmentGoesOutAsMms()
		{
			string picture = Path.Combine(Path.GetTempPath(), "compose.gif");
			File.WriteAllBytes(picture, new byte[2048]);
			using (MessageForm form = Compose("express", "0412345678", "compose mms"))
			{
				// The attachment path is taken from the label text. The outbox records the file
				// name and its byte count, here 2048.
				Find<Label>(form, "lblAttachment").Text = picture;
				Click(form, "sendButton");
			}
			Assert.Contains("\tcompose mms\t[MMS compose.gif, 2048 bytes]", StandIns.Outbox);
		}
	}
}
