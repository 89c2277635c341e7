// Stand-in for the host's settings store, service provider and diagnostic server configuration.
// Values live in memory for the life of the process.
using System.Collections.Generic;
using System.Linq;

namespace torneTec.Common.Configuration
{
    public interface IReadSettings
    {
        int ReadInt32(string section, string name, int defaultValue);
    }

    public interface IWriteSettings
    {
        void WriteInt32(string section, string name, int value);
    }

    public class SettingsStore : IReadSettings, IWriteSettings
    {
        private readonly Dictionary<(string, string), int> values = new Dictionary<(string, string), int>();

        public int ReadInt32(string section, string name, int defaultValue)
            => values.TryGetValue((section, name), out var value) ? value : defaultValue;

        public void WriteInt32(string section, string name, int value) => values[(section, name)] = value;
    }
}

namespace torneTec.Common.ServiceProvider
{
    public class ServiceProvider
    {
        private static readonly List<RegisteredService> registered = new List<RegisteredService>();

        /// <summary>
        /// The host registers its services once at start; every provider hands out the same set.
        /// </summary>
        public static void Register(object service)
        {
            lock (registered) registered.Add(new RegisteredService(service));
        }

        public IEnumerable<RegisteredService> Services
        {
            get { lock (registered) return registered.ToArray(); }
        }
    }

    public class RegisteredService
    {
        public RegisteredService(object service) => Service = service;

        public object Service { get; }
    }
}

namespace torneTec.Common.ECUDiagnostics.Base.UCDAccess
{
    public interface ICmnDSConfigurationValues
    {
        int AutomaticODXVersionDetection { get; set; }
        int AddVarDescAutomatically { get; set; }
        int FlashJobContainsStartComm { get; set; }
        int GenerateDTCMeasurements { get; set; }
        int OdxVersion { get; set; }
        int UseOptimizedDatabase { get; set; }
        int UseBaseVariantShortName { get; set; }
        int UseProtocolInformationForVariableDescription { get; set; }
        int CopyBaseVariantConfiguration { get; set; }
        string CustomODXTemplatePath { get; set; }
    }

    public interface ICmnDSConfigurationAdapter : ICmnDSConfigurationValues
    {
        bool CheckPathName(string path);
    }

    public interface ICmnDSConfigurationConfigurator : ICmnDSConfigurationValues
    {
        int AddAdditionalMeasurementsForParameter { get; set; }
        string XmxWin64InProc { get; set; }
        void ResetValuesToConfiguration();
        void ApplyValuesToConfiguration();
    }

    /// <summary>
    /// The values of the diagnostic server configuration; the adapter works on the configuration
    /// itself, the configurator on a copy until it applies it.
    /// </summary>
    public abstract class CmnDSConfigurationValues
    {
        protected class Values
        {
            public int AutomaticODXVersionDetection, AddVarDescAutomatically, FlashJobContainsStartComm,
                GenerateDTCMeasurements, OdxVersion, UseOptimizedDatabase, UseBaseVariantShortName,
                UseProtocolInformationForVariableDescription, CopyBaseVariantConfiguration,
                AddAdditionalMeasurementsForParameter;
            public string CustomODXTemplatePath = string.Empty;
            public string XmxWin64InProc = "-server -Xmx512m";

            public Values Copy() => (Values)MemberwiseClone();
        }

        protected static Values configuration = new Values();

        protected abstract Values Current { get; }

        public int AutomaticODXVersionDetection { get => Current.AutomaticODXVersionDetection; set => Current.AutomaticODXVersionDetection = value; }
        public int AddVarDescAutomatically { get => Current.AddVarDescAutomatically; set => Current.AddVarDescAutomatically = value; }
        public int FlashJobContainsStartComm { get => Current.FlashJobContainsStartComm; set => Current.FlashJobContainsStartComm = value; }
        public int GenerateDTCMeasurements { get => Current.GenerateDTCMeasurements; set => Current.GenerateDTCMeasurements = value; }
        public int OdxVersion { get => Current.OdxVersion; set => Current.OdxVersion = value; }
        public int UseOptimizedDatabase { get => Current.UseOptimizedDatabase; set => Current.UseOptimizedDatabase = value; }
        public int UseBaseVariantShortName { get => Current.UseBaseVariantShortName; set => Current.UseBaseVariantShortName = value; }
        public int UseProtocolInformationForVariableDescription { get => Current.UseProtocolInformationForVariableDescription; set => Current.UseProtocolInformationForVariableDescription = value; }
        public int CopyBaseVariantConfiguration { get => Current.CopyBaseVariantConfiguration; set => Current.CopyBaseVariantConfiguration = value; }
        public string CustomODXTemplatePath { get => Current.CustomODXTemplatePath; set => Current.CustomODXTemplatePath = value; }
    }

    public class CmnDSConfigurationAdapter : CmnDSConfigurationValues, ICmnDSConfigurationAdapter
    {
        protected override Values Current => configuration;

        /// <summary>
        /// The host's (Windows) path rules: no control characters and none of &lt;&gt;"|?*.
        /// </summary>
        public bool CheckPathName(string path) => path != null && !path.Any(c => c < ' ' || "<>\"|?*".IndexOf(c) >= 0);
    }

    public class CmnDSConfigurationConfigurator : CmnDSConfigurationValues, ICmnDSConfigurationConfigurator
    {
        private Values workingCopy = configuration.Copy();

        protected override Values Current => workingCopy;

        public int AddAdditionalMeasurementsForParameter { get => workingCopy.AddAdditionalMeasurementsForParameter; set => workingCopy.AddAdditionalMeasurementsForParameter = value; }
        public string XmxWin64InProc { get => workingCopy.XmxWin64InProc; set => workingCopy.XmxWin64InProc = value; }

        public void ResetValuesToConfiguration() => workingCopy = configuration.Copy();

        public void ApplyValuesToConfiguration() => configuration = workingCopy.Copy();
    }
}
