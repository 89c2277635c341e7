/*
 * Exposes diagnostics settings to COM clients: a defaults configuration, server settings and a
 * custom database template path. The public members do the work, and the path property reads and
 * writes through a configuration adapter kept for the life of the instance. Each explicit
 * interface member first asks the STA invoker whether the call must move to another thread; if so,
 * it wraps a call back into itself and runs it there, where it takes the direct branch. The direct
 * branch runs the public member inside an AutomationFlag scope that is disposed when the member
 * returns.
 */
using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.ToolAutomation.ControlDeskNG;
using System;
using System.Runtime.InteropServices;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Facade about ECU Desk Diagnostics 2.0 general settings.
    /// </summary>
    [ComVisible(true),
    Guid("B824CA4D-4DD5-4AF9-B5F1-B3219F60DABB"),
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IXaECUDiagnostics202Settings))
    ]
    public class XaECUDiagnostics202Settings : IXaECUDiagnostics202Settings
    {
        /// <summary>
        /// Used by every explicit interface member to decide whether to marshal the call or run it
        /// directly.
        /// </summary>
        STAInvoker m_STAInvoker = new STAInvoker();

        
        /// <summary>
        /// Sole backing store for the template path; reads and writes go straight through to it.
        /// </summary>
        private readonly ICmnDSConfigurationAdapter configurationAdapter = new CmnDSConfigurationAdapter();

        
        public IXaECUDiagnostics202DefaultsConfiguration DefaultsConfiguration
        {
            get
            {
                // A new object is built on each read, so two reads never return the same instance.
                return new XaECUDiagnostics202DefaultsConfiguration();
            }
        }

        public IXaECUDiagnostics202ServerSettings ServerSettings
        {
            get
            {
                return new XaECUDiagnostics202ServerSettings();
            }
        }

        public string CustomDatabaseTemplateSourcePath
        {
            get
            {
                // Returned with surrounding whitespace removed, so a stored " C:\t " reads back as
                // "C:\t".
                return configurationAdapter.CustomODXTemplatePath.Trim();
            }
            set
            {
                // The first test is true only for a non-null empty string, so "" is stored without
                // a check and clears the path. Every other value, null included, is stored only if
                // CheckPathName accepts it.
                if (value != null && string.IsNullOrEmpty(value) ||
                    configurationAdapter.CheckPathName(value))
                {
                    configurationAdapter.CustomODXTemplatePath = value;
                }
                else
                {
                    // Nothing is stored on rejection; the message comes from the localized
                    // resources.
                    throw new ArgumentException(torneTec.DiagnosticsManagementExtensions.Properties.Resources.XaECUDiagnostics202Settings_CustomDatabaseTemplateSourcePath_Path_contains_not_allowed_characters);
                }
            }
        }
        string IXaECUDiagnostics202Settings.CustomDatabaseTemplateSourcePath
        {
            get
            {
                // The wrapped lambda re-enters this same explicit getter, so the work is done by
                // the direct branch on the invoker's thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Create the delegate:
                    STAInvoker.STACallWrapper<System.String> call = new STAInvoker.STACallWrapper<System.String>(() => ((IXaECUDiagnostics202Settings)this).CustomDatabaseTemplateSourcePath);
                    // Call COM thread:
                    return m_STAInvoker.Call<System.String>(call);
                }
                else
                    using (new AutomationFlag(true))
                        return CustomDatabaseTemplateSourcePath;
            }
            set
            {
                // The new path is handed to the invoker as an argument, and the lambda assigns it
                // by re-entering this setter on the invoker's thread.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Create the delegate:
                    STAInvoker.STACallWrapperVoid<System.String> call = new STAInvoker.STACallWrapperVoid<System.String>(path => ((IXaECUDiagnostics202Settings)this).CustomDatabaseTemplateSourcePath = path);
                    // Call COM thread:
                    m_STAInvoker.Call<System.String>(call, value);
                }
                else
                    using (new AutomationFlag(true))
                        CustomDatabaseTemplateSourcePath = value;
            }
        }

        IXaECUDiagnostics202DefaultsConfiguration IXaECUDiagnostics202Settings.DefaultsConfiguration
        {
            get
            {
                // Same marshalling as the path getter; the result is a new defaults object.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Create the delegate:
                    STAInvoker.STACallWrapper<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202DefaultsConfiguration> call = new STAInvoker.STACallWrapper<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202DefaultsConfiguration>(() => ((IXaECUDiagnostics202Settings)this).DefaultsConfiguration);
                    // Call COM thread:
                    return m_STAInvoker.Call<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202DefaultsConfiguration>(call);
                }
                else
                    using (new AutomationFlag(true))
                        return DefaultsConfiguration;
            }
        }

        IXaECUDiagnostics202ServerSettings IXaECUDiagnostics202Settings.ServerSettings
        {
            get
            {
                // Same marshalling as the path getter; the result is a new server settings object.
                if (m_STAInvoker.InvokeRequired)
                {
                    // Create the delegate:
                    STAInvoker.STACallWrapper<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202ServerSettings> call = new STAInvoker.STACallWrapper<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202ServerSettings>(() => ((IXaECUDiagnostics202Settings)this).ServerSettings);
                    // Call COM thread:
                    return m_STAInvoker.Call<torneTec.ToolAutomation.ControlDeskNG.IXaECUDiagnostics202ServerSettings>(call);
                }
                else
                    using (new AutomationFlag(true))
                        return ServerSettings;
            }
        }
    }
}
