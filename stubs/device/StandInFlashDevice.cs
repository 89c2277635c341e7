// Stand-in for the host's diagnostic device as it hands itself to the Flash ECU dialog: a few
// logical links, flash sessions, data blocks and job parameters, and an execution that advances
// on each poll. It lets the dialog's code run on a host that has WPF. A failing call throws
// COMException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.DataTypes;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.Diagnostics;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;

namespace torneTec.Common
{
    public class StandInFlashDevice : IDSDiagDeviceFlashEcuReDef
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        private static readonly string[][] LogicalLinks =
        {
            new[] { "LL_EngineControl", "Engine control" },
            new[] { "LL_Transmission", "Transmission" },
            new[] { "LL_Brakes", "Brakes" },
        };

        private static readonly string[][] FlashSessions =
        {
            new[] { "FS_Application", "Application", "Application software and data" },
            new[] { "FS_Calibration", "Calibration", "Calibration data only" },
        };

        private readonly List<Parameter> parameters = new List<Parameter>
        {
            new Parameter("ProgrammingAddress", tagDataTypes.T_UINT32, DisplayModeFlags.HEXADECIMAL, 0x1000u, 0u, 0xFFFFu, "Address", ""),
            new Parameter("VehicleName", tagDataTypes.T_STRING, DisplayModeFlags.NO_FLAGS, "Demo", 0, 16, "Name", ""),
            new Parameter("SecurityKey", tagDataTypes.T_BYTEFIELD, DisplayModeFlags.HEXADECIMAL, new byte[] { 0x12, 0x34 }, 1, 4, "Key", ""),
            new Parameter("VerifyAfterWrite", tagDataTypes.T_BOOLEAN, DisplayModeFlags.NO_FLAGS, true, false, true, "Verify", ""),
            new Parameter("EraseMode", tagDataTypes.T_INT32, DisplayModeFlags.DEC_NUMBER, 1, 0, 2, "Erase mode", "", 0, 1, 2),
        };

        private readonly Queue<string> pendingResults = new Queue<string>();
        private int progress = -1;

        public void GetLogicalLinkNames(out int plNumberNames, out string[] ppbstrLogicalLinkShortName, out string[] ppbstrLogicalLinkDisplayName, out string pbstrLastSelectedLogicalLink)
        {
            plNumberNames = LogicalLinks.Length;
            ppbstrLogicalLinkShortName = LogicalLinks.Select(l => l[0]).ToArray();
            ppbstrLogicalLinkDisplayName = LogicalLinks.Select(l => l[1]).ToArray();
            pbstrLastSelectedLogicalLink = LogicalLinks[1][0];
        }

        public void GetFlashSessionsForLogicalLink(string bstrLogicalLinkShortName, out int plNumberNames, out string[] ppbstrFlashSessionShortName, out string[] ppbstrFlashSessionDisplayName, out string[] ppbstrFlashSessionsDescriptions, out string pbstrLastSelectedFlashSession)
        {
            CheckLogicalLink(bstrLogicalLinkShortName);
            plNumberNames = FlashSessions.Length;
            ppbstrFlashSessionShortName = FlashSessions.Select(s => s[0]).ToArray();
            ppbstrFlashSessionDisplayName = FlashSessions.Select(s => s[1]).ToArray();
            ppbstrFlashSessionsDescriptions = FlashSessions.Select(s => s[2]).ToArray();
            pbstrLastSelectedFlashSession = FlashSessions[0][0];
        }

        public void GetFlashDataForFlashSession(string bstrLogicalLinkShortName, string bstrFlashSessionShortName, out int plNumberDataBlocks, out string[] ppbstrFlashDataBlockShortName, out string[] ppbstrFlashDataBlockDisplayName, out string[] ppbstrDataFileName, out string[] ppbstrDataShortName, out int[] ppbIsLateBoundAllowed)
        {
            CheckLogicalLink(bstrLogicalLinkShortName);
            CheckFlashSession(bstrFlashSessionShortName);
            string prefix = bstrLogicalLinkShortName.Substring(3);
            plNumberDataBlocks = 3;
            ppbstrFlashDataBlockShortName = new[] { "DB_Code", "DB_CodeCheck", "DB_Calibration" };
            ppbstrFlashDataBlockDisplayName = new[] { "Code", "Code checksum", "Calibration" };
            ppbstrDataFileName = new[] { prefix + ".hex", prefix + ".hex", string.Empty };
            ppbstrDataShortName = new[] { "Data_Code", "Data_Code", "Data_Calibration" };
            ppbIsLateBoundAllowed = new[] { 0, 0, 1 };
        }

