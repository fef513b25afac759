using System;
using System.Windows.Forms;
using System.Security;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Text;
using Zentetro.RegistryFunctions;



namespace Zentetro.EmailSmsHelp
{
	// A delegate type for hooking up help events. 
	public delegate void DisplayHelpEventHandler(); 

	public class DisplayHelp
	{
		[DllImport("user32.dll")]
		private static extern int GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern int GetWindowText(int hWnd, StringBuilder text, int count);
		[DllImport("user32.dll", EntryPoint="GetFocus", CharSet=System.Runtime.InteropServices.CharSet.Auto)]

		private static extern IntPtr GetFocus();
		public DisplayHelp()
		{
		}

		public static void ShowHelp()
		{
			try
			{
				HelpForm hlpForm = new HelpForm();
				// Show then Hide gives the form a window handle, so it can own the help window
				// while staying out of sight.
				hlpForm.Show();
				hlpForm.Hide();
				Help.ShowHelp(hlpForm, HelpLocation()+"\\EmailSMSV2help.chm"); 
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message+"\n"+ex.StackTrace);
			}
		}

		public static void ShowHelp2()
		{
			Control currentControl=null;
			try
			{
				IntPtr focusedWindow=GetFocus();
				if (focusedWindow!=IntPtr.Zero)
				{
					// FromHandle gives null when the focused window is not a managed control.
					currentControl=Control.FromHandle( focusedWindow );
					Help.ShowHelp(currentControl, HelpLocation()+"\\EmailSMSV2help.chm"); 
				}
			}
				
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message+"\n"+ex.StackTrace);
			}
		}

		public static void ShowHelp(Control parent)
		{
			Help.ShowHelp(parent, HelpLocation()+"\\EmailSMSV2help.chm"); 

			waitForHelpToClose(parent.Handle.ToInt32());
		}
		private static void waitForHelpToClose(int ownWindow)
		{
			// wait until the foreground window no longer has a title
			int hwnd=0;
			StringBuilder windowTitle=new System.Text.StringBuilder(256);
			try
			{
				hwnd = GetForegroundWindow();
				// The title is read once before polling so the loop starts from the window that
				// was in front when help opened.
				GetWindowText(hwnd,windowTitle,windowTitle.Capacity); 
				// Polls every 500 ms on the calling thread and returns only once the title reads
				// empty, which blocks the caller until then. Help opens asynchronously, so while the
				// caller's own window is still in front the foreground window is read again.
				for (;;)
				{
					Thread.Sleep(500);
					if (hwnd == ownWindow)
						hwnd = GetForegroundWindow();
					windowTitle.Remove(0,windowTitle.Length);
					GetWindowText(hwnd,windowTitle,windowTitle.Capacity); 
					if (windowTitle.Length==0) 
						break;
				}
			}
			catch
			{

			}
		}
		private static string HelpLocation()
		{
			string helpFolder="";
			try
			{
				helpFolder=Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				// Only the "Dalvedor" distributor value picks the Dalvedor folder; any other
				// value, including a missing one, falls back to zentetro.
				if (RegistryFunctions.RegistryFunctions.ZentetroApplicationKey("Distributor")=="Dalvedor")
                    helpFolder = helpFolder + @"\Optus\EmailSMS";
				else
                    helpFolder = helpFolder + @"\zentetro\EmailSMS";
				return helpFolder;
			}
			catch(Exception ex)
			{
				throw new Exception("DisplayHelp.Helplocation",ex);
			}
		}
	}

}
