/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 144 and an OK dialog. It adds three string parameters in order: displayMode, type, param3.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_DISPLAY_MODE_NOT_SUPPORTED : BaseMessage
  {
    public IDS_DISPLAY_MODE_NOT_SUPPORTED(string displayMode, string type, string param3)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 144;
      DialogFormat = DialogFormat.OK;

      AddParameter(displayMode);
      AddParameter(type);
      AddParameter(param3);
    }
  }
}
