/*
 * Declares three exception types, each deriving from ApplicationException, for failures while
 * sending an SMS, reading account information and reading the registry. Each offers a
 * parameterless constructor with a fixed default message, one taking a message, and one wrapping a
 * caught exception.
 */
using System;
using Microsoft.Win32;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.RegistryFunctions;
using Zentetro.ErrorHandling;
using Zentetro.SMS.SentItems;

namespace Zentetro.SMS.Send
{
	public class SMSExceptions : ApplicationException
	{
		public SMSExceptions(): base("Exception raised during the sending of an SMS Text Message"){}
		public SMSExceptions(string message) : base(message){}
		/// <summary>
		/// Passes the caught exception through as InnerException, so the first cause stays with the
		/// new exception.
		/// </summary>
		public SMSExceptions(string message, Exception InnerException) : base(message, InnerException){}
	}
	public class AccountException : ApplicationException
	{
		public AccountException() : base("Exception raised during the accessing of account information"){}
		public AccountException(string message) : base(message){}
		public AccountException(string message, Exception InnerException) : base(message, InnerException){}
	}
	public class ContactsException : ApplicationException
	{
		/// <summary>
		/// This default message names the registry rather than contacts.
		/// </summary>
		public ContactsException() : base("Unable to read the registry") {}
		public ContactsException(string message) : base(message) {}
		public ContactsException(string message, Exception InnerException) : base(message, InnerException) {}
	}
}
