using System;
using Microsoft.Office.Interop.Outlook;
using Extensibility;
using System.Windows.Forms;


namespace TestAddin
{
    /// <summary>
    /// Implements the IDTExtensibility2 interface for handling Outlook
    /// procedural connections behind an add-in for Outlook.
    /// </summary>
    /// 
    //由于 COM 可见性，需要这两个特性
    [System.Runtime.InteropServices.Guid("EB77A99E-E19E-4AD2-823E-788CD9210418")]
    [System.Runtime.InteropServices.ProgId("TestAddin.Connect")]

    public class Connect : IDTExtensibility2
    {
       /// <summary>
       /// Static and public, so the value is shared by every Connect instance and any code in the
       /// process.
       /// </summary>
       public static Microsoft.Office.Interop.Outlook.Application applicationObject;

        private object addInInstance;

        /// <summary>
        /// Default constructor for Connect.
        /// </summary>
        public Connect()
        {
        }
        
        /// <summary>
        /// Implements the OnConnection method of the IDTExtensibility2 interface.
        /// Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param name="application">
        /// Root object of the Outlook Automation model.
        /// </param>
        /// <param name="connectMode">
        /// Describes how the Add-in is being loaded.
        /// </param>
        /// <param name="addInInst">
        /// Object representing this Add-in.
        /// </param>
        public void OnConnection(object application,
         ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The cast throws InvalidCastException if the host is not Outlook.
            applicationObject = (Microsoft.Office.Interop.Outlook.Application)application;
            addInInstance = addInInst;
            //在 Outlook 启动的时候会被 OnStartupComplete 调用
            //在 Outlook 启动以后加载，则需要从这里调用加载初始化程序
            if (connectMode != ext_ConnectMode.ext_cm_Startup) 
                OnStartupComplete(ref custom);
        } 

        /// <summary>
        /// Implements the OnDisconnection method of the IDTExtensibility2 interface.
        /// Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param name="disconnectMode">
        /// Describes how the Add-in is being unloaded.
        /// </param>
        /// <param name="custom">
        /// Array of parameters that are host application specific.
        /// </param>
        /// <seealso class="IDTExtensibility2" />
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        { 
            // When the host shuts down, it raises OnBeginShutdown itself before this call. Only a
            // manual unload needs it raised here, so the COM release runs once either way.
            if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown) OnBeginShutdown(ref custom);
            // Cleared after the release, so the static field no longer points at a released COM
            // object.
            applicationObject = null;
        }

        /// <summary>
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
        /// Receives notification that the collection of Add-ins has changed.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        /// <seealso class="IDTExtensibility2" />
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }

        /// <summary>
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface.
        /// Receives notification that the host application has completed loading.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        /// <seealso class="IDTExtensibility2" />
        public void OnStartupComplete(ref System.Array custom)
        {
            // Only ArgumentException is caught and shown. Any other exception propagates to the
            // host.
            try
            {
                // Must be assigned before Start() so the library starts with the running Outlook
                // instance.
                Zentetro.OutlookFunctions.Init.OtlApplication = applicationObject;
                Zentetro.OutlookFunctions.Init.Start();
            }
            catch (ArgumentException ar)
            {
                //提示可能有附加组件没有启用
                MessageBox.Show(ar.Message);
            }
        }

        /// <summary>
        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        /// Receives notification that the host application is being unloaded.
        /// </summary>
        /// <param name="custom">Array of parameters that are host application specific.</param>
        /// <seealso class="IDTExtensibility2" />
        public void OnBeginShutdown(ref System.Array custom)
        {
            // Precondition: applicationObject is non-null, since ReleaseComObject throws
            // ArgumentNullException on null. After this, the object must not be used through this
            // reference.
            Zentetro.OutlookFunctions.OutlookUI.DeleteDalvedor_MainMenu(applicationObject);
            Zentetro.OutlookFunctions.InspectorFunctions.RemoveInspectorButtons();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(applicationObject);
        }
        
    }
}
