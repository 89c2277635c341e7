using torneTec.Common.DSERRORMODULEWRAPPERLib3;
using torneTec.Common.MessageHandler;
using System;
using System.Runtime.InteropServices;
using torneTec.DiagnosticsManagement.Messages;
using torneTec.Common.MessageHandler.ComAdapter;
using System.Collections.Generic;

namespace torneTec.DiagnosticsManagementExtensions.COMDeviceAccess
{

    /// <summary>
    /// Message handler implementation for COM-enabled Diagnostics Management.
    /// </summary>
    public class ComMessageHandlerAdapter
    {
        /// <summary>
        /// Bit mask to filter the custom flag from the HRESULT
        /// </summary>
        public const uint HresultMaskToRemoveCustomFlag = 0xE000FFFF;

        /// <summary>
        /// HRESULT mask for the custom flag
        /// </summary>
        public const uint HresultMaskCustomFlag = 0x20000000;

        #region fields
        /// <summary>
        /// Messages are shown through this handler, which was created for the module that
        /// IDS_EMPTY_STRING identifies. Every child message submitted here ends up under that
        /// module.
        /// </summary>
        private IMessageHandler messageHandler;
        /// <summary>
        /// This wrapper is the source of stored COM messages. A custom HRESULT carries a stack id,
        /// and that id is looked up through this wrapper.
        /// </summary>
        private _IDSMessageModule2 errorModuleWrapper;
        #endregion


