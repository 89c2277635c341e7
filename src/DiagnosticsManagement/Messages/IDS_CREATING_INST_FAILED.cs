/*
 * Creates an Error-severity message for DiagnosticsManagementComponent, main module 48, sub module
 * 20, message code 101, shown with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_CREATING_INST_FAILED : BaseMessage
  {
    public IDS_CREATING_INST_FAILED()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 101;
      DialogFormat = DialogFormat.OK;
    }
  }
}
