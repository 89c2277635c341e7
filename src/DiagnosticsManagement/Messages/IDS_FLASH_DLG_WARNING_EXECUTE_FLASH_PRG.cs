/*
 * Creates a message for DiagnosticsManagementComponent with Error severity despite its name, main
 * module 48, sub module 20, message code 134, OK dialog, no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG : BaseMessage
  {
    public IDS_FLASH_DLG_WARNING_EXECUTE_FLASH_PRG()
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 134;
      DialogFormat = DialogFormat.OK;
    }
  }
}
