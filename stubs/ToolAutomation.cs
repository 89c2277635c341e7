// Stand-in for the host's automation interfaces (the script-facing API) and the platform types
// that flash session events carry.
using torneTec.PlatformManagement.Automation;

namespace torneTec.ToolAutomation.ControlDeskNG
{
    public enum DiagnosticsDisplayNameType { ShortName, LongName }

    public enum DiagnosticsDefaultNumericDisplayMode { Hexadecimal, Decimal, Binary }

    public interface IXaDiagnosticsManagement
    {
        DiagnosticsDefaultNumericDisplayMode DefaultNumericDisplayMode { get; set; }
        DiagnosticsDisplayNameType DisplayNameType { get; set; }
        IXaECUDiagnostics201Settings ECUDiagnostics201Settings { get; }
        IXaECUDiagnostics202Settings ECUDiagnostics202Settings { get; }
        bool ShowComplexDataStructureEnabled { get; set; }
        bool ShowHexServiceEnabled { get; set; }
        bool UseProtocolAndPhysicalConnectionFromDatabaseEnabled { get; set; }
    }

    public delegate void IXaDiagnosticsManagementEvents_FlashSessionProgressInfoReceived_EventHandler(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession, int progress);

    public delegate void IXaDiagnosticsManagementEvents_FlashSessionResponseReceived_EventHandler(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession, IPmECUDiagnostics2FlashSessionResponse response);

    public delegate void IXaDiagnosticsManagementEvents_FlashSessionTerminated_EventHandler(IPmECUDiagnostics2Platform platform, IPmECUDiagnostics2FlashSession flashSession);

    public interface IXaDiagnosticsManagementEvents
    {
        event IXaDiagnosticsManagementEvents_FlashSessionProgressInfoReceived_EventHandler FlashSessionProgressInfoReceived;
        event IXaDiagnosticsManagementEvents_FlashSessionResponseReceived_EventHandler FlashSessionResponseReceived;
        event IXaDiagnosticsManagementEvents_FlashSessionTerminated_EventHandler FlashSessionTerminated;
    }

    public interface IXaECUDiagnostics201Settings
    {
        IXaECUDiagnostics201DefaultsConfiguration DefaultsConfiguration { get; }
    }

    public interface IXaECUDiagnostics201DefaultsConfiguration
    {
        bool CreateVariableDescriptionEnabled { get; set; }
        bool FlashJobContainsStartCommunicationEnabled { get; set; }
    }

    public interface IXaECUDiagnostics202Settings
    {
        IXaECUDiagnostics202DefaultsConfiguration DefaultsConfiguration { get; }
        IXaECUDiagnostics202ServerSettings ServerSettings { get; }
        string CustomDatabaseTemplateSourcePath { get; set; }
    }

    public interface IXaECUDiagnostics202DefaultsConfiguration
    {
        bool AutomaticOdxVersionDetectionEnabled { get; set; }
        bool CopyBaseVariantConfigurationEnabled { get; set; }
        bool CreateVariableDescriptionEnabled { get; set; }
        bool FlashJobContainsStartCommunicationEnabled { get; set; }
        bool GenerateDTCVariables { get; set; }
        OdxVersionType OdxVersion { get; set; }
        bool OptimizeDatabaseEnabled { get; set; }
        bool UseECUBaseVariantNameInsteadOfECUVariantNameEnabled { get; set; }
        bool UseProtocolInformationForVariableDescriptionGeneration { get; set; }
    }

    public interface IXaECUDiagnostics202ServerSettings
    {
    }
}

namespace torneTec.ToolAutomation.ControlDeskNG.COMEvents
{
    /// <summary>
    /// The COM source interface of the events; scripts receive them through the host.
    /// </summary>
    public interface IXaDiagnosticsManagementEvents
    {
    }
}

namespace torneTec.PlatformManagement.Automation
{
    public enum OdxVersionType { Undefined, Odx_2_0_1, Odx_2_2_0, Auto }

    public interface IPmECUDiagnostics2Platform
    {
    }

    public interface IPmECUDiagnostics2FlashSession
    {
    }

    public interface IPmECUDiagnostics2FlashSessionResponse
    {
    }

    /// <summary>
    /// A platform, flash session and response as the host hands them to flash session events.
    /// </summary>
    public class FlashSessionStandIn : IPmECUDiagnostics2Platform, IPmECUDiagnostics2FlashSession, IPmECUDiagnostics2FlashSessionResponse
    {
        private readonly string name;

        public FlashSessionStandIn(string name) => this.name = name;

        public override string ToString() => name;
    }
}
