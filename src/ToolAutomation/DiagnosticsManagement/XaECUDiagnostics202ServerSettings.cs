using System.Runtime.InteropServices;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.Common.Automation;
using torneTec.Common.Configuration;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Defines all methods, properties and events to configure ECU Diagnostics Server ECU Management options for <strong>ECU Diagnostics XIL Layer API 2.0.2</strong>.<br />
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("882B146B-B38F-48A8-AA77-78D4DB49CF2E")]
    [ComDefaultInterface(typeof(IXaECUDiagnostics202ServerSettings))]
    [ClassInterface(ClassInterfaceType.None)]
    public class XaECUDiagnostics202ServerSettings: IXaECUDiagnostics202ServerSettings
    {
        /// <summary>
        /// This invoker sits on the class alongside the adapter; no members are defined here yet.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// A new adapter is created for each settings object, in the same way as in the 2.0.2
        /// defaults configuration.
        /// </summary>
        readonly ICmnDSConfigurationAdapter configurationAdapter = new CmnDSConfigurationAdapter();
    }
}
