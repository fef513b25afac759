using System;
using Microsoft.Win32;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Zentetro.RegistryFunctions.com.zentetro.xml;

namespace Zentetro.RegistryFunctions
{
	/// <summary>
	/// Contains methods to create the Registry Entry for Zentetro accounts
	/// </summary>
	public class RegistryFunctions
	{
        /// <summary>
        /// Contains methods to create the Registry Entry for Zentetro accounts
        /// </summary>
		public RegistryFunctions()
		{
			// no constructor needed
		}

		#region Account Registry Methods

		/// <summary>
		/// Returns an array of all current users accounts
		/// </summary>
		/// <returns>An array of string objects representing account names</returns>
		public static string[] AccountList()
		{
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software").OpenSubKey("zentetro");
			if (rKey == null)
				throw new RegistryException("Zentetro.RegistryFunctions: AccountList \nUnable to open Zentetro Registry Entry");

			return (rKey.GetSubKeyNames());
		}

		/// <summary>
		/// Deletes a Zentetro Account In The Registry
		/// </summary>
		/// <param name="accountName">The account name to delete</param>
		public static void deleteEntry(string accountName)
		{
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
			if (rKey == null)
				throw new RegistryException("Zentetro.RegistryFunctions: deleteEntry \nUnable to open Zentetro Registry Entry");

			rKey.DeleteSubKeyTree(accountName);
		}

		/// <summary>
		/// Sets an account name to use as default
		/// </summary>
		/// <param name="accountName">The name of the account to user</param>
		public static void setDefaultAccount(string accountName)
		{
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
			if (rKey == null)
				throw new RegistryException("Zentetro.RegistryFunctions: setDefaultAccount \nUnable to open Zentetro Registry Entry");

			rKey.SetValue("current user" , accountName);
		}

		#endregion

		#region User Profile Methods

		/// <summary>
		/// Creates a new registry entry if required
		/// </summary>
		/// <param name="userName">The Zentetro Account Identifier</param>
		/// <param name="password">The Zentetro Account Password</param>
		/// <param name="emailAddress">The Return Email Address</param>
		/// <param name="myMobile">The users Mobile Phone Number</param>
		public static void createRegistryEntry(string userName , string password , string emailAddress , string myMobile)
		{
			try
			{
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro");
				if (rKey == null)
				{
					// createNewEntry makes the key and names userName the current user, but not the
					// user's own key, which setUserProfile opens.
					createNewEntry(userName);
					rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
					rKey.CreateSubKey(userName);
				}

				if (rKey.GetValue("current user").ToString() == "")
				{
					createUser(userName , password , emailAddress , myMobile);
				}
				else
					setUserProfile(userName , password , emailAddress , myMobile);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: createRegistryEntry" , ex);
			}
		}

		/// <summary>
		/// Returns the current default account user
		/// </summary>
		/// <returns>The current default account name</returns>
		public static string getDefaultAccount()
		{
			Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro");
			if (rKey == null)
				throw new RegistryException("Zentetro.RegistryFunctions: getDefaultAccount \nUnable to open Zentetro Registry Entry");

			return rKey.GetValue("current user").ToString();
		}

		/// <summary>
		/// Creates a new zentetro account profile
		/// </summary>
		/// <param name="userName">The zentetro account userName or identifier</param>
		/// <param name="password">The zentetro account password</param>
		public static void createNewProfile(string userName , string password , string emailAddress , string myMobileNumber)
		{
			try
			{
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
				if (rKey == null)
				{
					createNewEntry(userName);

					rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
				}

				rKey.CreateSubKey(userName);

				setUserProfile(userName , password , emailAddress , myMobileNumber);
			}		
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: createNewProfile" , ex);
			}
		}