        public void ExecuteFlashSession(string bstrLogicalLink, string bstrFlashSession, int lNumberDataBlocks, string[] pbstrFlashDataBlockShortNames, string[] pbstrFlashDataFiles, int[] pbUseLateBound, int lCount, string[] pbstrShortNames, string[] pbstrShortPaths, object[] pvarValues, bool isStartIncluded)
        {
            CheckLogicalLink(bstrLogicalLink);
            CheckFlashSession(bstrFlashSession);
            pendingResults.Clear();
            pendingResults.Enqueue($"{bstrFlashSession} on {bstrLogicalLink}, start communication {(isStartIncluded ? "included" : "not included")}");
            for (int i = 0; i < lNumberDataBlocks; i++)
            {
                pendingResults.Enqueue($"{pbstrFlashDataBlockShortNames[i]}: {pbstrFlashDataFiles[i]}{(pbUseLateBound[i] != 0 ? " (late bound)" : string.Empty)}");
            }

            for (int i = 0; i < lCount; i++)
            {
                pendingResults.Enqueue($"{pbstrShortPaths[i]} = {Format(pvarValues[i])}");
            }

            progress = 0;
        }

        public void GetFlashProgressInfo(out int plProgressInfo)
        {
            CheckRunning();
            progress = Math.Min(100, progress + 5);
            plProgressInfo = progress;
        }

        public void GetFlashIntermediateResults(out IStrings ppisIntermediateResults)
        {
            CheckRunning();
            var results = new Strings();
            if (pendingResults.Count > 0)
            {
                results.Add(pendingResults.Dequeue());
            }

            ppisIntermediateResults = results;
        }

        public void CancelFlashJob(string bstrLogicalLinkShortName)
        {
            CheckLogicalLink(bstrLogicalLinkShortName);
            CheckRunning();
            pendingResults.Clear();
            progress = -1;
        }

        public void RequestParametersChanged(string bstrLogicalLinkShortName, string bstrFlashSessionShortName, int lCount, string[] pbstrShortNames, string[] pbstrShortPaths, object[] pvarValues, out IDSRequestParameters pRequestParameters)
        {
            CheckLogicalLink(bstrLogicalLinkShortName);
            CheckFlashSession(bstrFlashSessionShortName);
            for (int i = 0; i < lCount; i++)
            {
                var parameter = parameters.FirstOrDefault(p => p.ShortPath == pbstrShortPaths[i]) ?? throw new COMException("Unknown job parameter " + pbstrShortPaths[i], E_FAIL);
                parameter.Value = pvarValues[i];
            }

            pRequestParameters = new RequestParameters(parameters);
        }

        public void HasFlashJobInludeStartCommunication(out bool isStartIncluded)
        {
            isStartIncluded = new CmnDSConfigurationAdapter().FlashJobContainsStartComm != 0;
        }

        private static string Format(object value) => value is byte[] bytes ? "0x" + BitConverter.ToString(bytes).Replace("-", string.Empty) : Convert.ToString(value);

        private static void CheckLogicalLink(string shortName)
        {
            if (!LogicalLinks.Any(l => l[0] == shortName))
            {
                throw new COMException("Unknown logical link " + shortName, E_FAIL);
            }
        }

        private static void CheckFlashSession(string shortName)
        {
            if (!FlashSessions.Any(s => s[0] == shortName))
            {
                throw new COMException("Unknown flash session " + shortName, E_FAIL);
            }
        }

        private void CheckRunning()
        {
            if (progress < 0)
            {
                throw new COMException("No flash session is running", E_FAIL);
            }
        }

        private sealed class Strings : List<string>, IStrings
        {
            public string Item(int index) => this[index];
        }

        private sealed class Option : IDSRequestParameterOption
        {
            public Option(object value) => Value = value;

            public object Value { get; }
        }

        private sealed class Options : List<IDSRequestParameterOption>, IDSRequestParameterOptions
        {
            public IDSRequestParameterOption Item(int index) => this[index];
        }

        private sealed class RequestParameters : List<IDSRequestParameter>, IDSRequestParameters
        {
            public RequestParameters(IEnumerable<IDSRequestParameter> parameters) : base(parameters)
            {
            }

            public IDSRequestParameter Item(int index) => this[index];
        }

        private sealed class Parameter : IDSRequestParameter
        {
            public Parameter(string shortName, tagDataTypes type, DisplayModeFlags displayMode, object value, object min, object max, string displayName, string unit, params object[] options)
            {
                ShortName = shortName;
                ParameterType = type;
                DisplayMode = displayMode;
                Value = value;
                Min = min;
                Max = max;
                DisplayName = displayName;
                Unit = unit;
                RequestParameterOptions = new Options();
                ((Options)RequestParameterOptions).AddRange(options.Select(o => new Option(o)));
            }

            public string ShortName { get; }
            public string DisplayName { get; }
            public string Description => DisplayName;
            public string ShortPath => "FlashJob." + ShortName;
            public string DisplayPath => "Flash job/" + DisplayName;
            public tagDataTypes ParameterType { get; }
            public int ReadOnly => 0;
            public object Min { get; }
            public object Max { get; }
            public object Value { get; set; }
            public DisplayModeFlags DisplayMode { get; }
            public string Unit { get; }
            public IDSRequestParameterOptions RequestParameterOptions { get; }
        }
    }
}
