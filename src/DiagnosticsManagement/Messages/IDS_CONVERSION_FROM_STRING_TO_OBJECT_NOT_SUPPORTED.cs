/*
 * Creates an Error message for DiagnosticsManagementComponent, numbered 48 and 20, with message
 * code 145 and an OK dialog. It adds four string parameters in constructor order: strinValue,
 * type, oldValue, param4.
 */
namespace torneTec.DiagnosticsManagement.Messages
{
  using torneTec.Common.MessageHandler;

  /// <summary>
  /// Wrapper class for message {0}
  /// </summary>
  public class IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED : BaseMessage
  {
    public IDS_CONVERSION_FROM_STRING_TO_OBJECT_NOT_SUPPORTED(string strinValue, string type, string oldValue, string param4)
      : base(Severity.Error)
    {
      ModuleName = "DiagnosticsManagementComponent";
      MainModuleNumber = 48;
      SubModuleNumber = 20;
      MessageCode = 145;
      DialogFormat = DialogFormat.OK;

      AddParameter(strinValue);
      AddParameter(type);
      AddParameter(oldValue);
      AddParameter(param4);
    }
  }
}
