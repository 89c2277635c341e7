// Stand-in for the host's diagnostics interface definitions: general property object, device
// property committer, advanced settings, ODX versions, request parameters and string lists.
using torneTec.DiagnosticsInterfaces;

namespace torneTec.DiagnosticsInterfaces
{
    public interface IDSCDiagnosticGeneralPropertyObject
    {
        int UseLongNames { get; set; }
        int UseShortNames { get; set; }
        int UseHexRadix { get; set; }
        int UseDecRadix { get; set; }
        int UseBinRadix { get; set; }
        int UsePathInfo { get; set; }
        int UseProtPhysTypeInfo { get; set; }
        int ShowHexService { get; set; }
    }

    public interface IDiagnosticsManagementDevicePropertiesCommiter
    {
        void CommitDisplayName();
        void CommitDisplayPathInfo();
        void CommitRadixMode();
        void UpdateDeviceDisplayView();
    }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces
{
    public interface IDiagnosticsManagementPropertyAccessor
    {
        void SetDiagPropertyObjects(IDSCDiagnosticGeneralPropertyObject diagnosticsManagementProperties, IDiagnosticsManagementDevicePropertiesCommiter diagnosticsManagementDevicePropertiesCommiter);
    }

    public interface IDiagnosticsManagementEvents
    {
        void FireFlashSessionResponseReceived(object platform, object flashSession, object response);
        void FireFlashSessionTerminated(object platform, object flashSession);
        void FireFlashSessionProgressInfoReceived(object platform, object flashSession, int progress);
    }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib
{
    public interface IAdvancedSettings
    {
        void Apply();
        void Initialize();
        void StartDialog(out bool valueChanged);
        string CustomODXTemplatePath { get; set; }
    }
}

namespace torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations
{
    public enum OdxVersion { Undefined, Odx_2_0_1, Odx_2_2_0 }
}

namespace torneTec.Common.InterfaceDefinitions.Diagnostics
{
    public enum DisplayModeFlags { NO_FLAGS = 0, DEC_NUMBER = 1, HEXADECIMAL = 2, BINARY = 4 }

    public enum tagDataTypes { T_BOOLEAN, T_INT32, T_UINT32, T_FLOAT64, T_STRING, T_BYTEFIELD, T_FLEXRAY_BUFFER }

    public interface IDSRequestParameterOption
    {
        object Value { get; }
    }

    public interface IDSRequestParameterOptions
    {
        int Count { get; }
        IDSRequestParameterOption Item(int index);
    }

    public interface IDSRequestParameter
    {
        string ShortName { get; }
        string DisplayName { get; }
        string Description { get; }
        string ShortPath { get; }
        string DisplayPath { get; }
        tagDataTypes ParameterType { get; }
        int ReadOnly { get; }
        object Min { get; }
        object Max { get; }
        object Value { get; }
        DisplayModeFlags DisplayMode { get; }
        string Unit { get; }
        IDSRequestParameterOptions RequestParameterOptions { get; }
    }

    public interface IDSRequestParameters
    {
        int Count { get; }
        IDSRequestParameter Item(int index);
    }
}

namespace torneTec.Common.DataTypes
{
    public interface IStrings
    {
        int Count { get; }
        string Item(int index);
    }
}
