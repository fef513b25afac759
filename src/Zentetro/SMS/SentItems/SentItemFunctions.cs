/*
 * Keeps an XML log of sent SMS messages in the user's Personal (My Documents) folder and reads it
 * back into a DataTable for display. CreateTable builds the six-column schema that LoadXmlFile
 * fills, and LoadXmlFile first creates the file with an empty SentItem root if it is absent.
 * AddNewEntry appends one SMSMessage element per send and rewrites the whole file, while ClearLog
 * empties the root. Each call reopens the file by its full path, so the file is the only state
 * these methods share. Failures are rethrown wrapped in a new Exception, some after showing a
 * message box.
 */
using System;
using System.Runtime;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Zentetro.ErrorHandling;

namespace Zentetro.SMS.SentItems
{
    public class SentItemFunctions
    {
        ErrorLog TraceLog;
        public SentItemFunctions()
        {
            TraceLog =  new ErrorLog();
        }

        /// <summary>
        /// Every column is a string, and the column names must match the keys LoadXmlFile writes,
        /// or its row indexer throws.
        /// </summary>
        public static DataTable CreateTable()
        {
            try
            {
                DataTable DT = new DataTable("SentItems");
                DT.Columns.Add(new DataColumn("Date Sent", typeof(string)));
                DT.Columns.Add(new DataColumn("Account", typeof(string)));
                DT.Columns.Add(new DataColumn("Activity", typeof(string)));
                DT.Columns.Add(new DataColumn("Status", typeof(string)));
                DT.Columns.Add(new DataColumn("Recipients", typeof(string)));
                DT.Columns.Add(new DataColumn("Message", typeof(string)));
                DT.AcceptChanges();

                return DT;
            }
            catch (Exception ex)
            {
                // The user sees the error here, but it is still rethrown, so callers must handle
                // it as well.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                throw new Exception("SentItemFunction.CreateTable", ex);
            }
        }

