/*
 * Creates an Error message for DiagnosticsManagementComponent, main module 48, sub module 20,
 * message code 155, with an OK dialog. The string param1 is added as its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_EXECUTE_FLASH_SESSION : BaseMessage
  {
    public IDS_EXECUTE_FLASH_SESSION(string param1)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 155;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
