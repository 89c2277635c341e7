/*
 * Creates a Warning message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 142 and an OK dialog. It adds three string parameters in order: value, displayName,
 * maximum, all passed as strings.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_VALUE_IS_TOO_LARGE : BaseMessage
  {
    public IDS_VALUE_IS_TOO_LARGE(string value, string displayName, string maximum)
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 142;
      DialogFormat = DialogFormat.OK;

      AddParameter(value);
      AddParameter(displayName);
      AddParameter(maximum);
    }
  }
}
