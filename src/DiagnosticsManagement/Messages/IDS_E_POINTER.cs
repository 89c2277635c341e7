/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 139 and an OK dialog. It adds param1 and then param2 as parameters.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_E_POINTER : BaseMessage
  {
    public IDS_E_POINTER(object param1, object param2)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 139;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
      AddParameter(param2);
    }
  }
}
