using System;
using System.Text.RegularExpressions;

//-----------------------------------------------
using MS_Outlook = Microsoft.Office.Interop.Outlook;
using Zentetro.ErrorHandling;

namespace Zentetro.SMS.InterfaceFunctions
{
	/// <summary>
	/// Checks that decide whether an item should trigger an SMS notification.
	/// </summary>
	public class NotifyFunctions
	{
		public NotifyFunctions()
		{
		}

		/// check importance of current item against saved importance setting
		/// <param name="appImportance">
		/// the importance of the current item
		/// </param>
		/// <param name="UserImportance">
		/// 0=All, 1=High & Normal, 2=High only, 3=Normal only, 4=Low only
		/// </param>
		/// <returns>
		/// true if item's importance matches setting
		/// </returns>
		public static bool CheckNotifyImportance(MS_Outlook.OlImportance appImportance , string UserImportance)
		{
			bool notifyIt = false;
			int importLevel = 0;
			// This conversion sits outside the try, so non-numeric text throws an unwrapped
			// FormatException. A null setting converts to 0, which means All.
			int UserLevel = Convert.ToInt32(UserImportance);
			// High maps to 0, Normal to 1 and every other value, Low included, to 2. A setting
			// outside 0 to 4 never notifies.
			try
			{
				//convert enum to numeric for comparison
				if (appImportance == MS_Outlook.OlImportance.olImportanceHigh)
				{importLevel=0;}
				else if (appImportance == MS_Outlook.OlImportance.olImportanceNormal)
				{importLevel=1;}
				else {importLevel=2;}
				// decide if the task to SMS
				if (UserLevel == 0) //All
				{notifyIt=true;}  
				else if ((UserLevel == 1) && (importLevel < 2)) //H&N
				{notifyIt=true;}  
				else if ((UserLevel == 2) && (importLevel == 0)) //H only
				{notifyIt=true;}  
				else if ((UserLevel == 3) && (importLevel == 1)) // N only
				{notifyIt=true;}  
				else if ((UserLevel == 4) && (importLevel == 2)) // L only
				{notifyIt=true;}  
				else {notifyIt=false;} // default to false
				//
				return notifyIt;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.OutlookFunctions.outlookSMSFunctions.CheckReminderImportance",ex);
			}

		}
		//----------------------------------------------
		public static bool CheckNotifyPhrase(string subject , string UserSubject)
		{
			bool notifyIt = false;
			try 
			{
				if(subject == null) {subject="";} // avoids regex error if null string is passed
				// The setting is used as a regex pattern, so characters such as '.' or '(' keep
				// their regex meaning. \b limits it to whole words, so "urgent" matches "URGENT:
				// call" but not "urgently". A null setting throws and is wrapped.
				Regex r = new Regex("\\b"+UserSubject.Trim()+"\\b",RegexOptions.IgnoreCase);
				Match m = r.Match(subject);
				if(m.Success) {notifyIt = true;}
				return  notifyIt; 
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.OutlookFunctions.outlookSMSFunctions.CheckReminderPhrase",ex);
			}

		}
		//----------------------------------------------
		public static bool CheckNotifySensitivity(MS_Outlook.OlSensitivity appSensitivity , string UserSensitivity)
		{
			string inputValue = "";
			bool notifyIt = false;
			try
			{
				// Codes are Confidential 0, Private 1, Personal 2 and anything else 3.
				if (appSensitivity == MS_Outlook.OlSensitivity.olConfidential)
				{inputValue="0";}
				else if (appSensitivity == MS_Outlook.OlSensitivity.olPrivate)
				{inputValue="1";}
				else if (appSensitivity == MS_Outlook.OlSensitivity.olPersonal)
				{inputValue="2";}
				else {inputValue="3";}
				// The setting is a comma-separated list of codes compared exactly, so "0, 1" never
				// matches 1 because of the space. An empty setting never notifies.
				foreach(string UserSens in UserSensitivity.Split(','))
				{
					if (UserSens == inputValue) {notifyIt=true;}
				}
				return notifyIt;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.OutlookFunctions.outlookSMSFunctions.CheckReminderPhrase",ex);
			}

		}
		//----------------------------------------------
	}
}
