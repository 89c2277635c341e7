/*
 * Drives XaDiagnosticsManagement through its IXaDiagnosticsManagement interface. Each option is
 * backed by a per-test SettingsStore and a committer that records its calls. Every write stores
 * integer flags in one section and then makes commit calls in a fixed order. The tests also cover
 * enum validation, read-only options, and access from an MTA thread. They check that flash session
 * events still reach later subscribers when one handler throws, that the property objects can be
 * swapped, and how the ECU diagnostics settings behave. Parallel runs are switched off for the
 * assembly because the ServiceProvider registration is process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using torneTec.Common.Configuration;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Interfaces;
using torneTec.Common.ServiceProvider;
using torneTec.DiagnosticsInterfaces;
using torneTec.DiagnosticsManagementExtensions.Serialization;
using torneTec.PlatformManagement.Automation;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.ToolAutomation.DiagnosticsManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.DiagnosticsManagementExtensions.Tests
{
    public class AutomationTests
    {
        /// <summary>
        /// Section of the settings store that holds all general diagnostics flags these tests read.
        /// </summary>
        private const string Section = "DiagnosticManagementGeneralProperties";
        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts with an empty store and a
        /// fresh committer.
        /// </summary>
        private readonly SettingsStore store = new SettingsStore();
        private readonly Committer committer = new Committer();
        private readonly XaDiagnosticsManagement management;
        private readonly IXaDiagnosticsManagement xa;

        static AutomationTests()
        {
            // Registers a separate store once per class with the ServiceProvider; the options
            // under test use the per-instance store passed to the constructor.
            ServiceProvider.Register(new SettingsStore());
        }

        public AutomationTests()
        {
            // The same store fills both store parameters, so whatever the options write is what
            // Stored reads back.
            management = new XaDiagnosticsManagement(new DiagnosticsGeneralOptions(new DiagnosticGeneralPropertyObject(store, store), committer));
            xa = management;
        }

        /// <summary>
        /// Records commit calls in order so tests can check which parts were committed and that
        /// every commit ends with a view update.
        /// </summary>
        private sealed class Committer : IDiagnosticsManagementDevicePropertiesCommiter
        {
            public readonly List<string> Calls = new List<string>();
            public void CommitDisplayName() => Calls.Add("name");
            public void CommitDisplayPathInfo() => Calls.Add("path");
            public void CommitRadixMode() => Calls.Add("radix");
            public void UpdateDeviceDisplayView() => Calls.Add("view");
        }

        /// <summary>
        /// -1 means the flag was never written, because the store returns the given default for a
        /// missing key.
        /// </summary>
        private int Stored(string name) => store.ReadInt32(Section, name, -1);

        [Fact]
        public void OptionsSetThroughTheAutomationInterfaceAreStoredAndCommitted()
        {
            xa.DisplayNameType = DiagnosticsDisplayNameType.ShortName;
            xa.ShowComplexDataStructureEnabled = true;

            Assert.Equal(1, Stored("DiagnosticManagementUseShortName"));
            Assert.Equal(0, Stored("DiagnosticManagementUseLongName"));
            Assert.Equal(1, Stored("DiagnosticManagementUseShowPath"));
            // Each setter commits its own part and then updates the view: the name change gives
            // "name", "view", and ShowComplexDataStructureEnabled, stored as UseShowPath, gives
            // "path", "view".
            Assert.Equal(new[] { "name", "view", "path", "view" }, committer.Calls);
            Assert.Equal(DiagnosticsDisplayNameType.ShortName, xa.DisplayNameType);
        }

        [Fact]
        public void RadixFlagsAreExclusiveAndUnchangedValuesCommitNothing()
        {
            // With an empty store the radix reads as Decimal. Assigning Decimal and LongName,
            // which match the current values, must leave the committer untouched.
            Assert.Equal(DiagnosticsDefaultNumericDisplayMode.Decimal, xa.DefaultNumericDisplayMode);
            xa.DefaultNumericDisplayMode = DiagnosticsDefaultNumericDisplayMode.Decimal;
            xa.DisplayNameType = DiagnosticsDisplayNameType.LongName;
            Assert.Empty(committer.Calls);

            // Radix is kept as three flags with exactly one set: Binary stores (1, 0, 0),
            // Hexadecimal stores (0, 0, 1).
            xa.DefaultNumericDisplayMode = DiagnosticsDefaultNumericDisplayMode.Binary;
            Assert.Equal((1, 0, 0), (Stored("DiagnosticManagementUseBinRadix"), Stored("DiagnosticManagementUseDecRadix"), Stored("DiagnosticManagementUseHexRadix")));
            xa.DefaultNumericDisplayMode = DiagnosticsDefaultNumericDisplayMode.Hexadecimal;
            Assert.Equal((0, 0, 1), (Stored("DiagnosticManagementUseBinRadix"), Stored("DiagnosticManagementUseDecRadix"), Stored("DiagnosticManagementUseHexRadix")));
            Assert.Equal(DiagnosticsDefaultNumericDisplayMode.Hexadecimal, xa.DefaultNumericDisplayMode);
            Assert.Equal(new[] { "radix", "view", "radix", "view" }, committer.Calls);
        }

        [Fact]
        public void UndefinedEnumValuesAreRejectedAndStoreNothing()
        {
            // 7 is not a defined member of either enum. The setter throws before it writes any
            // flag or commits anything, so the flags keep their -1 default.
            Assert.Throws<ArgumentException>(() => xa.DefaultNumericDisplayMode = (DiagnosticsDefaultNumericDisplayMode)7);
            Assert.Throws<ArgumentException>(() => xa.DisplayNameType = (DiagnosticsDisplayNameType)7);

            Assert.Equal(-1, Stored("DiagnosticManagementUseBinRadix"));
            Assert.Equal(-1, Stored("DiagnosticManagementUseLongName"));
            Assert.Empty(committer.Calls);
        }

        [Fact]
        public void ReadOnlyOptionsReadTheStoredFlagsAndIgnoreAssignments()
        {
            // These two setters ignore the value. With no stored flag the getters report true, and
            // only a stored 0 turns ShowHexService off.
            xa.ShowHexServiceEnabled = false;
            xa.UseProtocolAndPhysicalConnectionFromDatabaseEnabled = false;
            Assert.True(xa.ShowHexServiceEnabled);
            Assert.True(xa.UseProtocolAndPhysicalConnectionFromDatabaseEnabled);

            store.WriteInt32(Section, "DiagnosticManagementShowHexService", 0);
            Assert.False(xa.ShowHexServiceEnabled);
        }

        [Fact]
        public void EveryAccessorIsMarshalledFromAThreadThatIsNotSta()
        {
            // Exceptions are caught inside the thread and checked after Join, because an exception
            // left unhandled on a non-test thread would not fail this test in a clear way.
            Exception error = null;
            var script = new Thread(() =>
            {
                try
                {
                    // Reads every interface property and assigns its own value back. NotNull
                    // checks the reference-typed properties such as the settings objects.
                    foreach (var property in typeof(IXaDiagnosticsManagement).GetProperties())
                    {
                        var value = property.GetValue(xa);
                        Assert.NotNull(value);
                        property.SetMethod?.Invoke(xa, new[] { value });
                    }

                    xa.DefaultNumericDisplayMode = DiagnosticsDefaultNumericDisplayMode.Binary;
                    Assert.Equal(DiagnosticsDefaultNumericDisplayMode.Binary, xa.DefaultNumericDisplayMode);
                    // Enum validation must still throw ArgumentException when the call comes from
                    // the non-STA thread.
                    Assert.Throws<ArgumentException>(() => xa.DisplayNameType = (DiagnosticsDisplayNameType)7);
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // The apartment state has to be set before Start; MTA makes every accessor run from a
            // thread that is not STA.
            script.SetApartmentState(ApartmentState.MTA);
            script.Start();
            script.Join();

            Assert.Null(error);
            // The Binary value written from the MTA thread reaches the same store the test thread
            // reads.
            Assert.Equal(1, Stored("DiagnosticManagementUseBinRadix"));
        }

        [Fact]
        public void FlashSessionEventsReachEverySubscriberDespiteOneThatThrows()
        {
            var received = new List<object>();
            // Each event gets a throwing handler first. The second handler must still run, so an
            // exception in one handler must not stop the others.
            management.FlashSessionProgressInfoReceived += (platform, session, progress) => throw new InvalidOperationException();
            management.FlashSessionProgressInfoReceived += (platform, session, progress) => received.Add(progress);
            management.FlashSessionResponseReceived += (platform, session, response) => throw new InvalidOperationException();
            management.FlashSessionResponseReceived += (platform, session, response) => received.Add(response);
            management.FlashSessionTerminated += (platform, session) => throw new InvalidOperationException();
            management.FlashSessionTerminated += (platform, session) => received.Add(platform);
            var flashSession = new FlashSessionStandIn("session");

            IDiagnosticsManagementEvents events = management;
            events.FireFlashSessionProgressInfoReceived(flashSession, flashSession, 40);
            events.FireFlashSessionResponseReceived(flashSession, flashSession, "not a response");
            events.FireFlashSessionTerminated(flashSession, flashSession);

            // Progress arrives as 40. The string response arrives as null, because it is not a
            // response object. Termination hands over the platform argument, which here is the
            // session object itself.
            Assert.Equal(new object[] { 40, null, flashSession }, received);
        }

        [Fact]
        public void NewPropertyObjectsTakeOverLaterReadsAndWrites()
        {
            // After SetDiagPropertyObjects, later writes go only to the new store and committer;
            // the original store keeps -1 and the first committer records nothing.
            var projectStore = new SettingsStore();
            var projectCommitter = new Committer();
            ((IDiagnosticsManagementPropertyAccessor)management).SetDiagPropertyObjects(new DiagnosticGeneralPropertyObject(projectStore, projectStore), projectCommitter);

            xa.ShowComplexDataStructureEnabled = true;

            Assert.Equal(1, projectStore.ReadInt32(Section, "DiagnosticManagementUseShowPath", -1));
            Assert.Equal(-1, Stored("DiagnosticManagementUseShowPath"));
            Assert.Equal(new[] { "path", "view" }, projectCommitter.Calls);
            Assert.Empty(committer.Calls);
        }

        [Fact]
        public void Ecu202DefaultsConfigurationReadsAndWritesTheServerConfiguration()
        {
            // Turning automatic detection off first lets the explicit ODX version stick.
            var configuration = xa.ECUDiagnostics202Settings.DefaultsConfiguration;
            configuration.AutomaticOdxVersionDetectionEnabled = false;
            configuration.OdxVersion = OdxVersionType.Odx_2_0_1;
            configuration.GenerateDTCVariables = true;

            var again = xa.ECUDiagnostics202Settings.DefaultsConfiguration;
            Assert.Equal(OdxVersionType.Odx_2_0_1, again.OdxVersion);
            Assert.True(again.GenerateDTCVariables);
            again.AutomaticOdxVersionDetectionEnabled = true;
            // The first object reports Auto after the second one re-enabled detection, so both
            // read the same server configuration live and hold no copy.
            Assert.Equal(OdxVersionType.Auto, configuration.OdxVersion);
            Assert.NotNull(xa.ECUDiagnostics202Settings.ServerSettings);
        }

        [Fact]
        public void CustomDatabaseTemplatePathMustKeepTheHostsPathRules()
        {
            var settings = xa.ECUDiagnostics202Settings;
            // Leading and trailing spaces are trimmed before the path is stored.
            settings.CustomDatabaseTemplateSourcePath = @"  C:\odx\templates ";
            Assert.Equal(@"C:\odx\templates", settings.CustomDatabaseTemplateSourcePath);

            // '|' fails the path character check. The exception carries the exact message asserted
            // here, and the previous path stays in place.
            var error = Assert.Throws<ArgumentException>(() => settings.CustomDatabaseTemplateSourcePath = @"C:\odx|templates");
            Assert.Equal("Path contains the following not allowed character(s): ", error.Message);
            Assert.Equal(@"C:\odx\templates", settings.CustomDatabaseTemplateSourcePath);

            // An empty string is accepted and clears the path.
            settings.CustomDatabaseTemplateSourcePath = string.Empty;
            Assert.Equal(string.Empty, settings.CustomDatabaseTemplateSourcePath);
        }

        [Fact]
        public void Ecu201DefaultsConfigurationAnswersNoValidOdxDatabase()
        {
            var configuration = xa.ECUDiagnostics201Settings.DefaultsConfiguration;

            // The 2.01 defaults object throws NotImplementedException with this text when its
            // options are read.
            var error = Assert.Throws<NotImplementedException>(() => configuration.CreateVariableDescriptionEnabled);
            Assert.Equal("No valid ODX database used.", error.Message);
        }
    }
}
