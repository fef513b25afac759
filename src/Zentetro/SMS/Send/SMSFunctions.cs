/*
 * Sends SMS text through a gateway component, either at once or scheduled, and reports the result
 * to the user and to the sent-items store. Callers set SMSMessage, RecipientList, ScheduleDate and
 * IsReminder, then call ConfirmLoginDetails. The constructor wires sendMessage to the
 * SMSSendMessage event, so raising that event with an empty error message is what actually sends.
 * With no stored serial, a login runs first: asynchronously through rcClient, whose result comes
 * back through loginCompleted and SMSSendMessage, or synchronously through NewWebSerialNumber.
 * sendMessage splits the text into parts, sends each part to the whole recipient list, re-logs in
 * at most once on status 4 or 10, and records every returned message ID.
 */
using System;
using System.Windows.Forms;
using Zentetro;
using Zentetro.ErrorHandling;
using Zentetro.RegistryFunctions;
using Zentetro.SMS.InterfaceFunctions;
using Zentetro.SMS.SentItems;
using Zentetro.SMS.Send.IAuthentication;
using TorleLor;
using CyriTia;
using System.Web.Services.Protocols;
using System.Net;

namespace Zentetro.SMS.Send
{
    using RegistryFunctions = Zentetro.RegistryFunctions.RegistryFunctions;

    /// <summary>
    /// Each instance holds the state for one send in its fields; sendMessage clears MessageIds and
    /// IsReminder when it finishes, so the next send starts from those defaults.
    /// </summary>
    public class SMSFunctions
    {
        /// <summary>
        /// Raised with an empty message and status 0 to start sending, or with a login error text
        /// and its status. sendMessage is subscribed in the constructor, so any outside handlers
        /// run alongside it.
        /// </summary>
        public event SMSEventHandler SMSSendMessage;

        /// <summary>
        /// Carries "" on success or the mapped error text from operationCompleted; smsComplete is
        /// subscribed in the constructor.
        /// </summary>
        public event SMSCompleteHandler OperationComplete;

        /// <summary>
        /// Reports the final result of a send to outside listeners: true from sendMessage when its
        /// last part ended with status 0, and true or false from smsComplete.
        /// </summary>
        public event SendSMSComplete SMSMessageComplete;

        /// <summary>
        /// Login component used by NewSerialNumber; its result arrives in loginCompleted.
        /// </summary>
        private TorleLor.AuthServiceClass rcClient;
        /// <summary>
        /// Gateway component that sends and schedules. Its MessageIDs value is read after each call
        /// as the comma-separated list of successful entries.
        /// </summary>
        protected CyriTia.SMSServiceClass rcService;
        /// <summary>
        /// True once a fresh login has been started or completed for this send, which stops
        /// sendMessage from logging in again on status 4 or 10.
        /// </summary>
        private bool _newSerial;
        private string _SMSMsg;
        /// <summary>
        /// 0 means send now; any other value makes sendMessage schedule every part, and it is
        /// passed to EnterSchedule next to a request date taken from DateTime.Now.ToOADate().
        /// </summary>
        private double _scheduleDate;
        /// <summary>
        /// Keys are display names or numbers and values are numbers; CreateNumberList flattens it
        /// into the destination string.
        /// </summary>
        private System.Collections.SortedList _recipientList;
        private bool _isreminder;
        private int _groupContains;
        /// <summary>
        /// Receives every exception caught in sendMessage and smsComplete, so errors inside their
        /// try blocks are logged rather than thrown back to the event source.
        /// </summary>
        private ErrorLog TraceLog;

        /// <summary>
        /// Comma-separated IDs from the last SendSMS or ScheduleSMS call. sendMessage splits it
        /// into one sent-items entry per ID and empties it at the end of each send.
        /// </summary>
        public string _messageIDs;

