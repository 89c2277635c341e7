/*
 * Copies unmanaged arrays reached through a pointer into new managed string and bool arrays of the
 * given length. Both methods step through elements at pointer-size intervals, and the string
 * method also frees each string it reads.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.DiagnosticsManagementExtensions
{
  public class IntPtrHelper
    {

        public static string[] GetStringArrayFromIntPtr(IntPtr pointerToString, int length)
        {
            string[] arrayOfString = new string[length];

            int pointerSize = Marshal.SizeOf(typeof(IntPtr));

            for (int i = 0; i < length; i++)
            {
                IntPtr eachArrayElementAddress = IntPtr.Zero;
                // Reads each slot at the native pointer width, so on 64-bit element 3 is read from
                // offset 3 * 8 = 24.
                if (pointerSize == 4)
                {
                    eachArrayElementAddress = new IntPtr(Marshal.ReadInt32(pointerToString, i * pointerSize));
                }
                else
                {
                    eachArrayElementAddress = new IntPtr(Marshal.ReadInt64(pointerToString, i * pointerSize));
                }
                arrayOfString[i] = Marshal.PtrToStringBSTR(eachArrayElementAddress);
                // Each BSTR is freed right after it is copied, so the caller must not use or free
                // those unmanaged strings again.
                Marshal.FreeBSTR(eachArrayElementAddress);
            }
            return arrayOfString;
        }

        public static bool[] GetBooleanArrayFromIntPtr(IntPtr pointerToBoolean, int length)
        {
            bool[] arrayOfBoolean = new bool[length];

            // IntPtr of type size is needed to address the objects
            for (int i = 0; i < length; i++)
            {
                // On a 64-bit process, element 2 is read at byte offset 16.
                arrayOfBoolean[i] = (bool)Marshal.PtrToStructure((pointerToBoolean + (i * IntPtr.Size)), typeof(bool));
            }
            return arrayOfBoolean;
        }
        


    }
}
