/*
 * Creates a Warning-severity message for DiagnosticsManagementComponent, main module 48, sub
 * module 20, message code 159, with an OK dialog and no parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_RESTORE_BACKUP : BaseMessage
  {
    public IDS_RESTORE_BACKUP()
      : base(Severity.Warning)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 159;
      DialogFormat = DialogFormat.OK;
    }
  }
}
