/*
 * Creates a Warning-severity message for DiagnosticsManagementComponent, main module 48, sub
 * module 20, message code 158, with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_NO_ODX_FOLDER : BaseMessage
  {
    public IDS_NO_ODX_FOLDER()
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 158;
      DialogFormat = DialogFormat.OK;
    }
  }
}
