/*
 * Creates an Error message for DiagnosticsManagementComponent, main module 48, sub module 20,
 * message code 109, shown with an OK dialog. The caller's param1 is its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_LOAD_ODX_DATABASE_FAILED : BaseMessage
  {
    public IDS_LOAD_ODX_DATABASE_FAILED(object param1)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 109;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
