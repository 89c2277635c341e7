/*
 * Creates a Warning message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 148 and an OK dialog. It adds five string parameters in constructor order: stringValue,
 * parameter, displayMode, prefix, oldValue.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE : BaseMessage
  {
    public IDS_INVALID_ENTERED_VALUE_DISPLAY_MODE(string stringValue, string parameter, string displayMode, string prefix, string oldValue)
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 148;
      DialogFormat = DialogFormat.OK;

      AddParameter(stringValue);
      AddParameter(parameter);
      AddParameter(displayMode);
      AddParameter(prefix);
      AddParameter(oldValue);
    }
  }
}
