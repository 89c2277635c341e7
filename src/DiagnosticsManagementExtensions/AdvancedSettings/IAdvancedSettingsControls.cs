namespace torneTec.DiagnosticsManagementExtensions.AdvancedSettings
{
    /// <summary>
    /// Contract for the settings controls hosted in an advanced settings form.
    /// </summary>
    public interface IAdvancedSettingsControls
    {
        /// <summary>
        /// Sets Values to Configurator.
        /// Has to be invoked, when Form, that contains IAdvancedSettingControl
        /// </summary>
        void SetValuesToConfigurator();

        /// <summary>
        /// Reports whether the user has edited any value in the control.
        /// </summary>
        bool ValueChanged { get; }
    }
}
