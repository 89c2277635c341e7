/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 162 and an OK dialog. It adds param1, param2 and param3 as parameters, in that order,
 * accepting any object type.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_VALUE_IS_TOO_LARGE_STRING : BaseMessage
  {
    public IDS_VALUE_IS_TOO_LARGE_STRING(object param1, object param2, object param3)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 162;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
      AddParameter(param2);
      AddParameter(param3);
    }
  }
}