        /// <summary>
        /// Creates the gateway's login and SMS components and joins each handler to its event.
        /// </summary>
        public SMSFunctions()
        {
            rcClient = new TorleLor.AuthServiceClass();
            rcService = new CyriTia.SMSServiceClass();
            TraceLog = new ErrorLog();
            rcClient.LoginCompleted += new IAuthServiceEvents_LoginCompletedEventHandler(loginCompleted);
            rcService.OperationComplete += new ISMSServiceEvents_OperationCompleteEventHandler(operationCompleted);
            // Because sendMessage is subscribed here, every OnSMSSendMessage call performs a send;
            // this is how both ConfirmLoginDetails and loginCompleted trigger it.
            SMSSendMessage += new SMSEventHandler(sendMessage);
            OperationComplete += new SMSCompleteHandler(smsComplete);
        }

        public bool NewSerial
        {
            get { return _newSerial; }
            set { _newSerial = value; }
        }

        /// <summary>
        /// When true, sendMessage shows no dialogs and retries a failed login synchronously.
        /// sendMessage resets it to false in its finally block, so the flag covers a single send.
        /// </summary>
        public bool IsReminder
        {
            get { return _isreminder; }
            set { _isreminder = value; }
        }

        public int GroupContains
        {
            get { return _groupContains; }
            set { _groupContains = value; }
        }

        public string SMSMessage
        {
            get { return _SMSMsg; }
            set { _SMSMsg = value; }
        }

        public double ScheduleDate
        {
            get { return _scheduleDate; }
            set { _scheduleDate = value; }
        }

        public System.Collections.SortedList RecipientList
        {
            get { return _recipientList; }
            set { _recipientList = value; }
        }

        public string MessageIds
        {
            get { return _messageIDs; }
            set { _messageIDs = value; }
        }

        /// <summary>
        /// Starts a send for the current properties. With no stored serial, it begins an
        /// asynchronous login whose completion sends through loginCompleted; otherwise it sends at
        /// once. NewSerial is cleared first so that a status 4 or 10 during this send may trigger
        /// one re-login.
        /// </summary>
        public void ConfirmLoginDetails()
        {
            try
            {
                NewSerial = false;
                if (RegistryFunctions.getSerial() == "")
                    NewSerialNumber();
                else
                    OnSMSSendMessage("", 0);
            }
            catch (AccountException acEx)
            {
                // Each exception is rewrapped in its own type, with the method name as the
                // message, so callers can still catch AccountException and SMSExceptions
                // separately.
                throw new AccountException("SMSFunctions.confirmLoginDetails", acEx);
            }
            catch (SMSExceptions smsEx)
            {
                throw new SMSExceptions("SMSFunctions.confirmLoginDeatils", smsEx);
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.confirmloginDetails", ex);
            }
        }

