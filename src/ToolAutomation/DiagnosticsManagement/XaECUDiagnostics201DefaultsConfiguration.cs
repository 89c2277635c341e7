using System;
using System.Runtime.InteropServices;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.Common.Configuration;
using torneTec.Common.Automation;
using torneTec.DiagnosticsManagementExtensions;
using Properties = torneTec.DiagnosticsManagementExtensions.Properties;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Defines all methods, properties and events to configure defaults options for ECU Diagnostics.<br />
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
    [GuidAttribute("061FA585-D31A-4B07-8BDB-02B7CE19249B")]
    [ComDefaultInterface(typeof(IXaECUDiagnostics201DefaultsConfiguration))]
    public class XaECUDiagnostics201DefaultsConfiguration : IXaECUDiagnostics201DefaultsConfiguration
    {
        /// <summary>
        /// Resolved once in the constructor and kept for the object's lifetime; the properties
        /// below do not read them.
        /// </summary>
        readonly IReadSettings settingsReader;
        readonly IWriteSettings settingsWriter;

        /// <summary>
        /// Constructor of XaECUDiagnostics201DefaultsConfiguration. Should not be called manually, instead use <see cref="XaECUDiagnostics201Settings" /> interface to get an instance.
        /// </summary>
        public XaECUDiagnostics201DefaultsConfiguration()
        {
            // Resolved through the shared service provider, so each new instance takes the
            // services registered at the time it is created.
            settingsReader = ServiceProviderHelper.GetService<IReadSettings>();
            settingsWriter = ServiceProviderHelper.GetService<IWriteSettings>();
        }

        /// <summary>
        /// Configures whether variable descriptions are added, read automatically during variable generation or not.
        /// </summary>
        bool IXaECUDiagnostics201DefaultsConfiguration.CreateVariableDescriptionEnabled
        {
            get
            {
                // COM clients can call from any thread. When the caller is not on the STA thread,
                // the call is marshalled there and this same explicit accessor runs again on the
                // right thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda casts back to the interface so that the STA thread re-enters the
                    // explicit implementation, not the public property. Without the cast it would
                    // skip the AutomationFlag scope.
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics201DefaultsConfiguration)this).CreateVariableDescriptionEnabled);
                    // Blocks until the STA thread has run the delegate, then hands its result back
                    // to the caller.
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    // The flag is set only for the duration of the public accessor call and is
                    // reset on dispose, even if that call throws.
                    using (new AutomationFlag(true))
                    {
                        return this.CreateVariableDescriptionEnabled;
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The setter follows the same pattern as the getter; the value is passed into
                    // the wrapper rather than captured, so the STA thread applies exactly the
                    // value given here.
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics201DefaultsConfiguration)this).CreateVariableDescriptionEnabled = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.CreateVariableDescriptionEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures flash job generation for StartCommunication service
        /// </summary>
        bool IXaECUDiagnostics201DefaultsConfiguration.FlashJobContainsStartCommunicationEnabled
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics201DefaultsConfiguration)this).FlashJobContainsStartCommunicationEnabled);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.FlashJobContainsStartCommunicationEnabled;
                    }
                }
            }

            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics201DefaultsConfiguration)this).FlashJobContainsStartCommunicationEnabled = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.FlashJobContainsStartCommunicationEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Each instance owns its own invoker, which the accessors use to check whether they are
        /// running on the STA thread.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        #region IXaECUDiagnostics201DefaultsConfiguration Members

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool CreateVariableDescriptionEnabled
        {
            get
            {
                // The public accessors throw NotImplementedException with a resource text on every
                // read and write.
                throw new NotImplementedException(Properties.Resources.EXCEPTION_DIAG_1);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EXCEPTION_DIAG_1);
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool FlashJobContainsStartCommunicationEnabled
        {
            get
            {
                throw new NotImplementedException(Properties.Resources.EXCEPTION_DIAG_1);
            }
            set
            {
                throw new NotImplementedException(Properties.Resources.EXCEPTION_DIAG_1);
            }
        }

        #endregion
    }
}
