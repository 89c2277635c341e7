using System;
using System.Runtime.InteropServices;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.Common.Configuration;
using torneTec.Common.Automation;
using torneTec.DiagnosticsManagementExtensions;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Defines all methods, properties and events to configure options for ECU Diagnostics.<br />
    /// <example>
    /// This example checks whether a flash job contains a StartCommunication service or not.
    /// <code lang="VB" title="[New Example: Check whether a flash job contains a StartCommunication service or not]">
    /// Sub ExampleVB()
    ///     Dim app = ExpAutApplication.GetActiveInstance()
    ///     Dim settings = app.Automation.Settings
    ///     Dim configuration = settings.DefaultsConfiguration
    ///     Console.WriteLine("Flash job generation contains StartCommunication service: " + configuration.FlashJobContainsStartCommunicationEnabled.ToString())
    /// End Sub
    /// </code>
    /// <code lang="CSharp" title="[New Example: Check whether a flash job contains a StartCommunication service or not]">
    /// static void ExampleCS()
    /// {
    ///     ExpAutApplication app = ExpAutApplication.GetActiveInstance();
    ///     XaSettings settings = app.Automation.Settings;
    ///     XaECUDiagnostics201DefaultsConfiguration configuration = settings.DefaultsConfiguration;
    ///     Console.WriteLine("Flash job generation contains StartCommunication service: " + configuration.FlashJobContainsStartCommunicationEnabled.ToString());
    /// }
    /// </code>
    /// </example>
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("E4AF284D-4080-4EE4-A8FA-A4218855E0C4")]
    [ComDefaultInterface(typeof(IXaECUDiagnostics201Settings))]
    [ClassInterface(ClassInterfaceType.None)]
    public class XaECUDiagnostics201Settings : IXaECUDiagnostics201Settings
    {
        readonly IReadSettings settingsReader;
        readonly IWriteSettings settingsWriter;

        /// <summary>
        /// Constructor of XaECUDiagnostics201Settings. Should not be called manually, instead use XaSettings interface to get an instance.
        /// </summary>
        public XaECUDiagnostics201Settings()
        {
            settingsReader = ServiceProviderHelper.GetService<IReadSettings>();
            settingsWriter = ServiceProviderHelper.GetService<IWriteSettings>();
        }

        /// <summary>
        /// Configures the default option setter.
        /// </summary>
        IXaECUDiagnostics201DefaultsConfiguration IXaECUDiagnostics201Settings.DefaultsConfiguration
        {
            get
            {
                // Script threads that are not on the STA thread are redirected, and the getter
                // runs again there.
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IXaECUDiagnostics201DefaultsConfiguration> d = new STAInvoker.STACallWrapper<IXaECUDiagnostics201DefaultsConfiguration>(() => ((IXaECUDiagnostics201Settings)this).DefaultsConfiguration);
                    return m_STAInvoker.Call<IXaECUDiagnostics201DefaultsConfiguration>(d);
                }
                else
                {
                    // The flag surrounds only the call that builds the configuration object, not
                    // later use of that object.
                    using (new AutomationFlag(true))
                    {
                        return this.DefaultsConfiguration;
                    }
                }

            }
        }

        /// <summary>
        /// This is a per-instance invoker, separate from the invoker held by each configuration
        /// object.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Configures the default option setter.
        /// </summary>
        public IXaECUDiagnostics201DefaultsConfiguration DefaultsConfiguration
        {
            get
            {
                // A new configuration object is created on every read, so two reads never return
                // the same instance. Each object resolves its own services in its constructor.
                return new XaECUDiagnostics201DefaultsConfiguration();
            }
        }
    }
}
