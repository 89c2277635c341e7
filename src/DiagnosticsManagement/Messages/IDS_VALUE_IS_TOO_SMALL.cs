/*
 * Creates a Warning message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 143 and an OK dialog. It adds three string parameters in order: value, displayName,
 * minimum, all passed as strings.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_VALUE_IS_TOO_SMALL : BaseMessage
  {
    public IDS_VALUE_IS_TOO_SMALL(string value, string displayName, string minimum)
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 143;
      DialogFormat = DialogFormat.OK;

      AddParameter(value);
      AddParameter(displayName);
      AddParameter(minimum);
    }
  }
}
