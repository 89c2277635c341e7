/*
 * Creates an Information-severity message for DiagnosticsManagementComponent, main module 48, sub
 * module 20, message code 140, with an OK dialog and param1 as its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_EMPTY_STRING : BaseMessage
  {
    public IDS_EMPTY_STRING(string param1)
      : base(Severity.Information)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 140;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
