/*
 * Starts a hidden Windows form that reads one keyword from the command line, opens the matching
 * dialog modally, and then closes, which ends the application. The work runs in the form's Load
 * handler: Load calls openCommandWindow, which checks the argument count, lowercases the keyword
 * and switches on it. An unknown keyword matches no case, so no dialog opens and the form simply
 * closes. PreviousInstance looks for the earliest-started process with a given name and returns
 * its main window handle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using Zentetro.OptionsScreen;
using Zentetro.AccountForms;
using Zentetro.SMS.MessageForm;
using Zentetro.SMS.SentItems;
using Zentetro.ErrorHandling;
using Zentetro.EmailSmsHelp;
using System.Diagnostics;

namespace osmso
{
	public class osmso_cmdline : System.Windows.Forms.Form
				{
				    private System.Windows.Forms.Label testLabel;
				    private System.ComponentModel.Container components = null;
                    private ErrorLog TraceLog = new ErrorLog();

				  public osmso_cmdline()
				    {
				      //
				      // Required for Windows Form Designer support
				      //
				      InitializeComponent();
                        TraceLog = new ErrorLog();
				    }
				  /// <summary>
				  /// Clean up any resources being used.
				  /// </summary>
				  protected override void Dispose( bool disposing )
				    {
				      if( disposing )
				        {
				          if (components != null) 
				            {
				              components.Dispose();
				            }
				        }
				      base.Dispose( disposing );
				    }
				    
				  #region Windows Form Designer generated code
				  /// <summary>
				  /// Required method for Designer support - do not modify
				  /// the contents of this method with the code editor.
				  /// </summary>
				  private void InitializeComponent()
				    {
				      this.testLabel = new System.Windows.Forms.Label();
				      this.SuspendLayout();
				      // 
				      // testLabel
				      // 
				      this.testLabel.Location = new System.Drawing.Point(88, 88);
				      this.testLabel.Name = "testLabel";
				      this.testLabel.TabIndex = 0;
				      // 
				      // Form1
				      // 
				      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				      this.ClientSize = new System.Drawing.Size(292, 266);
				      this.Controls.AddRange(new System.Windows.Forms.Control[] {this.testLabel});
				      this.Name = "Form1";
				      this.Text = "Form1";
				      this.Load += new System.EventHandler(this.osmso_cmdline_Load);
				      this.ResumeLayout(false);
				    }
					#endregion

				  /// <summary>
				  /// The main entry point for the application.
				  /// </summary>
				  [STAThread]
				  static void Main()
				    {
				     // Application.Run returns once the form closes, and the Load handler closes
				     // it after the dialog is dismissed.
				     Application.Run(new osmso_cmdline());

				    }
					static IntPtr PreviousInstance(string ProcessName)
					{
					    int processIndex=0;

					    try 
					    {
					    Process[] oldprocesses = Process.GetProcessesByName(ProcessName);
				        // With zero or one matching process it returns IntPtr.Zero, so a lone
				        // running copy is not reported as a previous instance.
				        if(oldprocesses.Length>1) 
				        {
                          for(int i=0; i<oldprocesses.Length;i++)
                          {
                            // A later start time keeps the current pick and any other start time
                            // moves the pick to i, so the loop ends on the earliest start. For
                            // example, with start times 10:02, 10:00 and 10:01 the pick moves to
                            // index 1 and stays there.
                            if(oldprocesses[i].StartTime>oldprocesses[processIndex].StartTime)
                              processIndex= processIndex;
                            else
                              processIndex= i;
                           }
                           return oldprocesses[processIndex].MainWindowHandle;
                        }
                        else
                          return IntPtr.Zero;
                      }
                      catch (Exception oEx)
                      {
                          // Any failure, such as reading the start time of a process that has
                          // exited, is rethrown wrapped, with the original as the inner exception.
                          throw new Exception("ApplicationStart.PreviousInstance" ,oEx);
                      }
					}
					
				    private void osmso_cmdline_Load(object sender, System.EventArgs e)
				    {
				        try{
				          // Hiding first keeps the empty form from showing behind the dialog that
				          // openCommandWindow opens.
				          Hide();
				          openCommandWindow(Environment.GetCommandLineArgs());
				          Close();
				        }
				        catch(Exception ex)
				        {
				            TraceLog.ProcessExceptions(ex);
				        }
				    }
				    private void openCommandWindow(string[] args)
				    {
				        try
				        {
				            // GetCommandLineArgs puts the program path at index 0, so exactly one
				            // user argument gives Length 2. "osmso send" passes, while no argument
				            // (Length 1) or two arguments (Length 3) show the error and open
				            // nothing.
				            if (args.Length > 2 || args.Length <= 1)
				            {
				            	MessageBox.Show("Invalid number of arguments");
				            	return;
				            }
				            // ToLower makes the keyword case-insensitive, so "Send" and "SEND"
				            // both match "send".
				            string strArg = args[1].ToLower();
				            switch (strArg)
				            {
				            	case "send":
				            		{
				            			// "send" and "outlook" open the same form type and differ
				            			// only in the constructor argument; "broadcast" uses the
				            			// same form again.
				            			MessageForm mf = new MessageForm("express");
				            			mf.ShowDialog();
				                		break;
				            		}
				                case "outlook":
				                    {
				                        MessageForm mf = new MessageForm();
				                        mf.ShowDialog();
				                        break;
				                    }
				                case "broadcast":
				                	{
				                		MessageForm mf = new MessageForm("broadcast");
				                	mf.ShowDialog();
				                	break;
				                	}
				                case "options":
				                	{
				                		// "options" and "fulloptions" also differ only in whether
				                		// optionsForm gets the "express" argument.
				                		optionsForm of = new optionsForm("express");
				                    of.ShowDialog();
				                    break;
				                    }
				                case "fulloptions":
				                	{
				                		optionsForm of = new optionsForm();
				                		of.ShowDialog();
				                		break;
				                	}
				                case "activate" :
				                	NewAccount na = new NewAccount();
				                	na.ShowDialog();
				                	break;
				                case "usage" :
				                	SentItemsForm sif = new SentItemsForm();
				                	sif.ShowDialog();
				                	break;
                                case "help" :
                                	// This form is passed in even though it has been hidden.
                                	DisplayHelp.ShowHelp(this);
                                    break;
                                case "manager" :
				                   AccManForm aman = new AccManForm();
				                   aman.ShowDialog();
				                   break;
                                
				            }
				        }
				        catch(Exception ex)
				        {
				            // Failures while opening a window are logged here and not rethrown, so
				            // osmso_cmdline_Load still reaches Close.
				            TraceLog.WriteLine(ex.Message);
				            TraceLog.WriteLine(ex.StackTrace);
				            TraceLog.Flush();
				        }
				    } 
		}
  }
