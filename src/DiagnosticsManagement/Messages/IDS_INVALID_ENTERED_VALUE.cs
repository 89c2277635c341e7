/*
 * Creates a Warning message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 141 and an OK dialog. It adds four string parameters in order: value, displayName,
 * dataType, previousValue.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  public class IDS_INVALID_ENTERED_VALUE : BaseMessage
  {
    public IDS_INVALID_ENTERED_VALUE(string value, string displayName, string dataType, string previousValue)
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 141;
      DialogFormat = DialogFormat.OK;

      AddParameter(value);
      AddParameter(displayName);
      AddParameter(dataType);
      AddParameter(previousValue);
    }
  }
}
