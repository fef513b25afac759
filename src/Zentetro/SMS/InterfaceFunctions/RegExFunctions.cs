/*
 * Static checks for contact and option fields, each returning whether a string has an accepted
 * shape: e-mail addresses, mobile numbers, mobile e-mail gateways, and short reply or notify
 * strings. Null input and regex failures surface as exceptions, and most methods wrap them with a
 * context label.
 */
using System;
using System.Text.RegularExpressions;

namespace Zentetro.SMS.InterfaceFunctions
{
	public class RegExFunctions

	{
		public RegExFunctions()
		{
			
		}
		//------------------------------------------------
		/// Check email address against acceptable regular expression.

		public static bool ValidateEmail(string email)
		{
			try
			{
				Regex r = new Regex("^[\\w?'\\.\\-]+@[a-zA-Z0-9\\-]+(\\.[a-zA-Z0-9\\-]{1,})*(\\.[a-zA-Z]{2,3}){1,2}$");
				Match m = r.Match(email);			
				return m.Success;
			}
			catch(Exception ex)
			{throw ex;}

		}
		//----------------------------------------------
		public static bool CheckNumber(string mobileNum)
		{
			char[] sep = {' '};
			string[] numberParts = new string[0];
			string unspacedNumber  = "";
			
			try
			{
				Regex r = new 
				Regex(@"\(\d\d\) \d{4}-\d{4}$|\b+\d?\d{4} ?-?\d{3} ?-?\d{3}\d?\b");
				Match m = r.Match(mobileNum);
				// A second attempt strips every space and matches again, so a number typed with
				// extra spacing can still pass.
				if (m.Success) {return m.Success;}

				numberParts = mobileNum.Split(sep);
				for (int i = 0; i < numberParts.Length; i++)
				{unspacedNumber += numberParts[i].Trim();}
				m = r.Match(unspacedNumber);
				return m.Success;
			
			}
			catch (Exception ex)
			{throw new Exception("ContactForm: checkNumber", ex);}
		}
		//----------------------------------------------
		public static bool CheckMobileEmail(string mobileEmail)
		{
			try
			{		
				// Requires a run of ten digits directly before the @, and the pattern has no start
				// anchor, so text before those digits is allowed.
				Regex r = new 
					Regex(@"([0-9]{10})+@[a-zA-Z0-9\-]+(\.[a-zA-Z0-9\-]{1,})*(\.[a-zA-Z]{2,3}){1,2}$");
				Match m = r.Match(mobileEmail);
				return m.Success;
			}
			catch (Exception ex)
			{throw new Exception("ContactForm: checkNumber", ex);}
		}
		//----------------------------------------------
		public static bool CheckReplyString(string replyString)
		{
			int strLen=0;
			try
			{
				strLen = replyString.Length;
				if ((strLen > 0) && (strLen <= 14))
				{
					// a leading '+' is the only allowed non-alphanumeric character
					for (int i = 0; i < strLen; i++)
					{
						if (Char.IsLetterOrDigit(replyString,i)== false)
						{
							// A lone "+" has length 1 and passes, as does a leading + followed by
							// up to 13 letters or digits.
							if (i == 0 && replyString.Substring(0,1) == "+")
							{
							}						
							else {return false;}
						}
					}
					return true;
					
				}
				return false;
			}
			catch (Exception ex)
			{ throw new Exception("Optionform: CheckReplyString", ex);}
		}
		//-----------
		public static bool CheckNotifyString(string notifyString)
		{
			int strLen=0;
			try
			{
				strLen = notifyString.Length;
				if ((strLen > 0) && (strLen <= 14))
				{
					// a leading '+' is the only allowed non-digit character
					for (int i = 0; i < strLen; i++)
					{
						if (Char.IsDigit(notifyString,i)== false)
						{
							if (i == 0 && notifyString.Substring(0,1) == "+")
							{
							}						
							else {return false;}
						}
					}
					return true;
					
				}
				return false;
			}
			catch (Exception ex)
			{ throw new Exception("Optionform: CheckNotifyString", ex);}

		}

	}
}
