/*
 * A modal Windows Forms dialog that hosts one settings page, a DiagDevice2 built on the
 * configurator passed in, inside its content panel. The page is kept in a dictionary under its
 * display-name resource, and both ValueChanged and the OK handler look it up by that key. Pressing
 * OK pushes the page's values into the configurator before the form closes with DialogResult.OK,
 * while Cancel pushes nothing. Help opens the default-settings help topic over the host window.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.HelpAccess;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using torneTec.DiagnosticsManagementExtensions.Properties;
using torneTec.InterfaceDefinitions.PlatformManagement.Internal;

namespace torneTec.DiagnosticsManagementExtensions.AdvancedSettings;

public sealed class AdvancedSettingsDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Button OKButton;
    private Button CancelButton;
    private Button helpButton;
    private Panel contentPanel;

    private readonly ComMessageHandlerAdapter messageHandlerAdapter = new ComMessageHandlerAdapter();

    private readonly Dictionary<string, IAdvancedSettingsControls> subControls =
        new Dictionary<string, IAdvancedSettingsControls>();

    public AdvancedSettingsDialog(ICmnDSConfigurationConfigurator configurator)
    {
        this.InitializeComponent();
        this.subControls.Add(Resources.DIAG_DEVICE_2_DISPLAY_NAME, new DiagDevice2(configurator));

        // The page is sized to the panel and anchored on all four sides, so it fills the panel and
        // grows with it when the dialog is resized.
        var settingsPage = (Control)this.subControls[Resources.DIAG_DEVICE_2_DISPLAY_NAME];
        settingsPage.Size = this.contentPanel.Size;
        settingsPage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
        this.contentPanel.Controls.Add((Control)this.subControls[Resources.DIAG_DEVICE_2_DISPLAY_NAME]);
        this.Text = Resources.GUI_DEFAULTS_TITLE;
    }

    public bool ValueChanged => subControls[Resources.DIAG_DEVICE_2_DISPLAY_NAME].ValueChanged;

    private void HelpButtonClick(object sender, EventArgs e)
    {
        try
        {
            var helpManager = ServiceProviderHelper.GetService<IHelpManager>();

            var componentServices = ServiceProviderHelper.GetService<IComponentServices>();
            helpManager.DisplayHelp(string.Empty, int.Parse(Resources.DEFAULT_SETTINGS_HELP_ID), HelpCommands.OPENSECTION, (int)componentServices.ApplicationWindow);
        }
        catch (COMException ex)
        {
            // Only COMException is caught here; it goes to the message handler with the label
            // GetService.
            this.messageHandlerAdapter.HandleComException(ex, "GetService");
        }
    }

    /// <summary>
    /// OKButton's DialogResult is OK, so the form closes after this handler has written the values.
    /// </summary>
    private void OkButtonClick(object sender, EventArgs e)
    {
        subControls[Resources.DIAG_DEVICE_2_DISPLAY_NAME].SetValuesToConfigurator();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.OKButton = new System.Windows.Forms.Button();
        this.CancelButton = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.contentPanel = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        // 
        // OKButton
        // 
        this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OKButton.Location = new System.Drawing.Point(342, 317);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new System.Drawing.Size(75, 23);
        this.OKButton.TabIndex = 5;
        this.OKButton.Text = "OK";
        this.OKButton.UseVisualStyleBackColor = true;
        this.OKButton.Click += new System.EventHandler(this.OkButtonClick);
        // 
        // CancelButton
        // 
        this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelButton.Location = new System.Drawing.Point(423, 317);
        this.CancelButton.Name = "CancelButton";
        this.CancelButton.Size = new System.Drawing.Size(75, 23);
        this.CancelButton.TabIndex = 6;
        this.CancelButton.Text = "Cancel";
        this.CancelButton.UseVisualStyleBackColor = true;
        // 
        // helpButton
        // 
        this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.helpButton.Location = new System.Drawing.Point(504, 317);
        this.helpButton.Name = "helpButton";
        this.helpButton.Size = new System.Drawing.Size(75, 23);
        this.helpButton.TabIndex = 7;
        this.helpButton.Text = "Help";
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new System.EventHandler(this.HelpButtonClick);
        // 
        // contentPanel
        // 
        this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.contentPanel.Location = new System.Drawing.Point(0, 0);
        this.contentPanel.Name = "contentPanel";
        this.contentPanel.Size = new System.Drawing.Size(579, 311);
        this.contentPanel.TabIndex = 0;
        // 
        // AdvancedSettingsDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(590, 352);
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.CancelButton);
        this.Controls.Add(this.OKButton);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(606, 390);
        this.Name = "AdvancedSettingsDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Advanced settings";
        this.ResumeLayout(false);
    }
}
