/*
 * Reports a 64-bit process when IntPtr.Size is 8 bytes.
 */
using System;

namespace torneTec.DiagnosticsManagementExtensions
{
  internal class Helper
  {

    private Helper()
    { }

    public static bool Is64BitProcess
    {
        get { return IntPtr.Size == 8; }
    }

  }
}
