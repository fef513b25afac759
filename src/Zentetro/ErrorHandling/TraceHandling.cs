using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Zentetro.ErrorHandling {
	/// <summary>Trace class with methods to initialize and close trace outputs,
	/// and to process application exceptions.</summary>
	public class TraceHandling 
	{
		public TraceHandling() {
		}	//Constructor

		/// <summary>
		/// Both overloads always return null, so callers must check the result before using or
		/// registering it.
		/// </summary>
		public static TextWriterTraceListener StartTraceListener () {
			return null;
		}	//StartTraceListener

		public static TextWriterTraceListener StartTraceListener (string LogFile) {
			return null;
		}	//StartTraceListener

		public static void CloseTraceListener() {
		}	//CloseTraceListener

		public static void AppendText(string TraceText) {
		}	//AppendText

		public static void AppendText(string TraceText, string CurrentTime) {
		}	//AppendText

		public static void AppendText(string TraceText, Exception ex) {
		}	//AppendText

		/// <summary>
		/// Has no body, so exceptions passed here are neither recorded nor rethrown.
		/// </summary>
		public static void ProcessException(Exception exception) {
		}	//ProcessException
	} //class TraceHandling 
}
