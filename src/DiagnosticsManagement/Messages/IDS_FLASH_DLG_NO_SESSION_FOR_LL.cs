/*
 * Creates an Error-severity message for DiagnosticsManagementComponent, main module 48, sub module
 * 20, message code 131, shown with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_FLASH_DLG_NO_SESSION_FOR_LL : BaseMessage
  {
    public IDS_FLASH_DLG_NO_SESSION_FOR_LL()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 131;
      DialogFormat = DialogFormat.OK;
    }
  }
}
