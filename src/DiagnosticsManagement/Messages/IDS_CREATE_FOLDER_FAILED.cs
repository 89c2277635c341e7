/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 106 and an OK dialog. It adds param1 and then param2 as parameters, in that order.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_CREATE_FOLDER_FAILED : BaseMessage
  {
    public IDS_CREATE_FOLDER_FAILED(object param1, object param2)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 106;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
      AddParameter(param2);
    }
  }
}