        /// <summary>
        /// Synchronous variant. With no stored serial, the serial is fetched with
        /// NewWebSerialNumber before sending, and msgIDs receives the gateway's IDs after the send.
        /// If that login returns false, nothing is sent and msgIDs keeps its value.
        /// </summary>
        public void ConfirmLoginDetails(ref string msgIDs)
        {
            try
            {
                try
                {
                    NewSerial = false;
                    if (RegistryFunctions.getSerial() == "")
                        NewSerial = NewWebSerialNumber();
                    else
                        NewSerial = true;

                    if (NewSerial)
                    {
                        // Cleared again before sending so that sendMessage may still perform its
                        // one re-login on status 4 or 10.
                        NewSerial = false;
                        OnSMSSendMessage("", 0);
                        // sendMessage has already emptied MessageIds by this point, so the IDs are
                        // read from rcService instead.
                        msgIDs = rcService.MessageIDs;
                    }
                }
                catch (AccountException acEx)
                {
                    throw new AccountException("SMSFunctions.confirmLoginDetails", acEx);
                }
                catch (SMSExceptions smsEx)
                {
                    throw new SMSExceptions("SMSFunctions.confirmLoginDeatils", smsEx);
                }
                catch (Exception ex)
                {
                    throw new Exception("SMSFunctions.confirmloginDetails", ex);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends one text to all destinations in a single gateway call and returns the gateway
        /// status, which sendMessage reads as 0 success, 8 partial and 4 or 10 login trouble. The
        /// originator argument is always replaced: with email reply off and replyStatus false it
        /// becomes the stored reply number with origType 0, otherwise a fixed name with origType 1.
        /// </summary>
        public int SendSMS(string destination, string message, string emailAddress, string SMSKey, string originator, bool replyStatus)
        {
            int status;
            short origType = 1;
            try
            {
                rcService.AsyncMode = 0;
                rcService.SMSKey = SMSKey;
                rcService.SerialNo = RegistryFunctions.getSerial();
                if (!RegistryFunctions.getUseEmailReply() && !replyStatus)
                {
                    origType = 0;
                    originator = RegistryFunctions.getReplyNumber();
                }
                else
                {
                    origType = 1;
                    originator = "zentetro";
                }

                status = rcService.SendTextSMS(destination,
                    message,
                    emailAddress,
                    originator,
                    origType);

                // Refreshed after every call so sendMessage can log the IDs for this part.
                MessageIds = rcService.MessageIDs;
                return status;
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.sendSMS", ex);
            }
        }

        /// <summary>
        /// Works like SendSMS but calls EnterSchedule with scheduleDate and requestDate. After
        /// SMSKey has been copied to rcService.SMSKey, the same parameter is reused to carry the
        /// originator value passed to EnterSchedule.
        /// </summary>
        public int ScheduleSMS(string destination, string message, string emailAddress, string SMSKey, double scheduleDate, double requestDate, bool replyStatus)
        {
            int status = 0;
            short origType = 1;
            try
            {
                rcService.AsyncMode = 0;
                rcService.SMSKey = SMSKey;
                rcService.SerialNo = RegistryFunctions.getSerial();

                if (!RegistryFunctions.getUseEmailReply() && !replyStatus)
                {
                    origType = 0;
                    SMSKey = RegistryFunctions.getReplyNumber();
                }
                else
                {
                    origType = 1;
                    SMSKey = "zentetro";
                }

                status = rcService.EnterSchedule(destination,
                    message,
                    emailAddress,
                    SMSKey,
                    scheduleDate,
                    requestDate,
                    origType);

                MessageIds = rcService.MessageIDs;

                return status;
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.scheduleSMS", ex);
            }
        }

        /// <summary>
        /// Starts an asynchronous login with AsyncMode 1; the result arrives later in
        /// loginCompleted, which stores the serial and resends. NewSerial is set true right after
        /// starting, so that resend cannot start another login.
        /// </summary>
        public void NewSerialNumber()
        {
            try
            {
                string username = RegistryFunctions.getUsername();
                string password = RegistryFunctions.getPassword();
                string distributor;
                // The Distributor application value selects one of two distributor codes that are
                // passed to Login.
                if (RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor")
                    distributor = "3987";
                else
                    distributor = "3986";

                rcClient.AsyncMode = 1;
                rcClient.Login(username, password, distributor);
                NewSerial = true;
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.newSerialNumber", ex);
            }
        }

        /// <summary>
        /// Logs in synchronously through the web authentication service and stores the returned
        /// serial. It returns true only when Login returns status 0. Any exception from the
        /// registry reads or from Login is wrapped and thrown, and the service object is disposed
        /// in finally either way.
        /// </summary>
        public static bool NewWebSerialNumber()
        {
            Zentetro.SMS.Send.IAuthentication.IAuthenticationservice authService = new Zentetro.SMS.Send.IAuthentication.IAuthenticationservice();

            string username;
            string password;
            string distributor;
            int status = -99;

            bool serialGEN = false;
            string proxyAddress = "";
            string proxyPort = "";
            string serialNumber = "";
            string errorDescription = "";

            System.Net.IWebProxy messageProxy;

            try
            {                
                username = RegistryFunctions.getUsername();
                password = RegistryFunctions.getPassword();
                // Same distributor choice as in NewSerialNumber.
                if (RegistryFunctions.ZentetroApplicationKey("Distributor") == "Dalvedor")
                    distributor = "3987";
                else
                    distributor = "3986";

                serialNumber = "";
                errorDescription = "";

                //add proxy to authservice if necessary
                try
                {
                    // Proxy setup is best effort: any error here, such as a port text that
                    // Convert.ToInt32 cannot parse, is swallowed and the login goes ahead with
                    // whatever proxy state was reached.
                    if (RegistryFunctions.UseProxy())
                    {
                        proxyAddress = RegistryFunctions.getProxyAddress();
                        if (proxyAddress.Length >= 7)
                        {
                            if (proxyAddress.Substring(0, 7) == "http://")
                                proxyAddress = proxyAddress.Remove(0, 7);
                        }
                        proxyPort = RegistryFunctions.getProxyPort();

                        if (proxyAddress.Length > 0 && proxyPort.Length > 0)
                        {
                            messageProxy = new WebProxy(proxyAddress.Trim(), System.Convert.ToInt32(proxyPort.Trim()));
                            authService.Proxy = messageProxy;

                            string proxyUsername = "";
                            string proxyPassword = "";

                            proxyUsername = RegistryFunctions.getProxyUid().Trim();
                            proxyPassword = RegistryFunctions.getProxyPwd().Trim();

                            // Credentials are attached only when both the user name and the
                            // password are non-empty after trimming.
                            if (proxyUsername.Length > 0 && proxyPassword.Length > 0)
                            {
                                authService.Proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                            }
                        }
                    }
                }
                catch
                {

                }

                status = authService.Login(username,
                    password,
                    distributor,
                    ref serialNumber,
                    ref errorDescription);

                // On status 0 the serial is saved to the registry, so later calls see it through
                // getSerial.
                if (status == 0)
                {
                    serialGEN = true;
                    RegistryFunctions.setSerialKey(serialNumber);
                }
                else
                    serialGEN = false;

            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.newSerialNumber", ex);
            }
            finally
            {
                messageProxy = null;
                authService.Dispose();
                authService = null;
                System.GC.Collect();
            }
            return serialGEN;
        }

        /// <summary>
        /// Handles the asynchronous login result. Status 0 saves the new serial and raises
        /// SMSSendMessage with an empty message, which makes sendMessage send. Any other status
        /// raises it with the mapped text, so sendMessage only reports and logs the failure. For
        /// example, status 2 yields the incorrect-login text, and sendMessage then adds its account
        /// hint.
        /// </summary>
        private void loginCompleted(short status)
        {
            try
            {
                string errorMessage;
                if (status == 0)
                {
                    RegistryFunctions.setSerialKey(rcClient.GetSerialNo());
                    errorMessage = "";
                    OnSMSSendMessage(errorMessage, status);
                }
                else
                {
                    switch (status)
                    {
                        case 1:
                            errorMessage = "Unable to authenticate, please try again later.";
                            break;
                        case 2:
                            errorMessage = "Incorrect login details provided.";
                            break;
                        case 3:
                            errorMessage = "Exceeded the amount of login attempts. Please try again in one hour.";
                            break;
                        case 4:
                            errorMessage = "Unable to contact gateway, please check your internet connection.";
                            break;
                        default:
                            errorMessage = "Unspecified error detected, please check you internet connection and try again later.";
                            break;
                    }
                    OnSMSSendMessage(errorMessage, status);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.loginCompleted", ex);
            }
        }

        /// <summary>
        /// Any non-zero status maps to a message. OperationComplete fires once: with "" on success,
        /// and with the mapped text otherwise.
        /// </summary>
        private void operationCompleted(short status)
        {
            try
            {
                string statusMsg = "";

                if (status == 0)
                    OnOperationComplete("");
                else
                {
                    switch (status)
                    {
                        case 0:
                            statusMsg = "all is well";
                            break;
                        case 4:
                            statusMsg = "Incorrect password, please check your password and try again";
                            break;
                        case 99:
                            statusMsg = "Server to busy to process transaction, please try sending the message again";
                            break;
                        default:
                            statusMsg = "General Error";
                            break;
                    }
                    OnOperationComplete(statusMsg);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.operationCompleted", ex);
            }
        }

        /// <summary>
        /// True only when HKCU\software\zentetro names a current user whose subkey exists. A missing
        /// "current user" value makes ToString throw, which is wrapped as an AccountException.
        /// </summary>
        public static bool checkUserDetails()
        {
            try
            {
                //open key
                Microsoft.Win32.RegistryKey rcKey =
                    Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"software\zentetro");
                if (rcKey == null)
                    return false;
                else
                {
                    if (rcKey.GetValue("current user").ToString() == "")
                        return false;
                    else
                    {
                        //open current key
                        if (rcKey.OpenSubKey(rcKey.GetValue("current user").ToString()) == null)
                            return false;
                        else
                            return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AccountException("RegistryFunctions.checkUserDetails", ex);
            }
        }

        /// <summary>
        /// Returns the gateway's MessageIDs unchanged. sendMessage counts its comma-separated
        /// entries as successes, and FailedNumbers matches on the part before each ':'.
        /// </summary>
        public string GetSuccessNumbers()
        {
            try
            {
                return rcService.MessageIDs;
            }
            catch (Exception ex)
            {
                throw new Exception("SMSFunctions.GetSuccessNumbers", ex);
            }
        }

        /// <summary>
        /// Invokes handlers only when at least one is subscribed, so raising the event with no
        /// listeners does nothing.
        /// </summary>
        protected virtual void OnOperationComplete(string completionStatus)
        {
            if (OperationComplete != null)
                OperationComplete(completionStatus);
        }

        protected virtual void OnSMSSendMessage(string errorMessage, int status)
        {
            if (SMSSendMessage != null)
                SMSSendMessage(errorMessage, status);
        }

        /// <summary>
        /// No handler is subscribed to SMSMessageComplete inside this class, so this call only
        /// reaches outside listeners.
        /// </summary>
        protected virtual void OnSMSMessageComplete(bool status)
        {
            if (SMSMessageComplete != null)
                SMSMessageComplete(status);
        }


        /// <summary>
        /// Sends SMSMessage to RecipientList, or reports a login error when errorMessage is
        /// non-empty. Errors of every kind are logged to TraceLog rather than thrown. The finally
        /// block closes the dialog (except for reminders) and resets IsReminder.
        /// </summary>
        private void sendMessage(string errorMessage, int status)
        {
            int returnStatus = 0;
            int totalSuccess = 0;
            int totalMessages = 0;
            string nList = "";
            string successNumbers = "";
            string[] nMessages, successList, numberList;

            ErrorForm statusForm = new ErrorForm();

            try
            {
                SentItemFunctions sifObj = new SentItemFunctions();
                // Builds one ';'-separated destination string, so each gateway call covers every
                // recipient.
                nList = SendSMSFunctions.CreateNumberList(RecipientList);

                // The part count comes from the trimmed text, while the word-wrap pass below works
                // on the untrimmed text.
                totalMessages = SMSInterfaceClass.MessageCounter(SMSMessage.Trim());

                int origMessageLength = SMSMessage.Length;
                int origTotalMessages = totalMessages;
                string origMessage = SMSMessage;

                string chkChar = "";

                // Word-wrap pass: at each 156-character part boundary that falls inside a word,
                // spaces are inserted so the word starts the next part. Example: at boundary 156,
                // if positions 156 and 155 are letters and 154 is a space (j = 1), one space is
                // inserted at 154, which moves the word from 155 to 156. A space at 155 (j = 0)
                // inserts nothing, and if no space lies in the 10 characters before the boundary,
                // the text is left as is. Later boundaries are checked on the already padded text.
                if (totalMessages > 1)
                {
                    for (int i = 1; i < origTotalMessages; i++)
                    {
                        if (origMessage.Substring(156 * i, 1) != " ")
                        {
                            for (int j = 0; j < 10; j++)
                            {
                                chkChar = origMessage.Substring((156 * i) - (1 + j), 1);
                                if (chkChar == " ")
                                {
                                    int k = j;
                                    while (j-- > 0)
                                    {
                                        origMessage = origMessage.Insert((156 * i) - (1 + k), " ");
                                    }
                                    break;
                                }
                            }
                        }
                    }

                }

                // Caps the padded text at 1404 characters (9 × 156), then recounts the parts from
                // the result.
                if (origMessage.Length > 1404)
                    origMessage = origMessage.Substring(0, 1404);

                totalMessages = SMSInterfaceClass.MessageCounter(origMessage);

                nMessages = SMSInterfaceClass.parseMessage(origMessage, totalMessages);

                statusForm.futureDate = ScheduleDate;
                // Expected total shown in the dialog is parts times recipients; for example, 2
                // parts to 3 recipients gives 6.
                statusForm.TotalMessages = (nMessages.Length * nList.Split(';').Length);

                // An empty errorMessage means the login is fine, so each part is sent or scheduled
                // in turn.
                if (errorMessage == "")
                {
                    totalSuccess = 0;
                    for (int i = 0; i < nMessages.Length; i++)
                    {
                        // A non-zero ScheduleDate routes every part through ScheduleSMS;
                        // IsReminder is passed as replyStatus in both branches.
                        if (ScheduleDate != 0)
                            returnStatus = ScheduleSMS(nList,
                                nMessages[i],
                                RegistryFunctions.getEmail(),
                                RegistryFunctions.getSMSKey(),
                                _scheduleDate,
                                System.DateTime.Now.ToOADate(),
                                IsReminder);
                        else
                            returnStatus = SendSMS(nList,
                                nMessages[i],
                                RegistryFunctions.getEmail(),
                                RegistryFunctions.getSMSKey(),
                                RegistryFunctions.getOriginator(),
                                IsReminder);

                        // Statuses 4 and 10 trigger at most one re-login per send, guarded by
                        // NewSerial. A normal send starts the asynchronous login and returns,
                        // leaving loginCompleted to resend the whole message. A reminder logs in
                        // synchronously, reschedules this part through ScheduleSMS, and then logs
                        // it with the new status.
                        if (((returnStatus == 4)||(returnStatus == 10)) && !NewSerial)
                        {
                            if (!IsReminder)
                            {
                                NewSerialNumber();
                                return;
                            }
                            else
                            {
                                NewSerial = NewWebSerialNumber();
                                returnStatus = ScheduleSMS(nList,
                                    nMessages[i],
                                    RegistryFunctions.getEmail(),
                                    RegistryFunctions.getSMSKey(),
                                    _scheduleDate,
                                    System.DateTime.Now.ToOADate(),
                                    IsReminder);
                            }
                        }
                        else if ((returnStatus != 0)&&(returnStatus != 8))
                        {
                            statusForm.ErrorMsg = SendSMSFunctions.ErrorMessage(returnStatus, SendSMSFunctions.FailedNumbers(nList, GetSuccessNumbers()));
                            statusForm.totalSuccess = totalSuccess;
                            numberList = nList.Split(';');
                            if(!IsReminder)
                                statusForm.ShowDialog();
                            break;
                        }
                        else
                        {
                            // Status 8 is a partial failure: the failed destinations go into the
                            // dialog text, but the status is reset to 0 so sending carries on.
                            // Each non-empty comma-separated entry from the gateway counts as one
                            // success.
                            successNumbers = GetSuccessNumbers();
                            if (returnStatus == 8)
                            {
                                statusForm.ErrorMsg = SendSMSFunctions.ErrorMessage(returnStatus, SendSMSFunctions.FailedNumbers(nList, successNumbers));
                                returnStatus = 0;
                            }
                            if (successNumbers != "")
                            {
                                foreach (string sn in successNumbers.Split(','))
                                {
                                    if (sn != "")
                                        totalSuccess++;
                                }
                            }
                        }

                        // Every ID from this call becomes one sent-items entry. All entries share
                        // the full original text, not the part, along with the status description.
                        successList = MessageIds.Split(',');

                        for (int j = 0; j < successList.Length; j++)
                            sifObj.AddNewEntry(((ScheduleDate == 0) ? "SMS Message" : "Scheduled Message"),
                                nList,
                                SMSMessage,
                                SendSMSFunctions.ErrorDescription(returnStatus),
                                successList[j]);
                    }

                    statusForm.totalSuccess = totalSuccess;
                    // returnStatus holds the last processed part's status, so the success dialog
                    // and SMSMessageComplete(true) follow only when that part ended as 0.
                    if (returnStatus == 0)
                    {
                        if (!IsReminder)
                            statusForm.ShowDialog();
                        OnSMSMessageComplete(true);
                    }
                }
                else
                {
                    // The login failed before any sending. Statuses 1 and 2 also point the user to
                    // the account settings, and the attempt is still logged once for each ID in
                    // MessageIds.
                    if ((status == 1)||(status == 2))
                    {
                        statusForm.ErrorMsg = SendSMSFunctions.ErrorMessage(status, SendSMSFunctions.FailedNumbers(nList, GetSuccessNumbers()));
                        statusForm.ErrorMsg = statusForm.ErrorMsg + "\n\nPlease click on 'Options' and select 'EmailSMS Accounts' to check your account details.";
                        if (!IsReminder)
                            statusForm.ShowDialog();
                    }
                    else
                    {
                        statusForm.ErrorMsg = SendSMSFunctions.ErrorMessage(status, SendSMSFunctions.FailedNumbers(nList, GetSuccessNumbers()));
                        if (!IsReminder)
                            statusForm.ShowDialog();
                    }

                    successList = MessageIds.Split(',');

                    for (int j = 0; j < successList.Length; j++)
                        sifObj.AddNewEntry(((ScheduleDate == 0) ? "SMS Message" : "Scheduled Message"),
                            nList,
                            SMSMessage,
                            SendSMSFunctions.ErrorDescription(status),
                            successList[j]);
                }

                // Cleared so that IDs from this send are not logged again by the next one.
                MessageIds = string.Empty;
                
            }
            catch (ArgumentException argEx)
            {
                TraceLog.WriteLine("MessageForm.sendMessage");
                TraceLog.ProcessExceptions(argEx);
            }
            catch (SMSExceptions smsEx)
            {
                TraceLog.WriteLine("MessageForm.sendMessage");
                TraceLog.ProcessExceptions(smsEx);
            }
            catch (Exception ex)
            {
                TraceLog.WriteLine("MessageForm.sendMessage");
                TraceLog.ProcessExceptions(ex);
            }
            finally
            {
                // Reminder sends never show the dialog, so only non-reminder runs close it.
                // IsReminder is reset here so the flag covers one send only.
                if(!IsReminder)
                    statusForm.Close();
                IsReminder = false;
                statusForm = null;
            }
        }

        /// <summary>
        /// Handles OperationComplete. An empty status shows the summary dialog, with the part count
        /// of SMSMessage as totalSuccess, and raises SMSMessageComplete(true). Any other text shows
        /// an error box and raises it with false.
        /// </summary>
        private void smsComplete(string completionStatus)
        {
            ErrorForm statusForm = new ErrorForm();
            try
            {
                if (completionStatus == "")
                {
                    statusForm.totalSuccess = SMSInterfaceClass.MessageCounter(SMSMessage);
                    statusForm.ShowDialog();
                    OnSMSMessageComplete(true);
                }
                else
                {
                    MessageBox.Show(
                        "Error during SMS transmission\n" + completionStatus + "\nPlease try again",
                        "Sending Failed",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    OnSMSMessageComplete(false);
                }
            }
            catch (Exception ex)
            {
                TraceLog.WriteLine("MessageForm.smsComplete");
                TraceLog.ProcessExceptions(ex);
            }
            finally
            {
                statusForm.Close();
                statusForm = null;
            }
        }
    }
}
