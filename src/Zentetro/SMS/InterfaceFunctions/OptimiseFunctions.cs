/*
 * Loads a phrase dictionary from an XML file in the common application data folder and uses it to
 * shorten message text or expand it again. Each row holds a phrase, its replacement and a use
 * flag. OptimiseMessage swaps phrases for replacements, and both DeoptimiseMessage overloads swap
 * them back, reloading the file on every call. The saver writes the schema with the data so the
 * loader can read it with ReadSchema. A missing file surfaces as FileNotFoundException from each
 * loading or saving method, while other failures are wrapped in an Exception that names the
 * method.
 */
using System;
using System.IO;
using System.Data;
using System.Text.RegularExpressions;
using Zentetro.ErrorHandling;

namespace Zentetro.SMS.InterfaceFunctions
{
	/// <summary>
	/// Shortens and restores message text using the optimise dictionary.
	/// </summary>
	public class OptimiseFunctions
	{
		public OptimiseFunctions()
		{
		}

		//-----------------------------------------------
		public static DataSet GetOptimiseDefs() 
		{
			string filePath = "";
			try
			{
				// Get appdata folder path
				filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				// Concatenate file path
				filePath = filePath +  @"\EmailSMS_Optimise.xml";
				// The file must already exist, so saving never creates the dictionary; it only
				// reads or overwrites an installed copy.
				if (!File.Exists(filePath))
				{throw new FileNotFoundException("Unable to locate the EmailSMS optimise dictionary at location: " +
					"\n\t"+ filePath + "\n\nPlease reinstall EmailSMS to rectify problem.");}
				DataSet myDataSet = new DataSet();
				myDataSet.ReadXml(filePath , XmlReadMode.ReadSchema);
				return myDataSet;
			}
			catch (FileNotFoundException f)
			{
				// Rethrown unwrapped so callers can tell a missing dictionary apart from other
				// failures, which the general catch below wraps.
				throw f;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"OptimiseFunctions.GetOptimiseDefs",ex);
			}

		}
		//-----------------------------------------------
		public static void SetOptimiseDefs(DataSet optimiseDefs) 
		{
			string filePath = "";
			try
			{
				// Get appdata folder path
				filePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				// Concatenate file path
				filePath = filePath +  @"\EmailSMS_Optimise.xml";
				if (!File.Exists(filePath))
				{throw new FileNotFoundException("Unable to locate the EmailSMS optimise dictionary at location: " +
					"\n\t"+ filePath + "\n\nPlease reinstall EmailSMS to rectify problem.");}
				// Every row but the deleted ones, with its current values; a dictionary whose rows
				// were all deleted is written as an empty table.
				DataSet myDataSet = optimiseDefs.GetChanges(DataRowState.Added | DataRowState.Modified | DataRowState.Unchanged);
				if (myDataSet == null)
					myDataSet = optimiseDefs.Clone();
				myDataSet.WriteXml(filePath, XmlWriteMode.WriteSchema);
			}
			catch (FileNotFoundException f)
			{
				throw f;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"OptimiseFunctions.SetOptimiseDefs",ex);
			}

		}
		//-----------------------------------------------
		public static string OptimiseMessage(string msg) 
		{
			try
			{
				DataSet myDataSet = OptimiseFunctions.GetOptimiseDefs();
				for (int i = 0 ; i < myDataSet.Tables[0].Rows.Count ; i++)
				{
					DataRow tableRow = myDataSet.Tables[0].Rows[i];
					// The use column is compared as text, so a boolean true reads as "True"; rows
					// holding any other value are skipped.
					if (tableRow["use"].ToString() == "True")
					{
						// The phrase goes into the pattern as regex syntax between word
						// boundaries, and rows run in table order, so a later row can match text
						// an earlier row already replaced. Example: a row with phrase "tomorrow"
						// and replace "2moro" turns "See you Tomorrow" into "See you 2moro".
						Regex r = new Regex("\\b"+tableRow["phrase"].ToString()+"\\b",RegexOptions.IgnoreCase);
						msg=r.Replace(msg,tableRow["replace"].ToString());
					}
				}
				return msg;
			}
			catch (FileNotFoundException f)
			{
				throw f;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"OptimiseFunctions.OptimiseMessage",ex);
			}

		}
		//-----------------------------------------------
		public static string DeoptimiseMessage(string msg) 
		{
			try
			{
				DataSet myDataSet = OptimiseFunctions.GetOptimiseDefs();
				for (int i = 0 ; i < myDataSet.Tables[0].Rows.Count ; i++)
				{
					DataRow tableRow = myDataSet.Tables[0].Rows[i];
					if (tableRow["use"].ToString() == "True")
					{
						// Expansion matches the replacement text and writes the phrase back,
						// walking the rows in the same order as OptimiseMessage rather than
						// reversed.
						Regex r = new Regex("\\b"+tableRow["replace"].ToString()+"\\b",RegexOptions.IgnoreCase);
						msg=r.Replace(msg,tableRow["phrase"].ToString());
					}
				}
				return msg;
			}
			catch (FileNotFoundException f)
			{
				throw f;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"OptimiseFunctions.OptimiseMessage",ex);
			}

		}
		//-----------------------------------------------
		public static string DeoptimiseMessage(string msg , string timestamp) 
		{
			try
			{
				DataSet myDataSet = OptimiseFunctions.GetOptimiseDefs();
				// The timestamp is taken off before expansion so dictionary entries cannot alter
				// it, and it is appended again on return. A timestamp that is not in the text is
				// neither removed nor appended.
				if (msg.IndexOf(timestamp) == -1)
					timestamp = "";
				if (timestamp != "")
				{
					// When the timestamp sits on its own line, the newline before it is removed
					// too, and because timestamp now holds that newline it is restored on return;
					// otherwise only the last bare occurrence is cut.
					if (msg.IndexOf("\n" + timestamp) == -1)
					{msg=msg.Remove(msg.LastIndexOf(timestamp),timestamp.Length);}
					else
					{
						timestamp = "\n" + timestamp;
						msg=msg.Remove(msg.LastIndexOf(timestamp),timestamp.Length);
					}
				}
				for (int i = 0 ; i < myDataSet.Tables[0].Rows.Count ; i++)
				{
					DataRow tableRow = myDataSet.Tables[0].Rows[i];
					if (tableRow["use"].ToString() == "True")
					{
						Regex r = new Regex("\\b"+tableRow["replace"].ToString()+"\\b",RegexOptions.IgnoreCase);
						msg=r.Replace(msg,tableRow["phrase"].ToString());

					}
				}
				return msg+timestamp;
			}
			catch (FileNotFoundException f)
			{
				throw f;
			}
			catch (Exception ex)
			{
				throw new Exception(
					"OptimiseFunctions.OptimiseMessage",ex);
			}

		}

		//--------------------------------------------------
	}
}
