/*
 * Returns the main window handle of the earliest-started process with the given name, but only
 * when more than one such process is running.
 */
using System;
using System.Diagnostics;

namespace Zentetro.ErrorHandling {
	public class ApplicationStart {
		public ApplicationStart() {
		}

		public static IntPtr PreviousInstance(string ProcessName) {
			int MainProcess = 0;
			try {
				Process[] myProcesses = Process.GetProcessesByName(ProcessName);
				if (myProcesses.Length > 1)  
				{
					for (int p=0; p<myProcesses.Length; p++)
					{
						// Keeps the earliest start time; ties go to the later index, e.g. start
						// times 5,3,3 end at index 2.
						MainProcess = myProcesses[p].StartTime>myProcesses[MainProcess].StartTime ? MainProcess : p;
					}
					return myProcesses[MainProcess].MainWindowHandle;
				}
				else	
				{
					return IntPtr.Zero;
				}
			}
			catch (Exception e)  
			{
				// Failures such as an unreadable StartTime are rethrown wrapped, with the method
				// name as message.
				throw new Exception("ApplicationStart.PreviousInstance",e);
			}
		} //PreviousInstance
	} //ApplicationStart
}
