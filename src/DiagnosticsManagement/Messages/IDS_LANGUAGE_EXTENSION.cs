/*
 * Creates an Error-severity message for DiagnosticsManagementComponent, main module 48, sub module
 * 20, message code 1, with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_LANGUAGE_EXTENSION : BaseMessage
  {
    public IDS_LANGUAGE_EXTENSION()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 1;
      DialogFormat = DialogFormat.OK;
    }
  }
}
