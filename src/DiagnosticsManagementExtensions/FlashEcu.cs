using torneTec;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using torneTec.DiagnosticsManagementExtensions.FlashDialogModel;
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace torneTec.DiagnosticsManagementExtensions
{
    /// <summary>
    /// Fixed GUID keeps the COM class identity stable for clients that create it by CLSID.
    /// </summary>
    [Guid("ee8dfb95-5244-4489-9e7b-d4c553d828c4")]
    [ComVisible(true)]
    public class FlashEcu : IFlashEcu
    {

        private FlashEcuDialog flashEcuDialog; 

        public FlashEcu()
        {

        }

        /// <summary>
        /// Methode StartFlashDialog. Opens the GUI
        /// </summary>
        /// <param name="diagDeviceFlashEcu">The flashEcu adapter that is used</param>
        /// <param name="windowsHandle">Handle of the controldesk main window</param>
        public void StartFlashDialog(IDSDiagDeviceFlashEcuReDef diagDeviceFlashEcu, IntPtr windowsHandle)
        {
            // A new dialog is built per call, replacing any earlier reference.
            flashEcuDialog = new FlashEcuDialog(diagDeviceFlashEcu);
            WindowInteropHelper interopHelper = new WindowInteropHelper(flashEcuDialog);
            // Setting the Win32 owner handle keeps the dialog above the host main window and modal
            // to it.
            interopHelper.Owner = windowsHandle;
            // Blocks until the dialog closes.
            flashEcuDialog.ShowDialog();
        }
    }
}