		/// <summary>
		/// Creates a new registry entry for a new user
		/// </summary>
		/// <param name="userName">The ZenteTro account username identifier</param>
		private static void createNewEntry(string userName)
		{
			try
			{
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software" , true);
				rKey.CreateSubKey("zentetro");

				rKey = rKey.OpenSubKey("zentetro" , true);
				rKey.SetValue("current user" , userName);			
			}		
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: createNewEntry" , ex);
			}
		}	

		/// <summary>
		/// creates a new non existent user
		/// </summary>
		/// <param name="uid">The username identifier</param>
		/// <param name="pwd">The account password</param>
		/// <param name="eml">The email reply address</param>
		private static void createUser(string uid , string pwd  ,string eml , string myNum)
		{
			try
			{
				Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro" , true);
				if (rKey == null)
					throw new RegistryException("Zentetro.RegistryFunctions: getVariables \nUnable to find open Zentetro Registry Entry");

				if (rKey.GetValue("current user").ToString() == "")
					rKey.SetValue("current user" , uid);

				rKey.CreateSubKey(uid);
				rKey = rKey.OpenSubKey(uid , true);
				
				setUserProfile(uid , pwd , eml , myNum);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: createUser" , ex);
			}
		}

		/// <summary>
		/// Sets a new profile and current user sub key
		/// </summary>
		/// <param name="uid">The account username identifier</param>
		/// <param name="pwd">The account password</param>
		/// <param name="eml">The return email address</param>
		/// <param name="num">The notification reminder number</param>
		private static void setUserProfile(string uid , string pwd , string eml , string num)
		{
			try
			{
				Microsoft.Win32.RegistryKey profile = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro\\" + uid , true);
				if (profile == null)
					throw new RegistryException("Zentetro.RegistryFunctions: setUserProfile \nUnable to open Zentetro Registry Entry");

				profile.SetValue("username" , uid);
				profile.SetValue("password" , protectPassword(pwd));
				profile.SetValue("email address" , eml);
				//--
				try
				{
					if (ZentetroApplicationKey("Distributor") == "Dalvedor")
						profile.SetValue("productID" , "3987");
					else
						profile.SetValue("productID" , "3986");
				}
				catch
				{
					profile.SetValue("productID" , "3986");
				}
				//--
				profile.SetValue("serial number" , "");
				profile.SetValue("originator" , "zentetro");
				profile.SetValue("SMS Key" , "MSGN");
				profile.SetValue("signature" , "");
				profile.SetValue("append signature" , "false");
				profile.SetValue("preview" ,"true");
				//-- proxy settings
				profile.SetValue("proxy address" ,"");
				profile.SetValue("proxy username" ,"");
				profile.SetValue("proxy password" ,"");
				profile.SetValue("proxy port" ,"");
				profile.SetValue("proxy" ,"false");
				profile.SetValue("optimise" , "false");
				//-- notification settings
				profile.SetValue("Reply Number" , num);
				profile.SetValue("notifyNumber" , num);
				profile.SetValue("email reply" ,"true");
				profile.SetValue("editorWarning" , "1");
				profile.SetValue("removeText" , "");
				profile.SetValue("Use removeText", "false");
				if (num != null)
					if (num.Length > 0)
						profile.SetValue("UseReminderNotification" , "true");
					else
						profile.SetValue("UseReminderNotification" , "false");
				else
					profile.SetValue("UseReminderNotification" , "false");
				profile.SetValue("UseNewMailNotification" , "false");
				profile.CreateSubKey("Notification");
				SetDefaultReminderValues(profile);
				SetDefaultNewMailValues(profile);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUserProfile" , ex);
			}
		}

		/// <summary>
		/// Sets the default values of the current user profile
		/// </summary>
		public static void setDefaultValues ()
		{
			try
			{
				Microsoft.Win32.RegistryKey profile = currentAccountKey();

				try
				{
					if (ZentetroApplicationKey("Distributor") == "Dalvedor")
						profile.SetValue("productID" , "3987");
					else
						profile.SetValue("productID" , "3986");
				}
				catch
				{
					profile.SetValue("productID" , "3986");
				}

				profile.SetValue("serial number" , "");
				profile.SetValue("originator" , "zentetro");
				profile.SetValue("SMS Key" , "MSGN");
				profile.SetValue("signature" , "");
				profile.SetValue("append signature" , "false");
				profile.SetValue("preview" , "true");

				profile.SetValue("proxy address" ,"");
				profile.SetValue("proxy username" ,"");
				profile.SetValue("proxy password" ,"");
				profile.SetValue("proxy port" ,"");
				profile.SetValue("proxy" , "false");
				profile.SetValue("optimise" , "false");
				//--				

				profile.SetValue("UseReminderNotification" , "true");
				profile.SetValue("UseNewMailNotification" , "false");
				profile.SetValue("Reply Number" , "");
				profile.SetValue("notifyNumber" , "");
				profile.SetValue("email reply" , "true");
				profile.SetValue("removeText" , "");
				profile.SetValue("Use removeText" , "false");
				profile.SetValue("editorWarning" , "1");

				SetDefaultReminderValues(profile);
				SetDefaultNewMailValues(profile);
			}
			catch (Exception ex)
			{
				throw new RegistryException ("Zentetro.RegistryFunctions.RegistryFunctions.setUserProfile" , ex);
			}
		}

		/// <summary>
		/// Sets the Remider options to default
		/// </summary>
		/// <param name="rKey">The account registry key</param>
		private static void SetDefaultReminderValues (Microsoft.Win32.RegistryKey rKey)
		{
			try
			{
				Microsoft.Win32.RegistryKey key = rKey.OpenSubKey("Notification" , true);
				key.SetValue("UseReminderImportance" , "true");
				key.SetValue("UseReminderPhrase" , "false");
				key.SetValue("UseReminderSensitivity" , "false");
				key.SetValue("ReminderImportance" , "0");
				key.SetValue("ReminderPhrase" , "");
				key.SetValue("ReminderSensitivity" , "0,1,2");
			}
			catch (Exception ex)
			{
				throw new Exception ("Zentetro.RegistryFunctions.RegistryFunctions.SetDefaultReminderValues" , ex);
			}
		}

		/// <summary>
		/// Sets the New Mail options to default
		/// </summary>
		/// <param name="rKey">The account registry key</param>
		private static void SetDefaultNewMailValues (Microsoft.Win32.RegistryKey rKey)
		{
			try
			{
				Microsoft.Win32.RegistryKey key = rKey.OpenSubKey("Notification" , true);
				key.SetValue("UseNewMailImportance" , "true");
				key.SetValue("UseNewMailPhrase" , "false");
				key.SetValue("UseNewMailSensitivity" , "false");
				key.SetValue("NewMailImportance" , "0");
				key.SetValue("NewMailPhrase" , "");
				key.SetValue("NewMailSensitivity" , "0,1,2");
			}
			catch (Exception ex)
			{
				throw new Exception ("Zentetro.RegistryFunctions.RegistryFunctions.SetDefaultReminderValues" , ex);
			}
		}

        /// <summary>
        /// Gets a collection of an accounts variables 
        /// </summary>
        /// <param name="accountName">The account username</param>
        /// <returns>A collection object</returns>
		public static SortedList getVariables(string accountName)	
		{
			SortedList sl = new SortedList();

			Microsoft.Win32.RegistryKey profile = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro\\" + accountName);
			if (profile == null)
				throw new RegistryException("Zentetro.RegistryFunctions: getVariables \nUnable to find account " + accountName + " in Zentetro Registry Entry");

			sl.Add("uid" , profile.GetValue("username").ToString());
			sl.Add("pwd" , unprotectPassword(profile.GetValue("password").ToString()));
			sl.Add("returnAddress" , profile.GetValue("email address").ToString());

			return (sl);
		}

		/// <summary>
		/// Alters a users profile
		/// </summary>
		/// <param name="accountName">The account username</param>
		/// <param name="uid">The newer username</param>
		/// <param name="pwd">The newer password</param>
		/// <param name="eml">The new return email address</param>
		public static void alterProfile(string accountName , string uid , string pwd , string eml)
		{
			try
			{
				Microsoft.Win32.RegistryKey profile = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro\\" + accountName , true);
				if (profile == null)
					throw new RegistryException("Zentetro.RegistryFunctions: getVariables \nUnable to find account " + accountName + " in Zentetro Registry Entry");

				profile.SetValue("username" , uid);
				profile.SetValue("password" , protectPassword(pwd));
				profile.SetValue("email address" , eml);
					
			}
			catch (ArgumentException ex)
			{
				throw new ArgumentException (ex.Message);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: alterProfile" , ex);
			}
		}

		/// <summary>
		/// Retreives a user application string key value from the zentetro application registry.
		/// </summary>
		/// <param name="KeyName">The registry key string value</param>
		/// <returns>The Key String Value</returns>
		public static string ZentetroApplicationKey(string KeyName)
		{
			try
			{
				Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("software\\zentetro");
				if (myKey == null)
					throw new RegistryException("Unable to locate the Zentetro Application Registry Settings.");

				string keyValue = myKey.GetValue(KeyName).ToString();

				return (keyValue == null) ? "" : keyValue; 
			}
			catch (Exception ex)
			{
				throw new RegistryException ("Zentetro.RegistryFunctions.ZentetroApplicationKey" , ex);
			}
		}

		/// <summary>
		/// Protects an account password with the user's data protection key, so that the registry
		/// holds no clear text.
		/// </summary>
		/// <param name="pwd">The account password</param>
		/// <returns>The protected password, as Base64 text</returns>
		public static string protectPassword(string pwd)
		{
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd) , null , DataProtectionScope.CurrentUser));
		}

		/// <summary>
		/// Reads back a password written by protectPassword. A password that an earlier version
		/// stored in clear text is returned as it is.
		/// </summary>
		/// <param name="stored">The registry value</param>
		/// <returns>The account password</returns>
		public static string unprotectPassword(string stored)
		{
			try
			{
				return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored) , null , DataProtectionScope.CurrentUser));
			}
			catch
			{
				return stored;
			}
		}

		#endregion

		#region Registry Methods

		/// <summary>
		/// Fetches the current serial number from the registry
		/// </summary>
		/// <returns>the current serial number from the registry</returns>
		public static string getSerial()
		{
            Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("serial number").ToString());
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: getSerial \nunable to retrieve the serial number from the registry", ex);
			}
		}

		/// <summary>
		/// Fetches the current Username from the registry
		/// </summary>
		/// <returns>the current Username from the registry</returns>
		public static string getUsername()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("username").ToString());
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: getUsername \nunable to retrieve the serial number from the registry", ex);
			}
		}

		/// <summary>
		/// Fetches the current password from the registry
		/// </summary>
		/// <returns>the current password from the registry</returns>
		public static string getPassword()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (unprotectPassword(rKey.GetValue("password").ToString()));
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: getPassword \nunable to retrieve the serial number from the registry", ex);
			}
		}

		/// <summary>
		/// Fetches the product id for the installed distribution
		/// </summary>
		/// <returns>the product id for the installed distribution</returns>
		public static string getProductID()
		{
			try
			{
				if (ZentetroApplicationKey("Distributor") == "Dalvedor")
					return ("3987");
				else
					return ("3986");
			}
			catch
			{
				return ("3986");
			}
		}

		/// <summary>
		/// Gets the current return email address
		/// </summary>
		/// <returns>The current return email address</returns>
		public static string getEmail()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("email address").ToString());
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: getEmail \nunable to retrieve the return email from the registry", ex);
			}
		}

		/// <summary>
		/// Returns the status of the Editor External email Warning Option
		/// </summary>
		/// <returns>"0" if the account has chosen not to be warned when 
		/// launching the external editor, "1" otherwise</returns>
		public static string getShowEditorWarning()
		{
			Microsoft.Win32.RegistryKey rKey = null;
			string onOff = "";

			try
			{
				rKey = currentAccountKey();

				onOff = rKey.GetValue("editorWarning").ToString().Trim();
				if (onOff == "0")
					return (onOff);
				else
					return ("1");
			}
			catch
			{
				return ("1");
			}
		}

		/// <summary>
		/// Gets the current Reply Number
		/// </summary>
		/// <returns>The current Reply Number</returns>
		public static string getReplyNumber()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();

				return (rKey.GetValue("Reply Number").ToString());
			}
			catch 
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current SMS Key or Default MSGN
		/// </summary>
		/// <returns>The current SMS Key or Default MSGN </returns>
		public static string getSMSKey()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("SMS Key").ToString());
			}
			catch
			{
				return ("MSGN");
			}
		}

		/// <summary>
		/// Gets the current message originator or default zentetro
		/// </summary>
		/// <returns>The current message originator or default zentetro</returns>
		public static string getOriginator()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("originator").ToString());
			}
			catch
			{
				return ("zentetro");
			}
		}

		/// <summary>
		/// Gets the current proxy user name
		/// </summary>
		/// <returns>The current proxy user name</returns>
		public static string getProxyUid()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("proxy username").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current Proxy Password
		/// </summary>
		/// <returns>The current Proxy Password</returns>
		public static string getProxyPwd()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("proxy password").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current Proxy Address
		/// </summary>
		/// <returns>The current Proxy Address</returns>
		public static string getProxyAddress()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("proxy address").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current Proxy Port
		/// </summary>
		/// <returns>The current Proxy Port</returns>
		public static string getProxyPort()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("proxy port").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the notification / reminder number for the current account
		/// </summary>
		/// <returns>The notification mobile number</returns>
		public static string GetNotifyNumber()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return (rKey.GetValue("notifyNumber").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the Reminder Importance value for the current user
		/// </summary>
		/// <returns>0,1 or 2</returns>
		public static string GetReminderImportance ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("ReminderImportance").ToString());
			}
			catch
			{
				return ("0");
			}
		}

		/// <summary>
		/// Gets the New Mail Importance Value for the Current user
		/// </summary>
		/// <returns>0,1 or 2</returns>
		public static string GetNewMailImportance ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("NewMailImportance").ToString());
			}
			catch
			{
				return ("0");
			}
		}

		/// <summary>
		/// Gets the Reminder Phrase Value for the current user
		/// </summary>
		/// <returns>String</returns>
		public static string GetReminderPhrase ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("ReminderPhrase").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the New Mail Phrase Value for the current user
		/// </summary>
		/// <returns>String</returns>
		public static string GetNewMailPhrase ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("NewMailPhrase").ToString());
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the Reminder Sensitivity Value for the current user
		/// </summary>
		/// <returns>String</returns>
		public static string GetReminderSensitivity ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("ReminderSensitivity").ToString());
			}
			catch
			{
				return ("0,1,2");
			}
		}

		/// <summary>
		/// Gets the New Mail Sensitivity Value for the current user
		/// </summary>
		/// <returns>String</returns>
		public static string GetNewMailSensitivity ()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return (rKey.GetValue("NewMailSensitivity").ToString());
			}
			catch
			{
				return ("0,1,2");
			}
		}

		/// <summary>
		/// Gets the current reminder notification use on or off status
		/// </summary>
		/// <returns>True if Reminders are to be used, False otherwise</returns>
		public static bool UseReminderNotification()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("UseReminderNotification").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current New Mail notification use on or off status
		/// </summary>
		/// <returns>True if New Mail notifications are to be used, False otherwise</returns>
		public static bool UseNewMailNotification()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("UseNewMailNotification").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use Reminder Importance flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseReminderImportance()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseReminderImportance").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use New Mail Importance flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseNewMailImportance()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseNewMailImportance").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use Reminder Phrase flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseReminderPhrase()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseReminderPhrase").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use New Mail Phrase flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseNewMailPhrase()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseNewMailPhrase").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use Reminder Sensitivity flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseReminderSensitivity()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseReminderSensitivity").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the value of the Use New Mail Sensitivity flag
		/// </summary>
		/// <returns>True/False</returns>
		public static bool UseNewMailSensitivity()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				return ((rKey.GetValue("UseNewMailSensitivity").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current use proxy on or off status
		/// </summary>
		/// <returns>True if proxy is to be used, False otherwise</returns>
		public static bool UseProxy()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("proxy").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current use optimise on or off status
		/// </summary>
		/// <returns>True if optimise is to be used, False otherwise</returns>
		public static bool UseOptimise()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("optimise").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current signature from the registry
		/// </summary>
		/// <returns>The current signature from the registry</returns>
		public static string getSignature()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				string tempString = rKey.GetValue("signature").ToString();
				return ((tempString == null) ? "" : tempString);
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current removeText from the registry
		/// </summary>
		/// <returns>The current removeText from the registry</returns>
		public static string getRemoveText()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				string tempString = rKey.GetValue("removeText").ToString();
				return ((tempString == null) ? "" : tempString);
			}
			catch
			{
				return ("");
			}
		}

		/// <summary>
		/// Gets the current signature option from the registry
		/// </summary>
		/// <returns>The current signature option from the registry</returns>
		public static bool UseSignature()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("append signature").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current removeText option from the registry
		/// </summary>
		/// <returns>The current removeText option from the registry</returns>
		public static bool UseRemoveText()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("Use removeText").ToString() == "false") ? false : true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Gets the current use email reply status for the account
		/// </summary>
		/// <returns>True if replyies are to be sent to the email address of the user sent</returns>
		public static bool getUseEmailReply()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("email reply").ToString() == "false") ? false : true);
			}
			catch
			{
				return (true);
			}
		}

		/// <summary>
		/// Sets the current use email reply status for the account
		/// </summary>
		/// <param name="on">True if replyies are to be sent to the email address of the user sent</param>
		public static void setUseEmailReply(bool on)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();

				if (on)
					rKey.SetValue("email reply" , "true");
				else
					rKey.SetValue("email reply" , "false");
			}		
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUseEmailReply \nunable to set the Use Email Reply Status in the registry", ex);
			}
		}

		/// <summary>
		/// Gets the current use Preview option from the registry
		/// </summary>
		/// <returns>The current use Preview option from the registry</returns>
		public static bool UsePreview()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				return ((rKey.GetValue("preview").ToString() == "false") ? false : true);
			}
			catch
			{
				return (true);
			}
		}

		/// <summary>
		/// Sets the current active users serial key into the registry
		/// </summary>
		/// <param name="serialKey">The current users serial key</param>
		public static void setSerialKey(string serialKey)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("serial number" , serialKey);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setSerialKey \nunable to set the serial number in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users signature into the registry
		/// </summary>
		/// <param name="signature">The current active users signature</param>
		public static void setSignature(string signature)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("signature" , signature);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setSignature \nunable to set the signature in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users Editor Warning option into the registry
		/// </summary>
		/// <param name="onOff">"0" to turn the warning off, anything else to turn it on</param>
		public static void setEditorWarning(string onOff)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				if (onOff == "0")
					rKey.SetValue("editorWarning" , "0");
				else
					rKey.SetValue("editorWarning" , "1");
			}		
			catch
			{
				if (rKey != null)
					rKey.SetValue("editorWarning" , "1");
			}
		}

		/// <summary>
		/// Sets the current active users Remove Text into the registry
		/// </summary>
		/// <param name="removeAfterThis">The current active users removeText</param>
		public static void setRemoveText(string removeAfterThis)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("removeText" , removeAfterThis);
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setRemoveText \nunable to set the removeText in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users usePreview value into the registry
		/// </summary>
		/// <param name="usePreview">The current active users usePreview</param>
		public static void setUsePreview(bool usePreview)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("preview" , (usePreview) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUseSignature \nunable to set the signature in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users reminder usage to true/false
		/// </summary>
		/// <param name="useReminders">true if we are to use reminders</param>
		public static void setUseReminderNotification(bool useReminders)
		{
			Microsoft.Win32.RegistryKey profile = null;

			try
			{
				profile = currentAccountKey();
				profile.SetValue("UseReminderNotification" , (useReminders) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminders" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users newMail usage to true/false
		/// </summary>
		/// <param name="useNewMail">true if we are to use newMail</param>
		public static void setUseNewMailNotification(bool useNewMail)
		{
			Microsoft.Win32.RegistryKey profile = null;

			try
			{
				profile = currentAccountKey();
				profile.SetValue("UseNewMailNotification" , (useNewMail) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminders" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users usesignature value into the registry
		/// </summary>
		/// <param name="useSig">The current active users usesignature</param>
		public static void setUseSignature(bool useSig)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("append signature" , (useSig) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUseSignature \nunable to set the signature in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users useRemoveText value into the registry
		/// </summary>
		/// <param name="useRemove">The current active users useRemoveText</param>
		public static void setUseRemoveText(bool useRemove)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("Use removeText" , (useRemove) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUseRemoveText \nunable to set the Use removeText in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users optimise value into the registry
		/// </summary>
		/// <param name="useOptimise">The current active users optimise status</param>
		public static void setUseOptimise(bool useOptimise)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("optimise" , (useOptimise) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.setUseoptimise \nunable to set the optimise value in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users useProxy value into the registry
		/// </summary>
		/// <param name="useProxy">The current active users useProxy status</param>
		public static void setUseProxy(bool useProxy)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("proxy" , (useProxy) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: setUseSignature \nunable to set the signature in the registry", ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseReminderImportance value into the registry
		/// </summary>
		/// <param name="useImportance">The current active users UseReminderImportance value</param>
		public static void SetUseReminderImportance (bool useImportance)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseReminderImportance" , (useImportance) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderImportance" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseNewMailImportance value into the registry
		/// </summary>
		/// <param name="useImportance">The current active users UseNewMailImportance value</param>
		public static void SetUseNewMailImportance (bool useImportance)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseNewMailImportance" , (useImportance) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderImportance" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseReminderPhrase value into the registry
		/// </summary>
		/// <param name="usePhrase">The current active users UseReminderPhrase value</param>
		public static void SetUseReminderPhrase (bool usePhrase)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseReminderPhrase" , (usePhrase) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderPhrase" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseNewMailPhrase value into the registry
		/// </summary>
		/// <param name="usePhrase">The current active users UseNewMailPhrase value</param>
		public static void SetUseNewMailPhrase (bool usePhrase)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseNewMailPhrase" , (usePhrase) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderPhrase" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseReminderSensitivity value into the registry
		/// </summary>
		/// <param name="useSensitivity">The current active users UseReminderSensitivity value</param>
		public static void SetUseReminderSensitivity (bool useSensitivity)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseReminderSensitivity" , (useSensitivity) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderSensitivity" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users UseNewMailSensitivity value into the registry
		/// </summary>
		/// <param name="useSensitivity">The current active users UseNewMailSensitivity value</param>
		public static void SetUseNewMailSensitivity (bool useSensitivity)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("UseNewMailSensitivity" , (useSensitivity) ? "true" : "false");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions.RegistryFunctions.setUseReminderSensitivity" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users NotificationMobile value int the registry
		/// </summary>
		/// <param name="MobileNum">A valid mobile number</param>
		public static void SetNotifyMobile (string MobileNum)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("notifyNumber" , MobileNum);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetReminderMobile" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users Reply Number value int the registry
		/// </summary>
		/// <param name="MobileNum">The users reply number</param>
		public static void SetReplyNumber (string MobileNum)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("Reply Number" , MobileNum);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetReplyNumber" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned ReminderImportance value into the registry
		/// </summary>
		/// <param name="importance">Must be 0,1 or 2</param>
		public static void SetReminderImportance (string importance)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("ReminderImportance" , importance);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetReminderImportance" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned NewMailImportance value into the registry
		/// </summary>
		/// <param name="importance">Must be 0,1 or 2</param>
		public static void SetNewMailImportance (string importance)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("NewMailImportance" , importance);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetNewMailImportance" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned ReminderPhrase value into the registry
		/// </summary>
		/// <param name="phrase">A string Value</param>
		public static void SetReminderPhrase (string phrase)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("ReminderPhrase" , phrase);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetReminderPhrase" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned NewMailPhrase value into the registry
		/// </summary>
		/// <param name="phrase">A string Value</param>
		public static void SetNewMailPhrase (string phrase)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("NewMailPhrase" , phrase);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetNewMailPhrase" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned ReminderSensitivity value into the registry
		/// </summary>
		/// <param name="sensitivity">A string Value</param>
		public static void SetReminderSensitivity (string sensitivity)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("ReminderSensitivity" , sensitivity);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetReminderSensitivity" , ex);
			}
		}

		/// <summary>
		/// Sets the current active users assigned NewMailSensitivity value into the registry
		/// </summary>
		/// <param name="sensitivity">A string Value</param>
		public static void SetNewMailSensitivity (string sensitivity)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey = rKey.OpenSubKey("Notification" , true);
				rKey.SetValue("NewMailSensitivity" , sensitivity);
			}
			catch (Exception ex)
			{
				throw new Exception ("RegistryFunctions.RegistryFunctions.SetNewMailSensitivity" , ex);
			}
		}

		/// <summary>
		/// Sets the current proxy user name into the registry
		/// </summary>
		/// <param name="uid">The current proxy user name</param>
		public static void setProxyUid(string uid)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("proxy username" , uid);
			}
			catch (Exception ex)
			{
				throw new Exception("RegistryFunctions.setProxyUid" , ex);
			}
		}

		/// <summary>
		/// Sets the current proxy password into the registry
		/// </summary>
		/// <param name="pwd">The current proxy password</param>
		public static void setProxyPwd(string pwd)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("proxy password" , pwd);
			}
			catch (Exception ex)
			{
				throw new Exception("RegistryFunctions.setProxyPwd" , ex);
			}
		}

		/// <summary>
		/// Sets the current proxy port into the registry
		/// </summary>
		/// <param name="port">The current proxy port</param>
		public static void setProxyPort(string port)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("proxy port" , port);
			}
			catch (Exception ex)
			{
				throw new Exception("RegistryFunctions.setProxyPort" , ex);
			}
		}

		/// <summary>
		/// Sets the current proxy address into the registry
		/// </summary>
		/// <param name="address">The current proxy address</param>
		public static void setProxyAddress(string address)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("proxy address" , address);
			}
			catch (Exception ex)
			{
				throw new Exception("RegistryFunctions.setProxyAddress" , ex);
			}
		}

		/// <summary>
		/// Sets the current password into the registry
		/// </summary>
		/// <param name="pwd">The current password</param>
		public static void setProxyPassword(string pwd)
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{
				rKey = currentAccountKey();
				rKey.SetValue("password" , protectPassword(pwd));
			}
			catch (Exception ex)
			{
				throw new Exception("RegistryFunctions.setPassword" , ex);
			}
		}

		/// <summary>
		/// Returns a registry editable key
		/// </summary>
		/// <returns>a registry editable key</returns>
		private static Microsoft.Win32.RegistryKey currentAccountKey()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{

				rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro");
				if (rKey == null)
					throw new RegistryException("Zentetro.RegistryFunctions: currentAccountKey \nUnable to find account in Zentetro Registry Entry");

				rKey = rKey.OpenSubKey(rKey.GetValue("current user").ToString(), true);
				return (rKey);
			}
			catch (Exception ex)
			{
				throw new Exception ("Zentetro.RegistryFunctions: currentAccountKey" , ex);
			}
		}

		#endregion

		#region Setup Methods

		/// <summary>
		/// Checks to see if there is a current profile active
		/// </summary>
		/// <returns>True/False</returns>
		public static bool checkAccountKey()
		{
			Microsoft.Win32.RegistryKey rKey = null;

			try
			{

				// "current user" is a value of the zentetro key, naming the default account.
				rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software\\zentetro");
				if (rKey == null || rKey.GetValue("current user") == null)
					return (false);

				return (true);
			}
			catch
			{
				return (false);
			}
		}

		/// <summary>
		/// Creates therequired zentetro software\registry entry
		/// </summary>
		public static void createZentetroKey()
		{
			try
			{
				Microsoft.Win32.RegistryKey rKey;
				rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("software" , true);
				rKey.CreateSubKey("zentetro");
			}
			catch (Exception ex)
			{
				throw new RegistryException("Zentetro.RegistryFunctions: createNewEntry" , ex);
			}
		}

		/// <summary>
		/// Tests the connection to the web service and reports the result
		/// </summary>
		public static void testConnection ()
		{
			ISOAPServerservice server = new ISOAPServerservice();
			try
			{
				server.RedWebServiceVersion();
				MessageBox.Show("EmailSMS Successfully Connected To The Internet." , "Connection Successfull" , MessageBoxButtons.OK , MessageBoxIcon.Information);
			}
			catch
			{
				MessageBox.Show("EmailSMS has detected that you may need to specify Proxy settings in order to use the full functionality of EmailSMS.\n\n\nTo enter your Proxy Settings go to OPTIONS --> ADVANCED OPTIONS in the EmailSMS menu.\n\n\nFor further assistance please contact your Network Administrator.", "Potential Connection Issues...", MessageBoxButtons.OK , MessageBoxIcon.Warning);
				return;
			}
			finally
			{
				server.Dispose();
			}
		}

		public static void testConnectionSetup ()
		{
			ISOAPServerservice server = new ISOAPServerservice();
			try
			{
				server.RedWebServiceVersion();
			}
			catch
			{
				MessageBox.Show("EmailSMS has detected that you may need to specify Proxy settings in order to use the full functionality of EmailSMS.\n\n\nTo enter your Proxy Settings go to OPTIONS --> ADVANCED OPTIONS in the EmailSMS menu.\n\n\nFor further assistance please contact your Network Administrator.", "Potential Connection Issues...", MessageBoxButtons.OK , MessageBoxIcon.Warning);
				return;
			}
			finally
			{
				server.Dispose();
			}
		}

		#endregion
	}
}
