/*
 * Covers ComMessageHandlerAdapter: how it sorts HRESULTs, how it looks up a COM error's text on
 * the message stack, and the message id, severity, format and arguments it submits, which the
 * tests capture from console output. Also checks IntPtrHelper, which reads arrays laid out one
 * pointer width per element in unmanaged memory.
 */
using System;
using System.Runtime.InteropServices;
using torneTec.Common.DSERRORMODULEWRAPPERLib3;
using torneTec.Common.MessageHandler;
using torneTec.DiagnosticsManagement.Messages;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using Xunit;

namespace torneTec.DiagnosticsManagementExtensions.Tests
{
    public class ComMessageHandlerTests
    {
        private readonly ComMessageHandlerAdapter adapter = new ComMessageHandlerAdapter();

        /// <summary>
        /// 0x20000005 and 0xA0000005 have the HRESULT customer bit 0x20000000 set, and the stack id
        /// is their low 16 bits, 5. 0x80004005 lacks that bit but still yields its low 16 bits,
        /// 0x4005.
        /// </summary>
        [Theory]
        [InlineData(0x20000005, true, 5)]
        [InlineData(unchecked((int)0xA0000005), true, 5)]
        [InlineData(unchecked((int)0x80004005), false, 0x4005)]
        public void CustomHresultCarriesTheMessageStackId(int hresult, bool custom, int stackId)
        {
            Assert.Equal(custom, ComMessageHandlerAdapter.IsCustomHresult(hresult));
            Assert.Equal(stackId, ComMessageHandlerAdapter.GetMessageStackIdFromCustomHresult(hresult));
        }

        [Fact]
        public void ComErrorTextComesFromTheMessageStack()
        {
            // The id from PushMessage ORed with 0xA0000000 makes a failure HRESULT with the
            // customer bit set, which the adapter resolves to the pushed text.
            int id = MessageModuleImplClass.PushMessage("Interface not connected");
            int failure = unchecked((int)0xA0000000) | id;

            Assert.Equal("Interface not connected", adapter.GetComExceptionMessage(new COMException("x", failure)));
            // The customer bit is set but nothing was pushed under 0x7FFF, so there is no text;
            // the bare id without the customer bit also gives empty text.
            Assert.Equal(string.Empty, adapter.GetComExceptionMessage(new COMException("x", 0x20000000 | 0x7FFF)));
            Assert.Equal(string.Empty, adapter.GetComExceptionMessage(new COMException("x", id)));

            // HandleComException submits #103 as an error message box. The caller name comes
            // first, then the resolved text after "\n\n", or nothing when no text resolves.
            var shown = ConsoleOutput.Of(() => adapter.HandleComException(new COMException("x", failure), "GetLogicalLinkNames"));
            Assert.Contains("#103 Error MESSAGE_BOX (GetLogicalLinkNames | \n\nInterface not connected)", shown);
            shown = ConsoleOutput.Of(() => adapter.HandleComException(new COMException("x", id), "GetLogicalLinkNames"));
            Assert.Contains("#103 Error MESSAGE_BOX (GetLogicalLinkNames | )", shown);
        }

        [Fact]
        public void MessagesAreSubmittedWithTheSeverityAndFormatOfTheirKind()
        {
            // The three constructor arguments come out in order, separated by " | ".
            var message = new IDS_VALUE_IS_TOO_LARGE("150", "Address", "100");

            // Each display method keeps the message id #142. DisplayMessage uses Warning with OK,
            // DisplayWarningMessage uses the format it is given, and DisplayErrorMessage uses
            // Error with MESSAGE_BOX.
            Assert.Contains("#142 Warning OK (150 | Address | 100)", ConsoleOutput.Of(() => adapter.DisplayMessage(message)));
            Assert.Contains("#142 Warning OKCancel (150 | Address | 100)", ConsoleOutput.Of(() => adapter.DisplayWarningMessage(message, DialogFormat.OKCancel)));
            Assert.Contains("#142 Error MESSAGE_BOX (150 | Address | 100)", ConsoleOutput.Of(() => adapter.DisplayErrorMessage(message)));
        }

        [Fact]
        public void StringArrayIsReadFromBackToBackBstrPointers()
        {
            // Two BSTR pointers written back to back at offsets 0 and IntPtr.Size make the layout
            // the helper reads for a count of 2.
            var array = Marshal.AllocHGlobal(2 * IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(array, 0, Marshal.StringToBSTR("LL_Engine"));
                Marshal.WriteIntPtr(array, IntPtr.Size, Marshal.StringToBSTR("LL_Brakes"));

                Assert.Equal(new[] { "LL_Engine", "LL_Brakes" }, IntPtrHelper.GetStringArrayFromIntPtr(array, 2));
            }
            finally
            {
                Marshal.FreeHGlobal(array);
            }
        }

        [Fact]
        public void BooleanArrayIsReadOnePointerWidthApart()
        {
            // Each boolean takes a full pointer-sized slot; zero reads false and 1 reads true, so
            // three slots give false, true, false.
            var array = Marshal.AllocHGlobal(3 * IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(array, 0, IntPtr.Zero);
                Marshal.WriteIntPtr(array, IntPtr.Size, new IntPtr(1));
                Marshal.WriteIntPtr(array, 2 * IntPtr.Size, IntPtr.Zero);

                Assert.Equal(new[] { false, true, false }, IntPtrHelper.GetBooleanArrayFromIntPtr(array, 3));
            }
            finally
            {
                Marshal.FreeHGlobal(array);
            }
        }
    }
}