        #region construction
        /// <summary>
        /// Constructor
        /// </summary>
        public ComMessageHandlerAdapter() {

            // This message is built only to borrow its module numbers and module name. Because of
            // that, the handler and the error wrapper register under the same module identity.
            IDS_EMPTY_STRING dummyStringMessage = new IDS_EMPTY_STRING(string.Empty);
            messageHandler = MessageHandlerFactory.CreateMessageHandler
                (dummyStringMessage.MainModuleNumber, dummyStringMessage.SubModuleNumber, dummyStringMessage.ModuleName);

            // The wrapper must be initialized with the same module identity as the handler before
            // GetMessageObject can be called.
            errorModuleWrapper = new torneTec.Common.DSERRORMODULEWRAPPERLib3.MessageModuleImplClass();
            errorModuleWrapper.Initialize
                (null, dummyStringMessage.ModuleName, dummyStringMessage.MainModuleNumber, (uint)dummyStringMessage.SubModuleNumber);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns if the given hresult is a custom hresult containing a custom message id
        /// </summary>
        /// 
        public static bool IsCustomHresult(int hresult) {
            // Only bit 29 is tested. If it is set, the low part of the value is a message stack id
            // and not a plain error code. The test works for negative HRESULTs too, because the
            // AND keeps only that one bit. For example, 0xA0000005 gives 0x20000000, which is
            // greater than zero, so the result is true.
            return (hresult & HresultMaskCustomFlag) > 0;
        }

        /// <summary>
        /// Returns the message stack id contained in a custom hresult
        /// </summary>
        /// 
        public static int GetMessageStackIdFromCustomHresult(int hresult) {
            // The id is the low part of the value; the custom flag, the severity bit and the
            // facility bits are cleared. Example: for 0x20000005 and for 0xA0000005 the id is 5.
            return hresult & 0x0000FFFF;
        }

        /// <summary>
        /// Display the passed message, used for interactive calls.
        /// </summary>
        /// <param name="message">e.g. DiagnosticsManagementMessage object.</param>
        public DialogResultCode DisplayMessage(BaseMessage message) {
            return messageHandler.DisplayMessages(ShowMessage(message));
        }

        /// <summary>
        /// Handles hartware related errors.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="functionName"></param>
        public void HandleComException(COMException ex, string functionName) {

            // A custom HRESULT adds the stored message text under two blank lines. Any other
            // HRESULT shows the dialog with no extra text.
            if (IsCustomHresult(ex.ErrorCode)) {
                // If the stack lookup fails, the appended text is just the two newlines, since
                // GetMessageStringFromStack then returns an empty string.
                HandleHresultForGui(ex.ErrorCode, functionName, "\n\n" + GetMessageStringFromStack(GetMessageStackIdFromCustomHresult(ex.ErrorCode)));
            }
            else {
                HandleHresultForGui(ex.ErrorCode, functionName, string.Empty);
            }
        }

        /// <summary>
        /// Handles hartware related errors.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public string GetComExceptionMessage(COMException ex) {

            // This returns only the stored text and does not show a dialog. Callers get an empty
            // string for a non-custom HRESULT and also when the lookup fails.
            if (IsCustomHresult(ex.ErrorCode)) {
                return GetMessageStringFromStack(GetMessageStackIdFromCustomHresult(ex.ErrorCode));
            }
            else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Main entry function for displaying a dialog.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="messageCode"></param>
        /// <param name="severity"></param>
        /// <param name="dialogFormat"></param>
        /// <param name="ilist"></param>
        public DialogResultCode DisplayMessage(int messageCode, Severity severity,
                DialogFormat dialogFormat, IList<IParameterListItem> ilist, IMessage parent) {
            return messageHandler.DisplayMessages
                (ShowMessage(messageCode, severity, dialogFormat, ilist, parent));
        }

        /// <summary>
        /// Main entry function for displaying a dialog.
        /// </summary>
        /// <param name="message"></param>
        public DialogResultCode DisplayMessage(IMessage message) {
            return messageHandler.DisplayMessages(message);
        }

        /// <summary>
        /// Display a warning message, used for interactive calls.
        /// </summary>
        /// <param name="message">e.g. DiagnosticsManagementMessage object.</param>
        /// <param name="dialogFormat">The message format.</param>
        public DialogResultCode DisplayWarningMessage(BaseMessage message, DialogFormat dialogFormat) {

            // Severity is always forced to WARNING here, whatever the message itself says. The
            // message is submitted without a parent.
            return messageHandler.DisplayMessages(ShowMessage(message.MessageCode,
                Severity.Warning, dialogFormat, message.Parameters, null));
        }

        /// <summary>
        /// Display a error message, used for interactive calls.
        /// </summary>
        /// <param name="message">e.g. DiagnosticsManagementMessage object.</param>
        public DialogResultCode DisplayErrorMessage(BaseMessage message) {
            // This always uses ERROR severity and a message box. The message's own severity and
            // format are ignored.
            return messageHandler.DisplayMessages(ShowMessage(message.MessageCode,
                Severity.Error, DialogFormat.MESSAGE_BOX, message.Parameters, null));
        }
        #endregion

        #region private methods

        /// <summary>
        /// Submit message to GUI
        /// </summary>
        /// <param name="message">e.g. DiagnosticsManagementMessage object.</param>
        /// <returns></returns>
        public IMessage ShowMessage(BaseMessage message) {
            // Unlike the other overloads, this one keeps the severity and dialog format that the
            // message itself carries.
            return messageHandler.SubmitChildMessage(message.MessageCode,
                message.Severity,
                message.DialogFormat,
                message.Parameters);

        }

        /// <summary>
        /// Submit message to GUI
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="messageCode"></param>
        /// <param name="severity"></param>
        /// <param name="dialogFormat"></param>
        /// <param name="ilist"></param>
        /// <returns></returns>
        public IMessage ShowMessage(int messageCode, Severity severity,
                DialogFormat dialogFormat, IList<IParameterListItem> ilist, IMessage parent) {

            return messageHandler.SubmitChildMessage(messageCode, severity, dialogFormat,
                ilist, parent, null);
        }

        /// <summary>
        /// The hresult parameter is not passed on. Only the function name and the extra text reach
        /// the displayed message.
        /// </summary>
        private void HandleHresultForGui(int hresult, string functionName, string message) {

            IDS_COM_EXCEPTION diagnosticsManagementMessage = new IDS_COM_EXCEPTION( functionName, message );
            DisplayErrorMessage(diagnosticsManagementMessage);
        }

        /// <summary>
        /// Get message interface for stored message id.
        /// </summary>
        /// <param name="stackId"> message stack id</param>
        /// <returns>message if successfull else string.empty</returns>
        private string GetMessageStringFromStack(int stackId) {

            // Any failure here becomes an empty string, so a failed message lookup never blocks
            // the error dialog that follows. This includes the null returned by
            // MessageFromMessageStack, which makes GetMessageText throw.
            try {
                IMessage message = MessageFromMessageStack(stackId);
                return message.GetMessageText();
            }
            catch (Exception) { }
            return string.Empty;
        }

        /// <summary>
        /// Get message interface for stored message id.
        /// </summary>
        /// <param name="stackId"> message id</param>
        /// <returns>message interface or null</returns>
        private IMessage MessageFromMessageStack(int stackId) {

            IMessage comMessage = null;
            // The result is null when the id is unknown or when the object does not implement
            // IComMessage.
            object rawMessage = errorModuleWrapper.GetMessageObject(stackId);
            if (rawMessage != null) {
                IComMessage message = rawMessage as IComMessage;
                if (message != null) {
                    comMessage = message.RawMessage;
                }
            }
            return comMessage;
        }
        #endregion
    }
}
