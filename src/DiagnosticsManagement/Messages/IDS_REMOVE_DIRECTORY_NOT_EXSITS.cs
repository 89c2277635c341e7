/*
 * Creates an Error-severity message for DiagnosticsManagementComponent, main module 48, sub module
 * 20, message code 157, shown with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_REMOVE_DIRECTORY_NOT_EXSITS : BaseMessage
  {
    public IDS_REMOVE_DIRECTORY_NOT_EXSITS()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 157;
      DialogFormat = DialogFormat.OK;
    }
  }
}
