/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 146 and an OK dialog. It adds the strings param1 and then param2 as parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_UNKNOWN_DISPLAY_MODE : BaseMessage
  {
    public IDS_UNKNOWN_DISPLAY_MODE(string param1, string param2)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 146;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
      AddParameter(param2);
    }
  }
}
