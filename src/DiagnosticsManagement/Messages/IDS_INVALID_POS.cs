/*
 * Creates an Error message for DiagnosticsManagementComponent, main module 48, sub module 20,
 * message code 102, with an OK dialog and param1 as its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_INVALID_POS : BaseMessage
  {
    public IDS_INVALID_POS(object param1)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 102;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
