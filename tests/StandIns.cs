using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zentetro.RegistryFunctions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentetro.Tests
{
	/// <summary>Starts the gateway stand-in once for the test run, unless one is listening already.</summary>
	static class StandIns
	{
		static readonly string gatewayDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/gateway"));
		static Process gateway;

		public static string Outbox
		{
			get { EnsureGateway(); return File.Exists(gatewayDir + "/outbox.txt") ? File.ReadAllText(gatewayDir + "/outbox.txt") : ""; }
		}

		public static void EnsureGateway()
		{
			if (gateway != null || Listening())
				return;
			gateway = Process.Start(new ProcessStartInfo("mono", "\"" + gatewayDir + "/bin/Debug/net48/Gateway.exe\" 8642") { UseShellExecute = false });
			AppDomain.CurrentDomain.DomainUnload += delegate { gateway.Kill(); };
			for (int i = 0; i < 100 && !Listening(); i++)
				Thread.Sleep(100);
		}

		static bool Listening()
		{
			try
			{
				using (new TcpClient("127.0.0.1", 8642))
					return true;
			}
			catch (SocketException)
			{
				return false;
			}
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
