/*
 * Calls SMSFunctions and MMSFunctions directly, without a form, and checks the dialogs, the lines
 * in StandIns.Outbox and the sent-items log. Recipients returns a SortedList that maps a display
 * key to a number: one bare number keyed by itself and one named entry. Send sets that list, the
 * text and a schedule date, then runs ConfirmLoginDetails until a dialog appears. The
 * SendSMSFunctions tests cover the number list text, finding failures, validation and merging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;
using Zentetro.SMS.Send;
using Zentetro.SMS.SentItems;

namespace Zentetro.Tests
{
	public class SendTests
	{
		static SortedList Recipients()
		{
			SortedList list = new SortedList();
			list.Add("0412345678", "0412345678");
			list.Add("Ann", "0498765432");
			return list;
		}

		static List<string> Send(SMSFunctions sms, string text, double scheduleDate)
		{
			sms.RecipientList = Recipients();
			sms.SMSMessage = text;
			// The date is an OLE Automation value; 0 sends at once.
			sms.ScheduleDate = scheduleDate;
			return StandIns.Run(sms.ConfirmLoginDetails, dialogs => dialogs.Count > 0);
		}

		[Fact]
		public void LongTextIsSentInPartsAndLogged()
		{
			StandIns.DemoAccount();
			string text = new string('a', 156) + "long" + new string('b', 40);
			List<string> dialogs = Send(new SMSFunctions(), text, 0);
			Assert.Contains("Sending Status", dialogs[0]);
			// The 200 characters split into 2 parts of at most 156 text characters each. Sent to 2
			// recipients, that makes 4 messages.
			Assert.Contains("Successfully sent 4 messages", dialogs[0]);
			string outbox = StandIns.Outbox;
			Assert.Contains("\tsent\t0412345678\t", outbox);
			Assert.Contains("\tsent\t0498765432\tzentetro\t", outbox);
			Assert.Contains("1/2\\n" + new string('a', 156), outbox);
			Assert.Contains("2/2\\nlong" + new string('b', 40), outbox);
			DataTable log = SentItemFunctions.LoadXmlFile(SentItemFunctions.CreateTable());
			// The log keeps the whole text once, not the separate parts.
			Assert.Equal(text, log.Rows[log.Rows.Count - 1]["Message"]);
			Assert.Equal("SMS Message", log.Rows[log.Rows.Count - 1]["Activity"]);
		}

		[Fact]
		public void ScheduledTextIsRecordedAsScheduled()
		{
			StandIns.DemoAccount();
			DateTime when = DateTime.Today.AddDays(2).AddHours(9);
			Send(new SMSFunctions(), "scheduled hello", when.ToOADate());
			// A scheduled send shows "scheduled for" and the local time instead of "sent".
			Assert.Contains("scheduled for " + when.ToString("yyyy-MM-dd HH:mm") + "\t0412345678\t", StandIns.Outbox);
		}

		[Fact]
		public void ReminderReturnsItsMessageIds()
		{
			StandIns.DemoAccount();
			SMSFunctions sms = new SMSFunctions();
			sms.IsReminder = true;
			sms.RecipientList = Recipients();
			sms.SMSMessage = "reminder hello";
			sms.ScheduleDate = DateTime.Now.AddHours(3).ToOADate();
			string ids = "";
			// With IsReminder set, the ids come back through the ref string as number:id pairs,
			// one per recipient in key order.
			sms.ConfirmLoginDetails(ref ids);
			Assert.Matches("^0412345678:\\d+,0498765432:\\d+$", ids);
			// Splitting at the first colon and then at the comma gives the id for 0412345678. The
			// outbox writes that id just before the message text.
			Assert.Contains("\t" + ids.Split(':')[1].Split(',')[0] + "\treminder hello", StandIns.Outbox);
		}

		[Fact]
		public void AttachmentGoesOutAsMms()
		{
			StandIns.DemoAccount();
			string picture = Path.Combine(Path.GetTempPath(), "holiday.gif");
			File.WriteAllBytes(picture, new byte[1234]);
			MMSFunctions mms = new MMSFunctions();
			bool complete = false;
			mms.MMSMessageComplete += delegate { complete = true; };
			mms.RecipientList = Recipients();
			mms.MMSMessage = "look at this";
			mms.MMSContentPath = picture;
			// MMSMessageComplete is raised when the send ends, so Run waits for it rather than for
			// a dialog.
			StandIns.Run(mms.ConfirmLoginDetails, dialogs => complete);
			Assert.Contains("\tlook at this\t[MMS holiday.gif, 1234 bytes]", StandIns.Outbox);
		}

		[Fact]
		public void WrongPasswordShowsTheLoginErrorAndSendsNothing()
		{
			StandIns.DemoAccount("wrong");
			List<string> dialogs = Send(new SMSFunctions(), "never sent", 0);
			Assert.Contains("Authentication failure, please check the username and password details.", dialogs[0]);
			Assert.DoesNotContain("never sent", StandIns.Outbox);
		}

		[Fact]
		public void NumberListsKeepNamesAndFindFailures()
		{
			// An entry keyed by its own number is written bare. A named entry is written as the
			// quoted name followed by the number. Entries are joined with semicolons.
			Assert.Equal("0412345678;\"Ann\" 0498765432", SendSMSFunctions.CreateNumberList(Recipients()));
			// Entries whose number has a number:id result are dropped, so only Ann's entry counts
			// as failed here.
			Assert.Equal("\"Ann\" 0498765432", SendSMSFunctions.FailedNumbers("0412345678;\"Ann\" 0498765432", "0412345678:1001"));
			Assert.Equal("", SendSMSFunctions.FailedNumbers("0412345678", "0412345678:1001"));
		}

		[Fact]
		public void ValidationRefusesBadNumbersAndUnresolvedNames()
		{
			SortedList list = SendSMSFunctions.ValidateNumbers(new[] { "0412 345 678" }, new SortedList());
			Assert.Equal("0412 345 678", list["0412 345 678"]);
			// 12-34 is refused with an ArgumentException whose message starts with the input.
			ArgumentException bad = Assert.Throws<ArgumentException>(() => SendSMSFunctions.ValidateNumbers(new[] { "12-34" }, new SortedList()));
			Assert.StartsWith("12-34 is an invalid number.", bad.Message);
			ArgumentException name = Assert.Throws<ArgumentException>(() => SendSMSFunctions.ValidateNumbers(new[] { "Bob" }, new SortedList()));
			// Bob is read as a name, and with an empty list it fails to resolve.
			Assert.StartsWith("Unable to resolve name Bob.", name.Message);
		}

		[Fact]
		public void AppendListMergesWithoutDoubles()
		{
			SortedList current = new SortedList();
			current.Add("Ann", "0498765432");
			SortedList picked = new SortedList();
			picked.Add("Ann", "0400000000");
			picked.Add("Bob", "0411111111");
			SortedList merged = SendSMSFunctions.AppendList(current, picked, new[] { "0498765432", "0422222222", "" });
			// 0498765432 is dropped because Ann already has it, and the empty string is skipped.
			// Ann keeps her current number over the picked one, and Bob is added. SortedList puts
			// the keys in order.
			Assert.Equal(new object[] { "0422222222", "Ann", "Bob" }, new ArrayList(merged.Keys).ToArray());
			Assert.Equal("0498765432", merged["Ann"]);
		}
	}
}
