/*
 * Exposes the advanced settings to COM callers as a thin wrapper over one configuration adapter
 * that it creates and owns. Initialize resets the adapter's values from the configuration,
 * StartDialog lets the user edit them in a dialog sharing that same adapter, and Apply writes them
 * back. Edits made in the dialog therefore reach the configuration only when Apply is called
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.DiagnosticsManagementExtensions.AdvancedSettings;

[ComVisible(true)]
[Guid("8BC4D1D4-4A17-49BE-933F-4CC8B33A6265")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(IAdvancedSettings))]
public class AdvancedSettings : IAdvancedSettings
{
    private readonly ICmnDSConfigurationConfigurator configurationAdapter = new CmnDSConfigurationConfigurator();
    private AdvancedSettingsDialog advancedSettingsDialog;


    public void Apply()
    {
        ApplyAdvancedSettings();
    }

    public void Initialize()
    {
        ReadDefaultValues();
    }

    public void StartDialog(out bool valueChanged)
    {
        valueChanged = false;

        // A new dialog is built on each call and disposed once ShowDialog returns.
        this.advancedSettingsDialog = new AdvancedSettingsDialog(this.configurationAdapter);

        var service = ServiceProviderHelper.GetService<torneTec.InterfaceDefinitions.PlatformManagement.Internal.IComponentServices>();

        // The host's window handle is turned into the owner control for the modal dialog.
        if (this.advancedSettingsDialog.ShowDialog
            (System.Windows.Forms.Control.FromHandle((IntPtr)service.ApplicationWindow))
            == DialogResult.OK)
        {
            // Cancel or closing the window leaves valueChanged false.
            valueChanged = this.advancedSettingsDialog.ValueChanged;
        }

        this.advancedSettingsDialog.Dispose();
    }

    public string CustomODXTemplatePath
    {
        get => this.configurationAdapter.CustomODXTemplatePath;
        set => this.configurationAdapter.CustomODXTemplatePath = value;
    }

    private void ApplyAdvancedSettings()
    {
        this.configurationAdapter.ApplyValuesToConfiguration();
    }

    private void ReadDefaultValues()
    {
        this.configurationAdapter.ResetValuesToConfiguration();
    }
}
