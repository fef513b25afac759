/*
 * Handles the toolbar buttons of an Outlook compose window so that a mail item can be sent as an
 * SMS. The send and check handlers both save the open item, wrap it in a Redemption SafeMailItem
 * and walk its recipients. A name that is still unresolved is taken as typed if it matches the
 * number or mobile e-mail pattern. Distribution lists are expanded member by member, and other
 * entries are searched for a mobile number property, first on the entry and then in every address
 * list. The send handler collects the results in a SortedList keyed by name, reads a schedule date
 * left on a toolbar control by the schedule button, and builds the text from the subject and body.
 * Validation failures travel as ArgumentException and appear in a warning box, while other
 * exceptions go to the trace handler.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Zentetro.RegistryFunctions;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.MessageForm;
using Zentetro.ErrorHandling;
using Redemption;
using AddressEntry = Redemption.AddressEntry;
using AddressEntries = Redemption.AddressEntries;
using AddressLists = Redemption.AddressLists;
using Exception = System.Exception;

namespace Zentetro.OutlookFunctions
{
	/// <summary>
	/// Contains all event handling procedures for Outlook
	/// </summary>

	public class InspectorFunctions
	{
		// Handles the clicking of the SMS button on the new mail toolbar. 
		// Basically sends the message...
		#region Message Formatting and Sending / Validate Recipients
		public static void SendSMS_Clicked(Microsoft.Office.Core.CommandBarButton cmb, ref bool action)
		{
			// Send button handler; cmb and action are not read. Any validation failure aborts the
			// whole send, so no SMS goes to any recipient unless every recipient passes.
			SafeMailItem MessageObject = null; 
			MailItem sentItem = null; 
			double ScheduleDate = 0;
			SortedList Recipients=new SortedList();
			//Retrieve message details and send SMS
			try 
			{
				// The inspector's item is cast to MailItem, so a non-mail item fails here and is
				// only traced. It is saved first so the wrapper reads the recipients and body the
				// user typed.
				sentItem = (MailItem)Init.OtlApplication.ActiveInspector().CurrentItem;
				sentItem.Save();
				MessageObject = new SafeMailItem();	
				MessageObject.Item=sentItem;
				
				string msgTo		= "";

				msgTo = MessageObject.To;

				// Only a null To line stops here; an empty recipient collection is caught by the
				// count check below, after the body check.
				if(msgTo == null)
				{
					
					MessageBox.Show("Please enter a mobile number or contact you wish to sent an SMS to.","Invalid Recipient",MessageBoxButtons.OK,MessageBoxIcon.Information);
				
					return;
				}
				else
				{
					
					SafeRecipients oRecipients;

					oRecipients = MessageObject.Recipients;

					// The body is checked before the recipient count, so when both are missing the
					// user sees the message-content prompt.
					if(MessageObject.Body.Trim()== "")
					{
						MessageBox.Show("Please enter the message to be sent to the selected recipients.","Invalid Message Content",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				 
						return;
					}

					if( oRecipients.Count < 1)
					{
					 
						MessageBox.Show("Please enter a mobile number or contact you wish to send an SMS Message to.","Invalid Recipient",MessageBoxButtons.OK,MessageBoxIcon.Information);   

						return;
					}
					else
					{
							
						// Each recipient takes one of three branches: still unresolved after
						// Resolve(false), a distribution list, or an ordinary resolved address
						// entry.
						foreach (SafeRecipient iRecipient in oRecipients)
						{ 
							if( ! iRecipient.Resolved)
								iRecipient.Resolve(false);

							if( ! iRecipient.Resolved && iRecipient.Name != null)
							{	
								// A typed number or mobile e-mail address is stored as both key
								// and value, so the text the user typed is what gets sent.
								if ((RegExFunctions.CheckNumber( iRecipient.Name) || RegExFunctions.CheckMobileEmail( iRecipient.Name)))
								{
									// When the key is present but holds a different value,
									// SortedList.Add throws ArgumentException for the duplicate
									// key. That ends in the same warning box as the explicit
									// throw.
									if( ! Recipients.ContainsKey(iRecipient.Name) || ! Recipients.ContainsValue(iRecipient.Name))
										Recipients.Add(iRecipient.Name,iRecipient.Name);
									else
									{
										throw new ArgumentException(iRecipient.Name + " is a duplicate mobile phone number or contact name. " + "Please check and try again.");
									}
								}
								else
								{
									// This throw leaves the loop at once, and the catch at the end
									// shows the text as an invalid input warning.
									throw new ArgumentException(iRecipient.Name + " is not a valid mobile phone number or mobile number was not found in any Outlook address book." 
										+ "\n\nIf you are sure this contact exists you may want to add the address book containing this contact to" 
										+ "\n Outlooks search list. (See Help Files)");
								}
							}
							else if(iRecipient.DisplayType == 1 || iRecipient.DisplayType == 5)				// if the recipient is a DL resolve each of its members
							{
							
								// Members are fetched by 1-based index. GetRecipientMobile adds to
								// the list and returns that same SortedList, so the reassignment
								// keeps one shared list.
								AddressEntries RecipientMembers = (AddressEntries)iRecipient.AddressEntry.Members;
								AddressEntry DLMember;
						
								for(int m = 1; m <= RecipientMembers.Count ; m++)
								{ 
									DLMember = RecipientMembers.Item(m);
									Recipients = GetRecipientMobile(DLMember, Recipients);					
								}
								DLMember=null;
								RecipientMembers = null; 
							}
							else
							{	
								// A missing Name is filled from the recipient, because
								// GetRecipientMobile uses Name as the list key, in its messages
								// and for its e-mail fallback.
								AddressEntry RecipientAddress;

								RecipientAddress = iRecipient.AddressEntry;

									if(RecipientAddress != null)
									{
										if(RecipientAddress.Name == null)
											RecipientAddress.Name = iRecipient.Name;	
									
										Recipients = GetRecipientMobile(RecipientAddress, Recipients);
									}
								RecipientAddress = null;
							}
						}

						// Releases the recipients collection. An exception thrown inside the loop
						// skips this line.
						OutlookUI.DisposeObject(oRecipients);
						
						#region Get the date for a date sheduled message
						// The Parameter string is set by scheduleButton_Clicked. Empty means send
						// now (0); otherwise it is parsed back into a date and passed on as an OLE
						// Automation date, a double counting days with the time as a fraction.
						string messageDate		= Init.OtlApplication.ActiveInspector().CommandBars["EmailSMS CommandBar"].Controls["Schedule Message"].Parameter;

						if (messageDate != "")
							ScheduleDate = Convert.ToDateTime(messageDate).ToOADate();
						else
							ScheduleDate = 0;

						// Subject and trimmed body are joined with ";\n", so subject "Hi" and body
						// " See you " give "Hi;\nSee you". A null subject leaves the body alone.
						string SMSmessage;
						SMSmessage = sentItem.Subject;
						if (SMSmessage != null)
						{
							SMSmessage = SMSmessage + ";\n" + MessageObject.Body.Trim();
						}
						else
						{
							SMSmessage = MessageObject.Body.Trim();
						}
						
						#region Truncation of message
							
						// When the registry option is on and a remove text is set, the message is
						// cut at the first occurrence of that text. With "Hello\n--x" and marker
						// "--", x is 6, Substring(0,5) gives "Hello", and Trim keeps it. At x = 0
						// the message becomes empty.
						if(RegistryFunctions.RegistryFunctions.UseRemoveText())
						{
							if(RegistryFunctions.RegistryFunctions.getRemoveText() != "")
							{
								string removeText = "";
								int x = -99;
								removeText = RegistryFunctions.RegistryFunctions.getRemoveText();

								x = SMSmessage.IndexOf(removeText,0);

								if(x>= 0)
								{

									if(x == 0)
									{
										removeText = SMSmessage.Substring(0,x);
									}
									else
									{
										removeText = SMSmessage.Substring(0,x-1);
									}
									SMSmessage = removeText.Trim();
								}
							}
						}
						#endregion
						// CRLF pairs become single LF characters before the text is handed to the
						// sender.
						SMSmessage = SMSmessage.Replace("\r\n", "\n");
						
						// Only after a successful send is the item re-read from the wrapper, moved
						// to the folder returned by CreateSentItemFolder, and the inspector closed
						// without saving. On failure the saved draft stays open.
						if(OutlookSMSfunctions.SendSMSMessage(Recipients,SMSmessage,ScheduleDate))
						{
							sentItem = (MailItem)MessageObject.Item;
							sentItem.Move(OutlookSMSfunctions.CreateSentItemFolder());
							Init.OtlApplication.ActiveInspector().Close(OlInspectorClose.olDiscard);
						}
				
						#endregion
					}
				}
				sentItem=null; 
			}
			catch(ArgumentException e)
			{
				// Catches the validation messages thrown here and in GetRecipientMobile, as well
				// as SortedList duplicate-key errors.
				MessageBox.Show(e.Message,"Invalid Input Value",MessageBoxButtons.OK,MessageBoxIcon.Warning);	
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Actions.SendSMS_Clicked");
				TraceHandling.ProcessException(e);
			}
			finally
			{
				Recipients = null;
				MessageObject = null; 
			}
		}

		/// <summary>
		/// Looks up the entry's mobile number property and adds name→number when it passes
		/// CheckNumber and is not already listed. If the property is empty, it searches every
		/// address list for an entry with the same Address. If that also finds nothing, it treats
		/// the entry's Name as a mobile e-mail address. It returns the list it was given.
		/// </summary>
		private static SortedList GetRecipientMobile(AddressEntry RecipientAddress, SortedList NumberList)
		{
			int MobileNumPropTag = 0x3A1C001E;
			int NamePropTag = 0x360C001E;
			object MobileNumber = null;

			//if record retrieved is not in the addressbook check the global address list.
			
			try
			{
				MobileNumber = RecipientAddress.get_Fields(MobileNumPropTag); 
				if (MobileNumber == null)
				{
					AddressLists oAddressLists;
					oAddressLists = new AddressLists();
					
					// Address lists are 1-based, and the loop stops at the first list that yields
					// a number.
					for (int i= 1; i<= oAddressLists.Count && MobileNumber == null; i++)
					{
						AddressEntries oDestAddressEntries;

						oDestAddressEntries = oAddressLists.Item(i).AddressEntries;

						// A MAPI table over the list's entries is restricted on NamePropTag equal
						// to the recipient's Address. The loop below still compares each entry's
						// Address itself.
						MAPITable oDestTable = new MAPITable();
						oDestTable.Item = oDestAddressEntries;

						TableFilter oDestAddressFilter = oDestTable.Filter;
						oDestAddressFilter.Clear();
						RestrictionProperty oDestRestriction = (RestrictionProperty)oDestAddressFilter.SetKind(RestrictionKind.RES_PROPERTY);
						oDestRestriction.ulPropTag = NamePropTag;
						oDestRestriction.relop = PropsRelop.RELOP_EQ;

						oDestRestriction.lpProp = RecipientAddress.Address;

						oDestAddressFilter.Restrict();
						oDestTable.GoToFirst();
						// An invalid number found during the scan is rethrown to the caller. Any
						// other error while scanning one list is swallowed, and the search moves
						// on to the next list.
						try
						{
							foreach(AddressEntry oDestAE in oDestAddressEntries)
							{
								if (oDestAE != null && oDestAE.Address == RecipientAddress.Address)
								{

									MobileNumber = oDestAE.get_Fields(MobileNumPropTag);
									
									if (MobileNumber != null)
									{
										if(RegExFunctions.CheckNumber(MobileNumber.ToString()))
										{
											// This path adds without a duplicate check, so a
											// repeated name makes SortedList.Add throw
											// ArgumentException. The catch below passes that out
											// as a validation failure.
											NumberList.Add(oDestAE.Name,MobileNumber);
											MobileNumber =null;
											return NumberList;
										}
										else
										{
											throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");						
										}
									}
								}
							}
						}
						catch(ArgumentException e)
						{
							throw e;
						}
						catch
						{
							MobileNumber=null;
						}
					}

				}
				else
				{
					// The number on the entry itself must pass CheckNumber. Either the name or the
					// number already in the list counts as a duplicate.
					if(RegExFunctions.CheckNumber(MobileNumber.ToString()))
					{
						if( ! NumberList.ContainsKey(RecipientAddress.Name) && ! NumberList.ContainsValue(MobileNumber))
						{
							NumberList.Add(RecipientAddress.Name,MobileNumber);
							MobileNumber = null;
							return NumberList;
						}
						else
						{
							throw new ArgumentException("The mobile number for " + RecipientAddress.Name + " is in the recipients list more than once.");
						}
					}
					else
					{
						throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");						
					}
				}

				// Reached only when no address list gave a number. Single quotes are stripped, so
				// a name wrapped in quotes is tested without them.
				if(MobileNumber == null)
				{
					string EMail = RecipientAddress.Name.Replace("\'","");

					if( RegExFunctions.CheckMobileEmail(EMail))
					{
						if( ! NumberList.ContainsKey(EMail) || ! NumberList.ContainsValue(EMail))
						{
							NumberList.Add(EMail,EMail);
						}
						else
						{
							throw new ArgumentException(RecipientAddress.Name + " is a duplicate mobile phone number or contact name. Please check and try again.");

						}
					}
					else
					{
						throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");
					}

				}
				MobileNumber = null;
			}
			catch(ArgumentException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Actions.GetRecipientMobile");
				TraceHandling.ProcessException(e);
				return NumberList; 
			}
			finally
			{
				MobileNumber = null; 
			}
			return NumberList; 
		}

		/// <summary>
		/// Check Names handler. It walks the recipients like SendSMS_Clicked but only validates
		/// them, using GetFailedRecipient, which adds nothing. So only typed numbers and e-mail
		/// addresses enter Recipients. The success box appears only if no exception occurs and
		/// every GetFailedRecipient call returns true.
		/// </summary>
		public static void CheckNames_Clicked(Microsoft.Office.Core.CommandBarButton cmb, ref bool action)
		{
			SafeMailItem MessageObject = null;
			MailItem sentItem=null; 
			SortedList Recipients=new SortedList();
			
			try 
			{
				sentItem = (MailItem)Init.OtlApplication.ActiveInspector().CurrentItem;
				sentItem.Save();

				MessageObject = new SafeMailItem();	
				MessageObject.Item=sentItem;
				
				string msgTo		= "";
				bool Resolve		= true;


				msgTo = MessageObject.To;

				if(msgTo == null)
				{
					
					MessageBox.Show("Please enter a mobile number or contact you wish to check.","Invalid Recipient",MessageBoxButtons.OK,MessageBoxIcon.Information);
				
					return;
				}
				else
				{
					SafeRecipients oRecipients;

					oRecipients = MessageObject.Recipients;

					if( oRecipients.Count < 1)
					{
					 
						MessageBox.Show("Please enter a mobile number or contact you wish to check.","Invalid Recipient",MessageBoxButtons.OK,MessageBoxIcon.Information);   
						return;
					}
					else
					{
							
						foreach (SafeRecipient iRecipient in oRecipients)
						{ 
							//Check Numbers
							if( ! iRecipient.Resolved)
								iRecipient.Resolve(false);
							
							if( ! iRecipient.Resolved && iRecipient.Name != null)
							{	
								if ((RegExFunctions.CheckNumber( iRecipient.Name) || RegExFunctions.CheckMobileEmail( iRecipient.Name)))
								{
									if( ! Recipients.ContainsKey(iRecipient.Name) || ! Recipients.ContainsValue(iRecipient.Name))
										Recipients.Add(iRecipient.Name,iRecipient.Name);
									else
									{
										Resolve = false;
										throw new ArgumentException(iRecipient.Name + " is a duplicate mobile phone number or contact name. " + "Please check and try again.");

									}
								}
								else
								{
									Resolve= false; 
									throw new ArgumentException(iRecipient.Name + " is not a vaild mobile number or was not found in any Outlook address books.");
								}
							}
							else if(iRecipient.DisplayType == 1 || iRecipient.DisplayType == 5)				// if the recipient is a DL check each of its members
							{
								AddressEntries RecipientMembers = (AddressEntries)iRecipient.AddressEntry.Members;
								AddressEntry DLMember;
						
								for(int m = 1; m <= RecipientMembers.Count ; m++)
								{ 
									DLMember = RecipientMembers.Item(m);

									// A false return means a non-validation error was traced. That
									// suppresses the success box while the walk continues.
									if( ! GetFailedRecipient(DLMember, Recipients))
										Resolve = false;
								}
								DLMember=null;
								RecipientMembers = null; 
							}
							else
							{	
								AddressEntry RecipientAddress;

								RecipientAddress = iRecipient.AddressEntry;

								if(RecipientAddress != null)
								{
									if(RecipientAddress.Name == null)
										RecipientAddress.Name = iRecipient.Name;	
									
									if( ! GetFailedRecipient(RecipientAddress, Recipients))
										Resolve = false;
								}
							}
						}
						
						if(Resolve)
							MessageBox.Show("All recipients checked successfully","All Recipients Verified",MessageBoxButtons.OK,MessageBoxIcon.Information);

						OutlookUI.DisposeObject(oRecipients);
					}
				}

			}
			catch(ArgumentException e)
			{
				MessageBox.Show(e.Message,"Invalid Input Value",MessageBoxButtons.OK,MessageBoxIcon.Warning);	
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Actions.SendSMS_Clicked");
				TraceHandling.ProcessException(e);
			}
			finally
			{
				// The finally block deletes the item saved at the start on every exit, including
				// the early returns.
				Recipients = null;
				MessageObject = null; 
				sentItem.Delete();
				sentItem = null; 
			}
		
		}

		/// <summary>
		/// Toggles the schedule state. From up, it shows the date dialog, stores the date string in
		/// Parameter only on OK, and presses the button down. From down, it clears Parameter, which
		/// SendSMS_Clicked reads as send now.
		/// </summary>
		public static void scheduleButton_Clicked(Microsoft.Office.Core.CommandBarButton cmb, ref bool action) 
		{
			try
			{
			
				// if it isn't, set the new state and record the date in the tag
				if (cmb.State ==  Microsoft.Office.Core.MsoButtonState.msoButtonUp)
				{
					DateScheduleForm frm = new DateScheduleForm();
					frm.ShowDialog();
					if(frm.DialogResult==DialogResult.OK){
						cmb.Parameter = frm.ScheduleDate.ToString();
					}				

					cmb.State = Microsoft.Office.Core.MsoButtonState.msoButtonDown; 
				}
					// else set it back to the default and blank the tag
				else
				{
					cmb.Parameter = "";
					cmb.State = Microsoft.Office.Core.MsoButtonState.msoButtonUp; 
				}
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Actions.CheckName_Clicked");
				TraceHandling.ProcessException(e);
			}
		
		
		}

		/// <summary>
		/// Performs the same lookup as GetRecipientMobile but only checks the entry. It returns
		/// true for a valid, non-duplicate number or mobile e-mail name. It throws
		/// ArgumentException for invalid or duplicate entries, and returns false after tracing any
		/// other error. Nothing is added to NumberList.
		/// </summary>
		private static bool GetFailedRecipient(AddressEntry RecipientAddress, SortedList NumberList)
		{
			bool Result=true;
			int MobilePropTag = 0x3A1C001E;
			int NamePropTag = 0x360C001E;
			object MobileNumber = null;

			//if record retrieved is not in the addressbook check the global address list.

			try
			{
				MobileNumber = RecipientAddress.get_Fields(MobilePropTag); 
				if (MobileNumber == null)
				{
					AddressLists oAddressLists;
					oAddressLists = new AddressLists();

					for (int i=1; i<= oAddressLists.Count && MobileNumber == null; i++)
					{
						AddressEntries oDestAddressEntries;

						oDestAddressEntries = oAddressLists.Item(i).AddressEntries;
						// Each list is scanned in its own try, so a failure in one address list
						// moves the search to the next.
						try
						{
							MAPITable oDestTable = new MAPITable();
							oDestTable.Item = oDestAddressEntries;

							TableFilter oDestAddressFilter = oDestTable.Filter;
							oDestAddressFilter.Clear();
							RestrictionProperty oDestRestriction = (RestrictionProperty)oDestAddressFilter.SetKind(RestrictionKind.RES_PROPERTY);
							oDestRestriction.ulPropTag = NamePropTag;
							oDestRestriction.relop = PropsRelop.RELOP_EQ;

							oDestRestriction.lpProp = RecipientAddress.Address;

							oDestAddressFilter.Restrict();
							oDestTable.GoToFirst();

							foreach(AddressEntry oDestAE in oDestAddressEntries)
							{
								if (oDestAE != null && oDestAE.Address == RecipientAddress.Address)
								{

									MobileNumber = oDestAE.get_Fields(MobilePropTag); 
									
									if (MobileNumber != null)
									{
										if(RegExFunctions.CheckNumber(MobileNumber.ToString()))
										{
											MobileNumber = null;
											return Result; 
										}
										else
										{
											MobileNumber = null; 
											Result = false;
											throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");						
										}
									}
								}
							}
						}
							
						catch(ArgumentException e)
						{
							throw e;
						}
						catch
						{
							MobileNumber = null;
						}
					}//End AddressList
				}
				else
				{
					if(RegExFunctions.CheckNumber(MobileNumber.ToString()))
					{
						// Unlike the send path, either the name or the number already present
						// counts as a duplicate. Because nothing is added here, only the typed
						// entries from CheckNames_Clicked can match.
						if( NumberList.ContainsKey(RecipientAddress.Name) || NumberList.ContainsValue(MobileNumber))
						{
							Result = false; 
							throw new ArgumentException("The mobile number for " + RecipientAddress.Name + " is in the recipients list more than once.");
						}
						else
						{
							MobileNumber = null;
							return Result;
						}

					}
					else
					{
						Result = false;
						throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");						
					}
				}

				if(MobileNumber == null)
				{
					// Quotes are stripped before the e-mail pattern test. A match that is not
					// already listed returns true without being added.
					string EMail = RecipientAddress.Name.Replace("\'","");

					if( RegExFunctions.CheckMobileEmail(EMail))
					{
						if( NumberList.ContainsKey(EMail) || NumberList.ContainsValue(EMail))
						{
							Result = false;
							throw new ArgumentException(RecipientAddress.Name + " is a duplicate mobile phone number or contact name. Please check and try again.");

						}
					}
					else
					{
						Result = false;
						throw new ArgumentException("The recipient " + RecipientAddress.Name + " does not have a valid mobile telephone number");
					}
				}

				MobileNumber = null;
			}
			catch(ArgumentException e)
			{
				throw e;
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.Actions.GetRecipientMobile");
				TraceHandling.ProcessException(e);
				Result = false;
				return Result; 
			}
			return Result;
		}


		/// <summary>
		/// The SMS button is deleted only while Init.NewMail_SMSBtn is set. The field is then
		/// cleared so a repeat call skips the deletion, while the inspector object is disposed on
		/// every call.
		/// </summary>
		public static void RemoveInspectorButtons()
		{
			try
			{
				if(Init.NewMail_SMSBtn != null)
				{
					OutlookUI.DeleteMail_SMSButton();
					Init.NewMail_SMSBtn = null;
				}
				OutlookUI.DisposeObject(Init.OtlInspector);
			}
			catch(Exception e)
			{
				TraceHandling.AppendText("Zentetro.OutlookFunctions.InspectorFunctions.RemoveInspectorButtons");
				TraceHandling.ProcessException(e);
			}
		}



	#endregion


	}
}
