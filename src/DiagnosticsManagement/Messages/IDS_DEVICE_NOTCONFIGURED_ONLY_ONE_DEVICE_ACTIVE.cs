/*
 * Creates an Error message for DiagnosticsManagementComponent, main module 48, sub module 20,
 * message code 133, shown with an OK dialog. The caller's param1 is added as its single parameter.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_DEVICE_NOTCONFIGURED_ONLY_ONE_DEVICE_ACTIVE : BaseMessage
  {
    public IDS_DEVICE_NOTCONFIGURED_ONLY_ONE_DEVICE_ACTIVE(object param1)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 133;
      DialogFormat = DialogFormat.OK;

      AddParameter(param1);
    }
  }
}
