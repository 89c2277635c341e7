/*
 * Declares the COM entry point that opens the flash dialog, given the device flashing interface
 * and the owning window handle.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;

namespace torneTec.DiagnosticsManagementExtensions
{
    [ComImport, ComVisible (true), Guid ("eda2cf06-841d-4248-b393-6e51b55a25ec")]
    public interface IFlashEcu
    {
        void StartFlashDialog (IDSDiagDeviceFlashEcuReDef diagDeviceFlashEcu, IntPtr windowsHandle);
    }
}
