/*
 * Builds and checks recipient lists and turns gateway status codes into user-facing text for the
 * send code. SortedLists map a display key to a number. AppendList and ValidateNumbers merge new
 * numbers in, with checkNumber and checkName deciding validity and the error text, except in the
 * three-list AppendList. CreateNumberList and CreateDisplayList flatten the lists into strings,
 * and FailedNumbers compares the flattened destination string with the gateway's success list.
 * ErrorMessage and ErrorDescription map the same status codes to dialog text and to short
 * sent-items text.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.SentItems;

namespace Zentetro.SMS.Send
{
	using RegistryFunctions = Zentetro.RegistryFunctions.RegistryFunctions;

	public class SendSMSFunctions
	{
		public SendSMSFunctions()
		{
		}

		/// <summary>
		/// Returns a new list holding all of currList, then the appList entries whose key is new,
		/// then each non-empty number not already present as a key or value, stored with itself as
		/// the key. Numbers are not format-checked here, and neither input list is changed.
		/// </summary>
		public static SortedList AppendList(SortedList currList, SortedList appList, string[] mobileNums)
		{
			try
			{
				SortedList checkList = new SortedList();

				foreach(DictionaryEntry entry in currList)
				{
					checkList.Add(entry.Key,entry.Value);
				}
				foreach(DictionaryEntry entry in appList)
				{
					if(!checkList.ContainsKey(entry.Key))
						checkList.Add(entry.Key,entry.Value);
				}
				for(int i = 0; i < mobileNums.Length; i++)
					if(!checkList.ContainsValue(mobileNums[i])&&!checkList.ContainsKey(mobileNums[i])&& mobileNums[i]!="")
						checkList.Add(mobileNums[i],mobileNums[i]);
				return checkList;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.appendList", ex);
			}
		}

		/// <summary>
		/// Adds to currList in place and returns it. Each new non-empty number must pass
		/// checkNumber. The first invalid one throws and leaves earlier additions in the list, and
		/// the ArgumentException reaches the caller wrapped in a plain Exception.
		/// </summary>
		public static SortedList AppendList(SortedList currList, string[] mobileNums)
		{
			try
			{			
				foreach (DictionaryEntry entry in currList)
				{
					if (!currList.ContainsKey(entry.Key))
						currList.Add(entry.Key,entry.Value);
				}
				for(int i = 0; i < mobileNums.Length; i++)
					if(!currList.ContainsValue(mobileNums[i])&&!currList.ContainsKey(mobileNums[i])&& mobileNums[i]!="")					
						if(checkNumber(mobileNums[i]))
							currList.Add(mobileNums[i],mobileNums[i]);
						else
							throw new ArgumentException("Mobile number is invalid format");
				return currList;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.appendList", ex);
			}
		}


		/// <summary>
		/// Joins the keys with commas; for example, keys Ann and Bob give "Ann,Bob". An empty list
		/// has no comma, so Substring(0, -1) throws and is wrapped.
		/// </summary>
		public static string CreateDisplayList(SortedList contactList)
		{	
			try
			{
				string numberList = "";
				foreach (DictionaryEntry entry in contactList)
					numberList = numberList + entry.Key+",";
				numberList = numberList.Substring(0,numberList.LastIndexOf(","));
				return numberList;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.createDisplayList", ex);
			}
		}

		/// <summary>
		/// Builds the ';'-separated destination string in key order. An entry whose key differs
		/// from its value becomes "Key" followed by the value, otherwise just the value:
		/// Ann→12345678 gives "Ann" 12345678, while 87654321→87654321 gives 87654321. An empty list
		/// throws as in CreateDisplayList.
		/// </summary>
		public static string CreateNumberList(SortedList contactList)
		{
			try
			{
				string numberList = "";
				foreach (DictionaryEntry entry in contactList)
					if (entry.Key.ToString().Trim() != entry.Value.ToString().Trim())
						numberList = numberList + "\"" + entry.Key + "\" " +entry.Value+ ";";
					else
						numberList = numberList + entry.Value + ";";
				numberList = numberList.Substring(0,numberList.LastIndexOf(";"));			
				return numberList;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.createNumberList", ex);
			}
		}

		/// <summary>
		/// Adds each new non-empty input to contactList in place when checkNumber accepts it. Input
		/// that fails throws ArgumentException: a cannot-resolve-name text when it contains a
		/// letter, otherwise an invalid-number text. Earlier valid entries stay added, and the
		/// exception reaches the caller unwrapped.
		/// </summary>
		public static SortedList ValidateNumbers(string[] inputList, SortedList contactList)
		{
			string thisString = "";
			try
			{	
				for(int i=0; i < inputList.Length; i++)
				{	
					thisString = inputList[i];
					if ((thisString != "")&&(!contactList.ContainsKey(inputList[i]))&&(!contactList.ContainsValue(inputList[i])))
					{
						if(checkNumber(inputList[i]))
							contactList.Add(inputList[i],inputList[i]);
						else
						{
							if(checkName(inputList[i]))
								throw new ArgumentException("Unable to resolve name " + inputList[i] + ".\n\nPlease select this contact using the 'To' button");
							else
								if((!checkNumber(inputList[i]))||(!checkName(inputList[i])))
								throw new ArgumentException(inputList[i] + " is an invalid number.\n\nPlease check the numbers and contact details provided");
						}
					}
				}
			}
			catch(ArgumentException argEx)
			{
				throw argEx;
			}
			return contactList;
		}
		
		/// <summary>
		/// Builds the full dialog text: an account header from the registry, then a line for the
		/// status. Only status 8 appends failedList. Statuses 5 and 12 share the quota text, and
		/// unknown codes get the unspecified text.
		/// </summary>
		public static string ErrorMessage(int status, string failedList)
		{
			string errorMsg;
			try
			{
				errorMsg = "Account:\t" + RegistryFunctions.getDefaultAccount() + "\n\n";
				errorMsg =errorMsg + "There was a problem sending this message:\n\n";
				switch(status)
				{
					case 1:
						errorMsg = errorMsg + "Feature not available";
						break;
					case 2:
						errorMsg = errorMsg + "Authentication failure, please check the username and password details.";
						break;
					case 3:
						errorMsg = errorMsg +"Exceeded login attempts, the account has been disabled for one hour.";
						break;
					case 4:
						errorMsg = errorMsg +"Invalid login, please check your account details.";
						break;
					case 5:
						errorMsg = errorMsg +"Sending unsuccessfull, your message quota has been reached.";
						break;
					case 8://_invalidDestination
						errorMsg = errorMsg +"One or more Invalid destinations.\n\nMessage Send to the following destinations failed:\n";
						errorMsg = errorMsg + failedList+"\n";
						break;
					case 12://_exceededAccountQuota
						errorMsg = errorMsg +"Sending unsuccessfull, your message quota has been reached.";
						break;
					case 16:
						errorMsg = errorMsg +"Unable to connect to the internet. Please check your internet connection.";
						break;
					default:
						errorMsg = errorMsg +"Unspecified error. Please try again later.";
						break;
				}
				return errorMsg;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.ErrorMessage", ex);
			}
		}

		/// <summary>
		/// Short status text stored with each sent-items entry. 0 gives an empty string, and 8
		/// gives a generic invalid-destination text without the failed list.
		/// </summary>
		public static string ErrorDescription(int status)
		{
			string errorMsg = "";
			try
			{
				switch(status)
				{
					case 0:
						errorMsg = "";
						break;
					case 1:
						errorMsg = errorMsg + "Feature not available";
						break;
					case 2:
						errorMsg = errorMsg + "Authentication failure, please check the username and password details.";
						break;
					case 3:
						errorMsg = errorMsg +"Exceeded login attempts, the account has been disabled for one hour.";
						break;
					case 4:
						errorMsg = errorMsg +"Invalid login, please check your account details.";
						break;
					case 5:
					case 12://_exceededAccountQuota
						errorMsg = errorMsg +"Sending unsuccessfull, your message quota has been reached.";
						break;
					case 8://_invalidDestination
						errorMsg = errorMsg +"Invalid destination provided. Please check the numbers or contacts provided and resend message.";
						break;
					case 16:
						errorMsg = errorMsg +"Unable to connect to the internet. Please check your internet connection.";
						break;
					default:
						errorMsg = errorMsg +"Unspecified error. Please try again later.";
						break;
				}
				return errorMsg;
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.ErrorMessage", ex);
			}
		}

		/// <summary>
		/// Returns the destinations in originalList that have no match in sentList, joined by "; ".
		/// Each destination is reduced to its last 7 characters, taken from the part before an '@'
		/// found past position 7, or otherwise from the text with dashes removed. Each success
		/// entry of at least 7 characters is cut at its first ':' and reduced the same way.
		/// Example: ""Ann" 12345678;87654321" against "12345678:x" gives "87654321", since 2345678
		/// matches and 7654321 does not.
		/// </summary>
		public static string FailedNumbers(string originalList, string sentList)
		{
			string[] origList,sucList;
			ArrayList txtList = new ArrayList();
			string toTxt, sucTxt;
			bool matchTxt = false;
			int startPos = 0;
			string sucWithName = "";
			try
			{
				//measure the start of the listpref and the number within the
				//failed messages list 
				//note that the listpref will always start at 6 and the number will scan
				//from there looking for @ 
				origList = originalList.Split(';');
				sucList = sentList.Split(',');
				for(int y=0; y<origList.Length;y++)
				{
					startPos = origList[y].IndexOf("@",6);
					if(startPos > 7)
						toTxt = origList[y].Remove(startPos , (origList[y].Length-startPos));
					else
						toTxt = origList[y].Replace("-","");
					toTxt = toTxt.Substring(toTxt.Length - 7 );
					startPos  = 0;
					for(int i=0; i<sucList.Length; i++)
					{ 
						sucTxt = sucList[i];
						if (sucTxt.Length >= 7)
						{
							sucTxt = sucTxt.Substring(0, sucTxt.IndexOf(":")); 
							sucTxt = sucTxt.Substring(sucTxt.Length - 7);
						}
						if (toTxt == sucTxt)
						{
							matchTxt = true;
							break;
						}
					}
					if (!matchTxt)
						sucWithName = sucWithName + origList[y] + "; ";
					else
						matchTxt = false;
				}
			}
			catch(Exception ex)
			{
				throw new Exception("MessageFormControl.FailedNumbers", ex);
			}
 			// Strips the trailing "; " when anything failed; an empty result stays empty.
 			return (sucWithName.IndexOf(";")>0)? sucWithName.Substring(0, sucWithName.LastIndexOf(";")) : sucWithName;
		}
		
		/// <summary>
		/// Returns true when the number pattern matches the text as given, or else when it matches
		/// the text with all spaces removed. For example, "(02) 1234-5678" matches the first
		/// alternative as typed.
		/// </summary>
		private static bool checkNumber(string mobileNum)
		{
			char[] delimStr = new char[] {' '};
			string[] words = new string[0];
			string strNumber = "";

			try
			{
				Regex pattern = new Regex(@"\(\d\d\) \d{4}-\d{4}$|\b+\d?\d{4} ?-?\d{3} ?-?\d{3}\d?\b");

				Match foundnum = pattern.Match(mobileNum);
				if (foundnum.Success)
					return foundnum.Success;
				else
				{
					words = mobileNum.Split(delimStr);
				
					for (int n=0; n<words.Length;n++)
						strNumber = strNumber + words[n].Trim();
				
					foundnum = pattern.Match(strNumber);
					return foundnum.Success;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Returns true when the text contains at least one ASCII letter; ValidateNumbers uses it
		/// only to pick which error to throw.
		/// </summary>
		private static bool checkName(string name)
		{
			try
			{
				Regex pattern = new Regex(@"[a-zA-Z]");
				Match foundname = pattern.Match(name);	
				return foundname.Success;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}		
	}
}
