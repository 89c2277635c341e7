using System;
using torneTec.Common.Configuration;
using torneTec.Common.ServiceProvider;
using torneTec.ToolAutomation.ControlDeskNG;
using torneTec.ToolAutomation.DiagnosticsManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.DiagnosticsManagementExtensions.Tests
{
    public class AutomationTests
    {
        static AutomationTests()
        {
            ServiceProvider.Register(new SettingsStore());
        }

        [Fact]
        public void Ecu201DefaultsConfigurationAnswersNoValidOdxDatabase()
        {
            IXaECUDiagnostics201DefaultsConfiguration configuration = new XaECUDiagnostics201DefaultsConfiguration();

            var error = Assert.Throws<NotImplementedException>(() => configuration.CreateVariableDescriptionEnabled);
            Assert.Equal("No valid ODX database used.", error.Message);
        }
    }
}
