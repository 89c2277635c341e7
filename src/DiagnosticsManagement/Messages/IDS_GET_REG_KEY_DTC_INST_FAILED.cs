/*
 * Creates an Error message for DiagnosticsManagementComponent, main module 48, sub module 20,
 * message code 136, shown with an OK dialog. The caller's param1 is its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_GET_REG_KEY_DTC_INST_FAILED : BaseMessage
  {
    public IDS_GET_REG_KEY_DTC_INST_FAILED(object param1)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 136;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
