/*
 * Exposes the default ECU diagnostics options of the 2.0.2 layer to COM clients through two faces
 * of one class. Each explicit interface property first asks its STAInvoker whether the call must
 * be forwarded; if so, it wraps the same interface member in a delegate for STAInvoker.Call, and
 * otherwise it sets an AutomationFlag for the duration of a call to the public property of the
 * same name. The public properties keep no state of their own: they read and write integer fields
 * of a configuration adapter created with the instance, reading nonzero as true and writing true
 * as 1 and false as 0. OdxVersion alone combines two adapter fields, reporting Auto while
 * automatic detection is on.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.Common.Automation;
using torneTec.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.Common.Configuration;
using torneTec.Common;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;

namespace torneTec.ToolAutomation.DiagnosticsManagement
{
    /// <summary>
    /// Defines all methods, properties and events to configure default options for <strong>ECU Diagnostics XIL Layer API 2.0.2</strong>.<br />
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
    ///     XaECUDiagnostics202DefaultsConfiguration configuration = settings.DefaultsConfiguration;
    ///     Console.WriteLine("Flash job generation contains StartCommunication service: " + configuration.FlashJobContainsStartCommunicationEnabled.ToString());
    /// }
    /// </code>
    /// </example>
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("082F3A61-9FF7-4836-A4CF-1C2A47B23CBA")]
    [ComDefaultInterface(typeof(IXaECUDiagnostics202DefaultsConfiguration))]
    [ClassInterface(ClassInterfaceType.None)]
    public class XaECUDiagnostics202DefaultsConfiguration : IXaECUDiagnostics202DefaultsConfiguration
    {
        /// <summary>
        /// Configures automatic ODX version detection
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.AutomaticOdxVersionDetectionEnabled
        {
            // Every explicit getter in this class follows the same two-branch shape, so a change
            // to the dispatch pattern has to be repeated in each of them.
            get
            {
                // The STAInvoker decides per call which branch runs; the check is made on every
                // access rather than once per instance.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The cast to the interface makes the lambda call this explicit member again,
                    // not the public property, so the forwarded call repeats the InvokeRequired
                    // check and still sets the AutomationFlag; without the cast it would skip
                    // both.
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).AutomaticOdxVersionDetectionEnabled);
                    // Call returns the bool produced by the delegate, which becomes this getter's
                    // result.
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    // The using block disposes the flag object as soon as the return leaves the
                    // block, including when the public property throws.
                    using (new AutomationFlag(true))
                    {
                        // Explicit interface members are reachable only through an interface
                        // reference, so this.AutomaticOdxVersionDetectionEnabled binds to the
                        // public property below and does not recurse.
                        return this.AutomaticOdxVersionDetectionEnabled;
                    }
                }
            }

            // The setter mirrors the getter: it either forwards the same interface setter or
            // writes through the public property under the flag.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The void wrapper takes the new value as its parameter v instead of capturing
                    // it, and passes it to the interface setter.
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).AutomaticOdxVersionDetectionEnabled = v);
                    // The value is handed to Call separately from the delegate; nothing is
                    // returned.
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    // The flag covers only the single adapter write performed by the public
                    // setter.
                    using (new AutomationFlag(true))
                    {
                        // Writes 1 or 0 into the adapter through the public property.
                        this.AutomaticOdxVersionDetectionEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures copy of ECU base variant configuration to ECU variant configuration
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.CopyBaseVariantConfigurationEnabled
        {
            // Same dispatch as AutomaticOdxVersionDetectionEnabled; the value comes from the
            // adapter's CopyBaseVariantConfiguration field through the public property.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).CopyBaseVariantConfigurationEnabled);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.CopyBaseVariantConfigurationEnabled;
                    }
                }
            }

            // Forwarded or flagged the same way; the public setter stores 1 for true and 0 for
            // false.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).CopyBaseVariantConfigurationEnabled = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.CopyBaseVariantConfigurationEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures whether variable descriptions are added, read automatically during variable generation or not.
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.CreateVariableDescriptionEnabled
        {
            // Same dispatch; the public property reads the adapter's AddVarDescAutomatically
            // field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).CreateVariableDescriptionEnabled);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.CreateVariableDescriptionEnabled;
                    }
                }
            }

            // The public setter writes AddVarDescAutomatically as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).CreateVariableDescriptionEnabled = v);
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
        bool IXaECUDiagnostics202DefaultsConfiguration.FlashJobContainsStartCommunicationEnabled
        {
            // Same dispatch; the public property reads the adapter's FlashJobContainsStartComm
            // field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).FlashJobContainsStartCommunicationEnabled);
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

            // The public setter writes FlashJobContainsStartComm as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).FlashJobContainsStartCommunicationEnabled = v);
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
        /// Configures custom DTC (data trouble code) variable creation
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.GenerateDTCVariables
        {
            // Same dispatch; the public property reads the adapter's GenerateDTCMeasurements
            // field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).GenerateDTCVariables);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.GenerateDTCVariables;
                    }
                }
            }

            // The public setter writes GenerateDTCMeasurements as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).GenerateDTCVariables = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.GenerateDTCVariables = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures default ODX version (Requires only in case automatic ODX version detection is disabled)
        /// </summary>
        torneTec.PlatformManagement.Automation.OdxVersionType IXaECUDiagnostics202DefaultsConfiguration.OdxVersion
        {
            // Same dispatch as the bool properties, but the wrapper and the returned value are
            // typed OdxVersionType.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The lambda returns the interface getter's enum value, so the Auto
                    // substitution below also applies on the forwarded path.
                    STAInvoker.STACallWrapper<OdxVersionType> d = new STAInvoker.STACallWrapper<OdxVersionType>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).OdxVersion);
                    return m_STAInvoker.Call<OdxVersionType>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The public getter consults AutomaticOdxVersionDetectionEnabled first, so
                        // this may return Auto even when the adapter holds a concrete version.
                        return this.OdxVersion;
                    }
                }
            }

            // Setting a version does not change automatic detection; with detection on, the stored
            // value stays hidden behind Auto.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    // The enum value travels as the wrapper's parameter v and reaches the
                    // interface setter unchanged.
                    STAInvoker.STACallWrapperVoid<OdxVersionType> d = new STAInvoker.STACallWrapperVoid<OdxVersionType>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).OdxVersion = v);
                    m_STAInvoker.Call<OdxVersionType>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        // The public setter stores the enum as its integer value in the adapter.
                        this.OdxVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures usage of an optimized database
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.OptimizeDatabaseEnabled
        {
            // Same dispatch; the public property reads the adapter's UseOptimizedDatabase field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).OptimizeDatabaseEnabled);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.OptimizeDatabaseEnabled;
                    }
                }
            }

            // The public setter writes UseOptimizedDatabase as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).OptimizeDatabaseEnabled = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.OptimizeDatabaseEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures variationPoint ECU variant name instead of ECU variant name &amp; do not use external variation point (only if ECUBaseVariantSelection = ECUVariantNodePropertyValues | VariationPoints | ECUVariantNodePropertyValuesAndVariationPoints)
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled
        {
            // Same dispatch; the public property reads the adapter's UseBaseVariantShortName
            // field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).UseECUBaseVariantNameInsteadOfECUVariantNameEnabled);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled;
                    }
                }
            }

            // The public setter writes UseBaseVariantShortName as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).UseECUBaseVariantNameInsteadOfECUVariantNameEnabled = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.UseECUBaseVariantNameInsteadOfECUVariantNameEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Configures descriptions generation in control desk (variable description from protocol information)
        /// </summary>
        bool IXaECUDiagnostics202DefaultsConfiguration.UseProtocolInformationForVariableDescriptionGeneration
        {
            // Same dispatch; the public property reads the adapter's
            // UseProtocolInformationForVariableDescription field.
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> d = new STAInvoker.STACallWrapper<bool>(() => ((IXaECUDiagnostics202DefaultsConfiguration)this).UseProtocolInformationForVariableDescriptionGeneration);
                    return m_STAInvoker.Call<bool>(d);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        return this.UseProtocolInformationForVariableDescriptionGeneration;
                    }
                }
            }

            // The public setter writes UseProtocolInformationForVariableDescription as 1 or 0.
            set
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapperVoid<bool> d = new STAInvoker.STACallWrapperVoid<bool>(v => ((IXaECUDiagnostics202DefaultsConfiguration)this).UseProtocolInformationForVariableDescriptionGeneration = v);
                    m_STAInvoker.Call<bool>(d, value);
                }
                else
                {
                    using (new AutomationFlag(true))
                    {
                        this.UseProtocolInformationForVariableDescriptionGeneration = value;
                    }
                }
            }
        }

        /// <summary>
        /// Each instance gets its own STAInvoker when it is created; every explicit member consults
        /// it before touching the adapter.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Each instance creates its own adapter, and every public property reads or writes it
        /// directly with no cached copy, so each get reflects the adapter's current field value.
        /// </summary>
        readonly ICmnDSConfigurationAdapter configurationAdapter = new CmnDSConfigurationAdapter();

        #region IXaECUDiagnostics202DefaultsConfiguration Members

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool AutomaticOdxVersionDetectionEnabled
        {
            // Called by the explicit member under the AutomationFlag; it does no thread check of
            // its own.
            get
            {
                // Any nonzero stored value counts as enabled; for example, a stored 2 reads as
                // true.
                return configurationAdapter.AutomaticODXVersionDetection != 0;
            }
            set
            {
                // Only 1 or 0 is ever written, so a read right after a write returns the written
                // value.
                configurationAdapter.AutomaticODXVersionDetection = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool CreateVariableDescriptionEnabled
        {
            // Maps the adapter's AddVarDescAutomatically integer to a bool.
            get
            {
                return configurationAdapter.AddVarDescAutomatically != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.AddVarDescAutomatically = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool FlashJobContainsStartCommunicationEnabled
        {
            // Maps the adapter's FlashJobContainsStartComm integer to a bool.
            get
            {
                return configurationAdapter.FlashJobContainsStartComm != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.FlashJobContainsStartComm = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool GenerateDTCVariables
        {
            // The interface name GenerateDTCVariables is backed by the adapter's
            // GenerateDTCMeasurements field.
            get
            {
                return configurationAdapter.GenerateDTCMeasurements != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.GenerateDTCMeasurements = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public OdxVersionType OdxVersion
        {
            // The result depends on two adapter fields, the detection flag and the stored version
            // number.
            get
            {
                // This read goes through the public property, so any nonzero
                // AutomaticODXVersionDetection selects the Auto branch.
                if (AutomaticOdxVersionDetectionEnabled)
                {
                    // For example, with AutomaticODXVersionDetection = 1 and any stored version,
                    // the result is Auto; after detection is set to 0, the stored version is
                    // returned instead.
                    return OdxVersionType.Auto;
                }
                // The integer is cast without validation, so a number that matches no named
                // OdxVersionType member comes back as an unnamed enum value.
                return (OdxVersionType)configurationAdapter.OdxVersion;
            }
            set
            {
                // The setter stores the integer as given, including Auto itself, and does not
                // touch the detection flag.
                configurationAdapter.OdxVersion = (int)value;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool OptimizeDatabaseEnabled
        {
            // Maps the adapter's UseOptimizedDatabase integer to a bool.
            get
            {
                return configurationAdapter.UseOptimizedDatabase != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.UseOptimizedDatabase = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool UseECUBaseVariantNameInsteadOfECUVariantNameEnabled
        {
            // The interface name speaks of the base variant name; the value is kept in the
            // adapter's UseBaseVariantShortName field.
            get
            {
                return configurationAdapter.UseBaseVariantShortName != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.UseBaseVariantShortName = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool UseProtocolInformationForVariableDescriptionGeneration
        {
            // Maps the adapter's UseProtocolInformationForVariableDescription integer to a bool.
            get
            {
                return configurationAdapter.UseProtocolInformationForVariableDescription != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false.
                configurationAdapter.UseProtocolInformationForVariableDescription = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Called internally, unable to use VB COM syntax
        /// </summary>
        public bool CopyBaseVariantConfigurationEnabled
        {
            // Maps the adapter's CopyBaseVariantConfiguration integer to a bool; any nonzero value
            // reads as true.
            get
            {
                return configurationAdapter.CopyBaseVariantConfiguration != 0;
            }
            set
            {
                // Writes 1 for true and 0 for false, like every other bool property in this class.
                configurationAdapter.CopyBaseVariantConfiguration = value ? 1 : 0;
            }
        }

        #endregion
    }
}
