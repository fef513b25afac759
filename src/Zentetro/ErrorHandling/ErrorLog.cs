/*
 * Walks an exception and its inner-exception chain, passing each message and stack trace to
 * WriteLine, whose failures go to a message box rather than the caller.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Zentetro.ErrorHandling {
	/// <summary>ErrorLog class provides methods for processing exceptions.</summary>
	public class ErrorLog {
		/// <summary>
		/// Starts empty, and is otherwise reached only through the private TraceLog property.
		/// </summary>
		private StringBuilder _TraceLog;

		public ErrorLog() {
			_TraceLog = new StringBuilder("");
		}	//Constructor

		private StringBuilder TraceLog {
			get { return _TraceLog; }
			set { _TraceLog = value; }
		}	//TraceLog

		public void Write(string ErrorMsg) {
			try {
			}	
			catch (Exception e) {
				MessageBox.Show("Unable to write to log file.\n" + e.Message);
			} //try
		} //Write
  
		public void WriteLine(string ErrorMsg) {
			try {
			}	
			catch (Exception e) {
				MessageBox.Show("Unable to write to log file.\n" + e.Message);
			} //try
		} //WriteLine

		public void Flush() {
			try {
			}	
			catch (Exception e) {
				MessageBox.Show("Unable to write to log file.\n" + e.Message);
			} //try
		} //Flush

		/// <summary>
		/// For A wrapping B the lines come out as A.Message, B.Message, B.StackTrace, A.StackTrace.
		/// </summary>
		public void ProcessExceptions(Exception exception) {
			WriteLine(exception.Message);
			if (null!=exception.InnerException) ProcessExceptions(exception.InnerException);
			WriteLine(exception.StackTrace);
		} //ProcessExceptions
	}
}
