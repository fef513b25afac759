/*
 * Declares the callback signatures for SMS and MMS sending: error reports carry a message and a
 * status, while completion reports carry either a status text or a success flag.
 */
using System;
using System.Windows.Forms;

namespace Zentetro.SMS.Send
{
    public delegate void SMSEventHandler(String errorMessage, int status);
    public delegate void MMSEventHandler(String errorMessage, int status);

    public delegate void SMSCompleteHandler(String completionStatus);
    public delegate void MMSCompleteHandler(String completionStatus);

    public delegate void SendSMSComplete(bool status);
    public delegate void SendMMSComplete(bool status);
}