        public static DataTable LoadXmlFile(DataTable dTable)
        {
            try
            {
                //Create activity log file if it does not already exist.
                if (!File.Exists(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml"))
                    CreateLogFile();
                
                //Load contents of activity log into DataTable.
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                doc.XmlResolver = null;

                doc.Load(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");
                //Create a row for the DataTable.
                DataRow dataRow;
                //Retrieve messages from the XmlDocument.
                XmlNodeList nodes = doc.SelectNodes("SentItem/SMSMessage");
                // Each SMSMessage child of the SentItem root becomes one row. If an entry lacks
                // any of the six elements read below, SelectSingleNode returns null, InnerText
                // throws, and the whole load fails through the catch. Rows are added to the table
                // passed in, so loading into the same table twice duplicates every row.
                foreach (XmlNode node in nodes) 
                {
                    //Create new row.                    
                    dataRow = dTable.NewRow();
                    //Populate cells with message data.                    
                    dataRow["Date Sent"] = node.SelectSingleNode("./Message/DateSent").InnerText;
                    // AddNewEntry writes two AccountName elements, and SelectSingleNode takes the
                    // first, so this column shows the username value, not the originator.
                    dataRow["Account"] = node.SelectSingleNode("./Account/AccountName").InnerText;
                    dataRow["Activity"] = node.SelectSingleNode("./Message/MessageType").InnerText;
                    dataRow["Status"] = node.SelectSingleNode("./Message/MessageStatus").InnerText;
                    dataRow["Recipients"] = node.SelectSingleNode("./Message/MessageRecipient").InnerText;
                    dataRow["Message"] = node.SelectSingleNode("./Message/SMSMessage").InnerText;
                    //Add row to data table.
                    dTable.Rows.Add(dataRow);
                }
                
                // The same table instance that was passed in is returned, now holding the added
                // rows.
                return dTable;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                throw new Exception("SentItemFunction.LoadXmlFile", ex);
            }
        }

        /// <summary>
        /// The log path is this folder plus a backslash and the fixed file name.
        /// </summary>
        private static string ActivityLogLocation()
        {
            try
            {
                //My Documents folder location.
                return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
            catch (Exception ex)
            {
                
                throw new Exception("SentItemFunction.ActivityLogLocation", ex);
            }
        }

        /// <summary>
        /// If the file is missing, the document is built in memory with a declaration and an empty
        /// root, and it is only written by the Save at the end. The status depends on errorMsg
        /// being exactly "": for example, "" gives Completed with ErrorOccured false, while
        /// "Timeout" or null gives Failed with ErrorOccured true.
        /// </summary>
        public void AddNewEntry(string msgType, string recipients, string message, string errorMsg, string MessageId)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                
                if (!File.Exists(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml"))
                    doc = PrependXmlInfo(doc);
                else
                    doc.Load(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");
                

                //Locate parent node.
                XmlNode parentNode = doc.SelectSingleNode("SentItem");

                //Add child nodes.
                XmlElement smsMessageNode = addElement(doc, (XmlElement)parentNode, "SMSMessage");
                XmlElement accountNode = addElement(doc, smsMessageNode, "Account");
                XmlElement messageNode = addElement(doc, smsMessageNode, "Message");
                XmlElement errorNode = addElement(doc, smsMessageNode, "Error");

                //Populate child nodes
                addTextElement(doc, messageNode, "DateSent", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
                addTextElement(doc, messageNode, "MessageType", msgType);
                addTextElement(doc, messageNode, "MessageStatus", (errorMsg == "" ? "Completed" : "Failed"));
                addTextElement(doc, messageNode, "MessageRecipient", recipients);
                addTextElement(doc, messageNode, "SMSMessage", message);
                addTextElement(doc, messageNode, "MessageID", MessageId);

                addTextElement(doc, accountNode, "AccountName", Zentetro.RegistryFunctions.RegistryFunctions.getUsername());
                // This adds a second AccountName element after the first instead of replacing it.
                addTextElement(doc, accountNode, "AccountName", Zentetro.RegistryFunctions.RegistryFunctions.getOriginator());

                addTextElement(doc, errorNode, "ErrorMessage", errorMsg);
                errorNode.SetAttribute("ErrorOccured", (errorMsg == "" ? "false" : "true"));

                // The whole document is rewritten, so the file holds every earlier entry plus the
                // new one.
                doc.Save(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                throw new Exception("SentItemFunction.ActivityLogLocation", ex);
            }
        }

        /// <summary>
        /// Creates an element owned by doc and appends it as the parent's last child, so the
        /// children keep the order of the calls. The parent must belong to the same document, or
        /// AppendChild throws.
        /// </summary>
        private XmlElement addElement(XmlDocument doc, XmlElement nodeParent, string nodeTag)
        {
            try {
                XmlElement newNode = doc.CreateElement(nodeTag);
                nodeParent.AppendChild(newNode);
                return newNode;
            }
            catch (Exception ex)
            {
                throw new Exception("Zentetro.SMS.SentItems.SentItemFunctions.addElement", ex);
            }
        }

        /// <summary>
        /// Creates an element holding a single text node. Markup characters in strValue are escaped
        /// when the document is saved.
        /// </summary>
        private void addTextElement(XmlDocument doc, XmlElement nodeParent, string strTag, string strValue)
        {
            try
            {
                XmlElement newNode = doc.CreateElement(strTag);
                XmlText newText = doc.CreateTextNode(strValue);
                nodeParent.AppendChild(newNode);
                newNode.AppendChild(newText);
            }
            catch (Exception ex)
            {
                throw new Exception("Zentetro.SMS.SentItems.SentItemFunctions.addTextElement", ex);
            }
        }

        /// <summary>
        /// The file must already exist, or Load throws and the error is wrapped. RemoveAll strips
        /// every child and attribute of SentItem but keeps the root, so LoadXmlFile and AddNewEntry
        /// can still use the file.
        /// </summary>
        public static void ClearLog() 
        {
             try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");
                XmlNode node = doc.SelectSingleNode("SentItem");
                node.RemoveAll();
                doc.Save(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");
            }
            catch (Exception ex)
            {
                throw new Exception("Zentetro.SMS.SentItems.SentItemFunctions.ClearLog", ex);
            }
        }

        /// <summary>
        /// Writes a document that holds only the declaration and an empty SentItem root, which
        /// LoadXmlFile reads as zero rows.
        /// </summary>
        private static void CreateLogFile()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc = PrependXmlInfo(doc);
                doc.Save(ActivityLogLocation() + "\\EmailSMS_ActivityLog_NS.xml");                    
            }
            catch (Exception ex)
            {
                throw new Exception("SentItemFunctions.CreateLogFile" + "\n" + "Unable to create log file", ex);
            }
        }

        private static XmlDocument PrependXmlInfo(XmlDocument newDocument)
        {
            try
            {
                // Passing an empty encoding leaves the encoding attribute out of the declaration,
                // and standalone is set to yes. The declaration is prepended so that it comes
                // before the root element added next.
                XmlDeclaration xmlDeclaration = newDocument.CreateXmlDeclaration("1.0", "", "yes");
                newDocument.PrependChild(xmlDeclaration);
                XmlElement parentElement = newDocument.CreateElement("SentItem");
                newDocument.AppendChild(parentElement);

                return newDocument;
            }
            catch (Exception ex)
            {
                throw new Exception("", ex);
            }
        }
    }
}
