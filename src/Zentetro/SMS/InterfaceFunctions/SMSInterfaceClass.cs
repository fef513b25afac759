/*
 * Text helpers for sending SMS: splitting stored folder setting strings, counting long messages
 * and splitting them into numbered parts, and adding or stripping a signature and a timestamp. The
 * signature is read from the registry on each call. RemoveSignature and RemoveTimeStamp strip what
 * the append methods add, a newline plus the text, from its last occurrence. Each static method
 * wraps failures in an Exception that names where they arose.
 */
using System;
using Zentetro.RegistryFunctions;
using System.Windows.Forms;

namespace Zentetro.SMS.InterfaceFunctions
{
	/// <summary>
	/// Helpers for parsing folder settings and building SMS message text.
	/// </summary>
	public class SMSInterfaceClass
	{
		public SMSInterfaceClass()
		{
		}
		//------------------------------------------------------
		public static string[] parseFolderString(string rawString)
		{
			try
			{
				string folders;
				string [] folderArray;
				// Everything up to and including the first ] is dropped, then the last character
				// goes as the trailing ';'. With no ], IndexOf gives -1 and nothing is removed
				// from the front.
				folders=rawString.Remove(0,rawString.IndexOf("]")+1); 
				folders=folders.Remove((folders.Length - 1),1);//remove ';'
				folderArray = folders.Split(';');
				// Parts come in triples and only the first of each is kept; the part count must be
				// a multiple of three. Example: "[x]A;1;2;B;3;4;" becomes A;1;2;B;3;4, which is
				// six parts, giving {A, B}.
				string[] newFolderArray = new string[(folderArray.Length/3)];
				int j=0;
				for(int i = 0; i < folderArray.Length ; i = i+3)
				{
					newFolderArray[j] =folderArray[i];
					j++;
				}

				return newFolderArray;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"SMSInterfaceClass: parseFolderString",ex);
			}
		}

		//--------------
		public static string[] parseOtlString(string rawString)
		{
			string folders;
			string [] folderArray = {""};
			
			try
			{
				folders=rawString.Remove(0,rawString.IndexOf("]")+1); 
				folders=folders.Remove((folders.Length - 1),1);//remove ';'
				folderArray = folders.Split(';');
				return folderArray;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"SMSInterfaceClass: parseOtlString",ex);
			}
		}

		//-----------------
		public static string folderName(string currFolder)
		{
			try
			{
				// Returns the text after the last backslash, such as Inbox from \Mailbox\Inbox;
				// with no backslash, LastIndexOf is -1 and the whole string comes back.
				return currFolder.Substring(currFolder.LastIndexOf("\\")+1, 
					currFolder.Length-currFolder.LastIndexOf("\\")-1);
			}
			catch (Exception ex)
			{
				throw new Exception(
					"SMSInterfaceClass: folderName",ex);
			}
		}

		//---------------
		public static int MessageCounter(string message)
		{
			int counter=0;
			try
			{
				// Up to 160 characters is one SMS; longer text is counted in 156-character parts,
				// rounded up. Example: 161 gives 161/156 = 1 plus 1 for the remainder, so 2, while
				// 312 gives exactly 2.
				if (message.Length <= 160) {return 1;}
				counter = message.Length/156;
				if (message.Length % 156 > 0) {counter++;}
				return counter;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"SMSInterfaceClass: MessageCounter",ex);
			}
		}
		//---------------


		//---------------
		public static string[] parseMessage(string message, int numMsg)
		{
			try
			{
				string[] msgArray = new string [numMsg];
				if (message.Length <= 160)
				{msgArray[0]=message;}
				else 
				{
					// numMsg is expected to be MessageCounter's result for the same text. Each
					// part gets an "i/n" line followed by up to 156 characters, and any text
					// beyond numMsg parts is not placed.
					for (int i = 0 ; i < numMsg ; i++)
					{
						if (message.Length <= 156)
						{
							msgArray[i] = (i+1).ToString()+ "/"  +numMsg.ToString()+"\n"+message;
							message="";
						}
						else
						{
							msgArray[i] = (i+1).ToString()+ "/" 
								+numMsg.ToString()+"\n"+message.Substring(0,156);
							message=message.Remove(0,156);
						}
					}
				}
				return msgArray;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"SMSInterfaceClass.parseMessage",ex);
			}
		}

		//----------------
		public static string AppendSignature(string message)
		{
			string tempStr="";
			string sigStr ="";			
			try
			{
				sigStr = RegistryFunctions.RegistryFunctions.getSignature().Trim();
				if (sigStr != "")//add signature length
				{
					// 1404 is nine 156-character parts, and the signature plus its newline must
					// fit in what remains. Example: a 1400-character message leaves room for a
					// signature of up to 3 characters.
					if ((1404-message.Length) >= (sigStr.Length+1))
					{
						tempStr=message + "\n" + sigStr;
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(
							"Adding your Signature will take this message over its maximum length (9 " +
							"SMS messages long).\nPlease shorten your message if you wish to add your Signature.", 
							"Cannot Add Signature!" ,  MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return message;
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(
						"Please setup a Signature to append to message.", 
						"Invalid Signature" ,  MessageBoxButtons.OK, MessageBoxIcon.Information);
					tempStr=message;
				}
				return tempStr;
			}

			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.SMS.SMSinterfaceClass.AppendSignature",ex);
			}
		}
		//---------------------
		public static string RemoveSignature(string message)
		{
			try
			{
				// Only the last "\n" plus the trimmed signature, as AppendSignature adds it, is
				// removed. If it is not present, LastIndexOf returns -1 and Remove throws.
				return RemoveLast(message,
					"\n"+RegistryFunctions.RegistryFunctions.getSignature().Trim());
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.SMS.SMSinterfaceClass.RemoveSignature",ex);
			}
		}
		//----------------------
		public static string AppendTimeStamp(string message,string timeStamp)
		{
			try
			{
				return message + "\n" + timeStamp;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.SMS.SMSinterfaceClass.AppendTimeStamp",ex);
			}
		}
		//----------------------
		public static string RemoveTimeStamp(string message,string timeStamp)
		{
			string tempStr="";
			try
			{
				if(message.IndexOf("\n" + timeStamp)==-1)
				{
					if(message.IndexOf(timeStamp)==-1)
					{
						// can not find timestamp at all return original message
						return message;
					}
					// Only the last bare occurrence is removed here; the other branch also removes
					// the newline that AppendTimeStamp puts before it.
					tempStr = RemoveLast(message,timeStamp);
				}
				else
				{
					tempStr = RemoveLast(message,"\n"+timeStamp);
				}
				return tempStr;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"Zentetro.SMS.SMSinterfaceClass.RemoveTimeStamp",ex);
			}

		}
		//----------------------
		private static string RemoveLast(string message, string inputStr)
		{
			try
			{
				// Only the last occurrence is removed, so earlier copies of the same text in the
				// body stay.
				return message.Remove(message.LastIndexOf(inputStr), inputStr.Length);
			}
			catch (Exception ex)
			{
				throw new Exception(
					"MessageForm.RemoveLast",ex);
			}

		}
	
	}

}
