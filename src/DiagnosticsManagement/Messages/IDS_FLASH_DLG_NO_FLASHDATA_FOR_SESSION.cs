/*
 * Creates an Error-severity message for DiagnosticsManagementComponent, main module 48, sub module
 * 20, message code 132, shown with an OK dialog and carrying no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION : BaseMessage
  {
    public IDS_FLASH_DLG_NO_FLASHDATA_FOR_SESSION()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 132;
      DialogFormat = DialogFormat.OK;
    }
  }
}
