/*
 * Creates a Warning-severity message for DiagnosticsManagementComponent, main module 48, sub
 * module 20, message code 147, shown with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_CAN_NOT_CHECK_RANGES : BaseMessage
  {
    public IDS_CAN_NOT_CHECK_RANGES()
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 147;
      DialogFormat = DialogFormat.OK;
    }
  }
}
