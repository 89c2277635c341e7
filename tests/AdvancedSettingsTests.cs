/*
 * Checks that the DiagDevice2 page loads its controls from a CmnDSConfigurationConfigurator,
 * validates a typed heap size when the combo box loses focus, and writes values back. The page
 * only changes the configurator, and ApplyValuesToConfiguration then stores them, so a new
 * configurator reads the stored values back. Heap size is read from the -Xmx token of
 * XmxWin64InProc and written back into that string.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.DiagnosticsManagementExtensions.AdvancedSettings;
using Xunit;

namespace torneTec.DiagnosticsManagementExtensions.Tests
{
    public class AdvancedSettingsTests
    {
        /// <summary>
        /// Searches child controls at every depth; indexing [0] throws if no control has that name.
        /// </summary>
        private static T Find<T>(Control page, string name) where T : Control => (T)page.Controls.Find(name, true)[0];

        /// <summary>
        /// Calls the protected OnLeave by reflection so the Leave handlers, which validate the heap
        /// size, run without a real focus change.
        /// </summary>
        private static void Leave(Control control)
            => typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });

        /// <summary>
        /// Apply stores the values and Reset reloads them, so both the configurator and the stored
        /// configuration hold the given XMX string before a page reads it.
        /// </summary>
        private static CmnDSConfigurationConfigurator ConfiguratorWith(string xmx)
        {
            var configurator = new CmnDSConfigurationConfigurator { XmxWin64InProc = xmx, OdxVersion = (int)OdxVersion.Odx_2_0_1, UseOptimizedDatabase = 1 };
            configurator.ApplyValuesToConfiguration();
            configurator.ResetValuesToConfiguration();
            return configurator;
        }

        [Fact]
        public void PageWritesItsValuesThroughTheConfiguratorIntoTheConfiguration()
        {
            var configurator = ConfiguratorWith("-Xms64m -Xmx2048m -Dtrace=1");
            var page = new DiagDevice2(configurator);

            var odxVersion = Find<ComboBox>(page, "odxVersionComboBox");
            Assert.Equal(3, odxVersion.Items.Count);
            // Odx_2_0_1 maps to index 1 of the three items; index 2 maps to Odx_2_2_0, as the
            // later assertion shows.
            Assert.Equal(1, odxVersion.SelectedIndex);
            Assert.Equal("2048", Find<ComboBox>(page, "heapSizeComboBox").Text);
            Assert.True(Find<CheckBox>(page, "optimizeDatabaseCheckBox").Checked);
            // Filling controls from the configurator does not count as a change; the next user
            // edit does.
            Assert.False(page.ValueChanged);

            Find<CheckBox>(page, "addMeasurementCheckBox").Checked = true;
            Assert.True(page.ValueChanged);
            odxVersion.SelectedIndex = 2;
            Find<CheckBox>(page, "optimizeDatabaseCheckBox").Checked = false;
            Find<CheckBox>(page, "generateDTCVariablesCheckBox").Checked = true;
            // The page must write to the configurator before Apply, or the stored configuration
            // keeps its old values.
            page.SetValuesToConfigurator();
            configurator.ApplyValuesToConfiguration();

            var configuration = new CmnDSConfigurationConfigurator();
            Assert.Equal((int)OdxVersion.Odx_2_2_0, configuration.OdxVersion);
            Assert.Equal(0, configuration.UseOptimizedDatabase);
            Assert.Equal(1, configuration.GenerateDTCMeasurements);
            Assert.Equal(1, configuration.AddAdditionalMeasurementsForParameter);
            // Heap size stayed 2048, so the -Xms and -D tokens around -Xmx come back unchanged.
            Assert.Equal("-Xms64m -Xmx2048m -Dtrace=1", configuration.XmxWin64InProc);
        }

        /// <summary>
        /// 9000 is reported with #165, and both 10 and the non-number with #164.
        /// </summary>
        [Theory]
        [InlineData("9000", "#165")]
        [InlineData("10", "#164")]
        [InlineData("much", "#164")]
        public void TypedHeapSizeOutOfRangeIsRejectedAndTheLastAcceptedSizeKept(string typed, string message)
        {
            var configurator = ConfiguratorWith("-server -Xmx256m");
            var page = new DiagDevice2(configurator);
            var heapSize = Find<ComboBox>(page, "heapSizeComboBox");

            heapSize.Text = typed;
            Assert.Contains(message, ConsoleOutput.Of(() => Leave(heapSize)));
            Assert.Equal("256", heapSize.Text);

            // An accepted size replaces only the -Xmx token: "-server -Xmx256m" becomes "-server
            // -Xmx4096m".
            heapSize.Text = "4096";
            Leave(heapSize);
            page.SetValuesToConfigurator();
            Assert.Equal("-server -Xmx4096m", configurator.XmxWin64InProc);
        }

        [Fact]
        public void HeapSizeFallsBackTo512WithoutAReadableXmxAndIsAppended()
        {
            // "-Xmx2g" has a g suffix, not a number of megabytes, so the page shows 512.
            var configurator = ConfiguratorWith("-Xmx2g -server");
            var page = new DiagDevice2(configurator);
            Assert.Equal("512", Find<ComboBox>(page, "heapSizeComboBox").Text);

            // With no -Xmx token left in the string, saving appends " -Xmx512m" to "-server".
            configurator.XmxWin64InProc = "-server";
            page.SetValuesToConfigurator();
            Assert.Equal("-server -Xmx512m", configurator.XmxWin64InProc);
        }
    }
}
