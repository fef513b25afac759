// Stand-in for the gateway's COM component TorleLor.AuthServiceClass (not the real component),
// compiled in place of the project's [ComImport] class when not on Windows. It logs in through
// the gateway stand-in with the project's own IAuthenticationservice proxy.
using System;
using System.Net;
using System.Threading;
using Zentetro.SMS.Send.IAuthentication;

namespace TorleLor
{
	public class AuthServiceClass : IAuthService, AuthService, IAuthServiceEvents_Event
	{
		private string serialNo = "";

		public event IAuthServiceEvents_LoginCompletedEventHandler LoginCompleted;

		public event IAuthServiceEvents_LogoutCompletedEventHandler LogoutCompleted;

		/// <summary>0: Login answers the result; 1: Login returns at once and LoginCompleted follows.</summary>
		public virtual short AsyncMode { get; set; }

		/// <summary>
		/// In asynchronous mode the result is raised on the caller's thread, through its
		/// SynchronizationContext.
		/// </summary>
		public virtual short Login(string Username, string Password, string ProductID)
		{
			if (AsyncMode == 0)
				return LoginNow(Username, Password, ProductID);
			SynchronizationContext caller = SynchronizationContext.Current ?? new SynchronizationContext();
			ThreadPool.QueueUserWorkItem(delegate
			{
				short status = LoginNow(Username, Password, ProductID);
				caller.Post(delegate
				{
					if (LoginCompleted != null)
						LoginCompleted(status);
				}, null);
			});
			return 0;
		}

		/// <summary>4 when the gateway cannot be reached.</summary>
		private short LoginNow(string user, string password, string productId)
		{
			string errorDescription = "";
			try
			{
				using (IAuthenticationservice authentication = new IAuthenticationservice())
					return (short)authentication.Login(user, password, productId, ref serialNo, ref errorDescription);
			}
			catch (WebException)
			{
				return 4;
			}
		}

		public virtual string GetSerialNo()
		{
			return serialNo;
		}

		public virtual short Logout(string SerialNo)
		{
			throw new NotSupportedException("Logout is not served by the stand-in.");
		}

		public virtual string RetrieveEmailAccounts()
		{
			throw new NotSupportedException("RetrieveEmailAccounts is not served by the stand-in.");
		}
	}
}
