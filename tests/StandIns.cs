using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zentetro.RegistryFunctions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentetro.Tests
{
	/// <summary>
	/// Starts the gateway stand-in once for the test run, on a port of its own (8643) so that a
	/// user's gateway is not disturbed, unless one is listening there already.
	/// </summary>
	static class StandIns
	{
		static readonly string gatewayDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/gateway"));
		static readonly string outbox = Path.Combine(Path.GetTempPath(), "zentetro-tests-outbox.txt");
		static Process gateway;

		public static string Outbox
		{
			get { EnsureGateway(); return File.Exists(outbox) ? File.ReadAllText(outbox) : ""; }
		}

		public static void EnsureGateway()
		{
			if (gateway != null || Listening())
				return;
			File.Delete(outbox);
			gateway = Process.Start(new ProcessStartInfo("mono", "\"" + gatewayDir + "/bin/Debug/net48/Gateway.exe\" 8643 \"" + outbox + "\"") { UseShellExecute = false });
			AppDomain.CurrentDomain.DomainUnload += delegate { gateway.Kill(); };
			for (int i = 0; i < 100 && !Listening(); i++)
				Thread.Sleep(100);
		}

		static bool Listening()
		{
			try
			{
				using (new TcpClient("127.0.0.1", 8643))
					return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		/// <summary>
		/// Runs the action on this thread with a Windows Forms message loop, until done(dialogs) or
		/// 20 seconds; every modal dialog that opens meanwhile is given to answer (when set), then
		/// closed with OK, and its caption and texts are collected in dialogs.
		/// </summary>
		public static List<string> Run(Action action, Func<List<string>, bool> done, Action<Form> answer = null)
		{
			List<string> dialogs = new List<string>();
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						dialogs.Add(form.Text + ": " + (text != null ? text.GetValue(form) : Texts(form)));
						if (answer != null)
							answer(form);
						form.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				action();
				for (DateTime end = DateTime.Now.AddSeconds(20); !done(dialogs) && DateTime.Now < end; Thread.Sleep(10))
					Application.DoEvents();
			}
			return dialogs;
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>Clicks a button of the form, closing with OK each dialog it opens; returns them.</summary>
		public static List<string> Click(Control form, string button)
		{
			return Run(Find<Button>(form, button).PerformClick, dialogs => true);
		}

		static string Texts(Control control)
		{
			return control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Texts));
		}

		/// <summary>Makes the gateway's demo account the default one, with no serial yet.</summary>
		public static void DemoAccount(string password = "demo")
		{
			EnsureGateway();
			RegistryFunctions.RegistryFunctions.createNewProfile("demo@zentetro.com", password, "me@example.com", "0400000000");
			RegistryFunctions.RegistryFunctions.setDefaultAccount("demo@zentetro.com");
		}
	}
}
