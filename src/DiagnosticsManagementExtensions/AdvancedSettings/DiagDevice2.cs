/*
 * A settings page that mirrors diagnostics options between the configurator and a two-tab form.
 * The constructor copies integer flags (nonzero means on) into check boxes, picks the ODX version
 * entry, and reads the heap size out of the XmxWin64InProc argument string. Event handlers only
 * set valueChanged or update currentHeapSize, so nothing reaches the configurator until
 * SetValuesToConfigurator runs. That method writes every flag back as 1 or 0 and rewrites the -Xmx
 * token in the same argument string. The heap size is range-checked (64 to 8192) when Enter is
 * pressed or focus leaves the box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib.Enumerations;
using torneTec.DiagnosticsManagement.Messages;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using torneTec.DiagnosticsManagementExtensions.Properties;

namespace torneTec.DiagnosticsManagementExtensions.AdvancedSettings
{
    /// <summary>
    /// Control for diagnostics installation on advanced settings page.
    /// </summary>
    public class DiagDevice2 : UserControl, IAdvancedSettingsControls
    {
        #region Private Members

        /// <summary>
        /// Read once in the constructor and written back only by SetValuesToConfigurator. Every
        /// flag on it is an int where any nonzero value counts as checked.
        /// </summary>
        private readonly ICmnDSConfigurationConfigurator configurator;
        /// <summary>
        /// The ODX version read at construction. It is used only to preselect the version combo
        /// box, not to track later changes.
        /// </summary>
        private readonly OdxVersion odxVersion;
        private readonly ComMessageHandlerAdapter messageHandlerAdapter = new ComMessageHandlerAdapter();
        /// <summary>
        /// Heap size number that SaveXmx writes as "-Xmx&lt;n&gt;m". It is set by ParseXmx and by
        /// the heap-size handlers, and is only changed when the parse succeeds.
        /// </summary>
        private int currentHeapSize;
        /// <summary>
        /// Dirty flag exposed through ValueChanged. It is reset at the end of the constructor
        /// because the initial assignments fire the wired handlers.
        /// </summary>
        private bool valueChanged;

        private IContainer components;
        private TabControl settingsTabControl;
        private TabPage tabPage1;
        private CheckBox includeStartComCheckBox;
        private TabPage tabPage2;
        private GroupBox dServerSettingsGroup;
        private Label heapSizeLabel;
        private ComboBox heapSizeComboBox;
        private Label label1;
        private Panel panel1;
        private Label description2;
        private CheckBox copyBaseVariantConfigurationcheckBox;
        private Label databaseLabel;
        private CheckBox automaticODXVersionDetectionCheckBox;
        private CheckBox optimizeDatabaseCheckBox;
        private Label odxVersionLabel;
        private ComboBox odxVersionComboBox;
        private Label variantIdentificationLabel;
        private GroupBox namingGroupBox;
        private CheckBox useBaseVariantShortNameCheckBox;
        private CheckBox createVariableDescriptionCheckBox;
        private GroupBox generateSettingsGroupBox;
        private CheckBox useProtocolInformationCheckBox;
        private CheckBox generateDTCVariablesCheckBox;
        private Label variableDescriptionLabel;
        private Panel panel2;
        private Label flashDialogLabel;
        private Panel panel5;
        private Panel panel4;
        private Panel panel3;
        private CheckBox addMeasurementCheckBox;

        #endregion

        /// <summary>
        /// Initializes the control with the values of the configurator.
        /// </summary>
        /// <param name="configurator">diagnostics configurator</param>
        public DiagDevice2(ICmnDSConfigurationConfigurator configurator)
        {
            // Must run before anything else, since it creates every control that the following
            // lines assign Text and Checked on, and it wires the change handlers.
            this.InitializeComponent();
            this.configurator = configurator;

            this.createVariableDescriptionCheckBox.Text = Resources.GUI_DEFAULTS_VARDESC;
            this.optimizeDatabaseCheckBox.Text = Resources.GUI_DEFAULTS_I2S;
            this.includeStartComCheckBox.Text = Resources.GUI_DEFAULTS_START_COMM;
            this.dServerSettingsGroup.Text = Resources.GUI_DEFAULTS_GOUP_DSERVER;
            this.useProtocolInformationCheckBox.Text = Resources.GUI_DEFAULTS_USE_PROTOCOL;
            this.generateDTCVariablesCheckBox.Text = Resources.GUI_DEFAULTS_GENERATE_DTC_VARIABLES;
            this.heapSizeLabel.Text = Resources.GUI_HEAP_SIZE;
            this.settingsTabControl.TabPages[0].Text = Resources.GUI_DEFAULTS_TAB_DEFAULT;
            this.settingsTabControl.TabPages[1].Text = Resources.GUI_DEFAULTS_TAB_ADVANCED;
            this.odxVersionLabel.Text = Resources.GUI_ODX_VERSION;
            this.description2.Text = Resources.GUI_DEFAULT_DESCRIPTION;
            this.variantIdentificationLabel.Text = Resources.DiagDevice2_DiagDevice2_Variant_identification;
            this.copyBaseVariantConfigurationcheckBox.Text = Resources.DiagDevice2_DiagDevice2_Copy_ECU_base_variant_configuration;
            this.generateSettingsGroupBox.Text = Resources.DiagDevice2_DiagDevice2_Variable_description_generation_options;
            this.useBaseVariantShortNameCheckBox.Text = Resources.DiagDevice2_DiagDevice2_Use_base_ECU_variant_name_for_ECU_variant_variable_groups;
            this.variableDescriptionLabel.Text = Resources.DiagDevice2_DiagDevice2_Variable_Description;
            this.namingGroupBox.Text = Resources.DiagDevice2_DiagDevice2_Naming_of_logical_link_group;
            this.automaticODXVersionDetectionCheckBox.Text = Resources.GUI_AUTOMATIC_ODX_VERSION_DETECTION;
            this.databaseLabel.Text = Resources.DiagDevice2_DiagDevice2_Database;
            this.flashDialogLabel.Text = Resources.DiagDevice2_DiagDevice2_Flash_Dialog;
            this.addMeasurementCheckBox.Text = Resources.DiagDevice2_DiagDevice2_Add_additional_measurements_for_parameters;

            // Assigning Checked here fires CheckedChanged, which sets valueChanged; the
            // constructor's last line undoes that.
            this.addMeasurementCheckBox.Checked = (this.configurator.AddAdditionalMeasurementsForParameter != 0);
            this.createVariableDescriptionCheckBox.Checked = this.configurator.AddVarDescAutomatically != 0;
            this.optimizeDatabaseCheckBox.Checked = this.configurator.UseOptimizedDatabase != 0;
            this.useBaseVariantShortNameCheckBox.Checked = this.configurator.UseBaseVariantShortName != 0;
            this.includeStartComCheckBox.Checked = this.configurator.FlashJobContainsStartComm != 0;

            this.heapSizeComboBox.Enabled = true;

            
            this.useProtocolInformationCheckBox.Checked = (this.configurator.UseProtocolInformationForVariableDescription != 0);
            this.generateDTCVariablesCheckBox.Checked = (this.configurator.GenerateDTCMeasurements != 0);
            // Plain cast of the stored int. SelectOdxVersionCombobox turns it into a combo index.
            this.odxVersion = (OdxVersion)this.configurator.OdxVersion;

            this.automaticODXVersionDetectionCheckBox.Checked = (this.configurator.AutomaticODXVersionDetection != 0);

            // Clears and refills the ODX list before selecting. The selection raises
            // SelectedValueChanged, which is another reason for the reset below.
            this.SelectOdxVersionCombobox();

            // Must follow InitializeComponent so the designer's "256" text is replaced by the
            // configured value.
            this.ParseXmx();
            this.copyBaseVariantConfigurationcheckBox.Checked = this.configurator.CopyBaseVariantConfiguration != 0;
            // Only edits made after construction should count as user changes.
            this.valueChanged = false;
        }

        /// <summary>
        /// asks if the values of the configuration are changed by the user
        /// </summary>
        public bool ValueChanged
        {
            get { return this.valueChanged; }
        }

        private string CurrentHeapSizeString
        {
            get
            {
                // "{0:d}" gives plain decimal digits, e.g. 1024 -> "1024". This matches the
                // combo's item strings, so Items.Contains and text comparison work.
                return string.Format("{0:d}", this.currentHeapSize);
            }
        }


        /// <summary>
        /// saves the desired settings to <see cref="ICmnDSConfigurationConfigurator"/>
        /// </summary>
        public void SetValuesToConfigurator()
        {
            // Each check box is stored as 1 or 0, the inverse of the constructor's nonzero test.
            this.configurator.AddVarDescAutomatically = this.createVariableDescriptionCheckBox.Checked ? 1 : 0;
            this.configurator.AddAdditionalMeasurementsForParameter = this.addMeasurementCheckBox.Checked ? 1 : 0;
            this.configurator.UseOptimizedDatabase = this.optimizeDatabaseCheckBox.Checked ? 1 : 0;
            this.configurator.UseBaseVariantShortName = this.useBaseVariantShortNameCheckBox.Checked ? 1 : 0;
            this.configurator.FlashJobContainsStartComm = this.includeStartComCheckBox.Checked ? 1 : 0;
            this.configurator.UseProtocolInformationForVariableDescription = this.useProtocolInformationCheckBox.Checked ? 1 : 0;
            this.configurator.GenerateDTCMeasurements = this.generateDTCVariablesCheckBox.Checked ? 1 : 0;
            this.configurator.AutomaticODXVersionDetection = this.automaticODXVersionDetectionCheckBox.Checked ? 1 : 0;
            // Combo index 0, 1 or 2 becomes the enum through GetSelectedOdxVersion before being
            // stored as an int.
            this.configurator.OdxVersion = (int)this.GetSelectedOdxVersion();
            // Merges currentHeapSize into the existing argument string rather than overwriting the
            // other arguments.
            this.SaveXmx();
            this.configurator.CopyBaseVariantConfiguration = this.copyBaseVariantConfigurationcheckBox.Checked ? 1 : 0;
        }

        #region EventHandler

        /// <summary>
        /// Shared by all option check boxes; it only marks the page as changed.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            valueChanged = true;
        }

        /// <summary>
        /// Skips all work when the text already equals the current value. Otherwise it parses the
        /// combo's own text and accepts it only within 64..8192 inclusive. Non-numeric text shows
        /// the too-small message. It always returns the current value, so a rejected entry reverts
        /// the box: typing "32" with 512 current shows an error and puts "512" back.
        /// </summary>
        private string ConvertHeapSizeToIntAndReturnCurrentString(string heapSize)
        {
            if (this.CurrentHeapSizeString != heapSize)
            {
                var value = 0;
                if (int.TryParse(this.heapSizeComboBox.Text, out value))
                {
                    if (value < 64)
                    {
                        var heapSizeMessage = new IDS_XMX_VALUE_TO_SMALL();
                        this.messageHandlerAdapter.DisplayErrorMessage(heapSizeMessage);
                    }
                    else if (value > 8192)
                    {
                        var heapSizeMessage = new IDS_XMX_VALUE_TO_LARGE();
                        this.messageHandlerAdapter.DisplayErrorMessage(heapSizeMessage);
                    }
                    else
                    {
                        valueChanged = true;
                        this.currentHeapSize = value;
                    }
                }
                else
                {
                    var heapSizeMessage = new IDS_XMX_VALUE_TO_SMALL();
                    this.messageHandlerAdapter.DisplayErrorMessage(heapSizeMessage);
                }

                return this.CurrentHeapSizeString;
            }

            return this.CurrentHeapSizeString;
        }

        

        /// <summary>
        /// Maps the combo index to the enum in the same order as the items added by
        /// SelectOdxVersionCombobox. No selection (-1) or any other index yields Undefined.
        /// </summary>
        private OdxVersion GetSelectedOdxVersion()
        {
            var returnValue = OdxVersion.Undefined;
            switch (this.odxVersionComboBox.SelectedIndex)
            {
                case 0:
                    returnValue = OdxVersion.Undefined;
                    break;
                case 1:
                    returnValue = OdxVersion.Odx_2_0_1;
                    break;
                case 2:
                    returnValue = OdxVersion.Odx_2_2_0;
                    break;
                default:
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Runs when a list entry is picked. It adopts any integer text without the 64..8192 check
        /// that the Enter and Leave paths apply.
        /// </summary>
        private void HeapSizeComboSelectedValueChanged(object sender, EventArgs e)
        {
            var value = 0;
            if (int.TryParse(this.heapSizeComboBox.Text, out value))
            {
                valueChanged = true;
                this.currentHeapSize = value;
                return;
            }
            var heapSizeMessage = new IDS_XMX_VALUE_TO_SMALL();
            this.messageHandlerAdapter.DisplayErrorMessage(heapSizeMessage);
        }

        /// <summary>
        /// Only Enter commits typed text; other keys leave currentHeapSize untouched until focus
        /// leaves.
        /// </summary>
        private void HeapSizeComboBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (sender is ComboBox && e.KeyCode == Keys.Enter)
            {
                SetXmxValueToCombobox(this.ConvertHeapSizeToIntAndReturnCurrentString(this.heapSizeComboBox.Text));
            }
        }

        /// <summary>
        /// Commits or reverts typed text when focus moves away, so unconfirmed input never lingers.
        /// </summary>
        private void HeapSizeComboBoxLeave(object sender, EventArgs e)
        {
            if (sender is ComboBox)
            {
                SetXmxValueToCombobox(this.ConvertHeapSizeToIntAndReturnCurrentString(this.heapSizeComboBox.Text));
            }
        }

        /// <summary>
        /// Marks the page changed and enables the heap-size box to match the sender's state. The
        /// cast requires the sender to be a CheckBox.
        /// </summary>
        private void InOutProcCheckedChanged(object sender, EventArgs e)
        {
            this.CheckedChanged(sender, e);
            var item = (CheckBox) sender;
            this.heapSizeComboBox.Enabled = item.Checked;
        }

        /// <summary>
        /// Splits the argument string on single spaces. For each token containing "-Xmx", it strips
        /// "-Xmx" and every "m", then parses the rest, e.g. "-Xmx1024m" -&gt; 1024. With no such
        /// token, or text that fails to parse, it uses 512. If several tokens match, the last one
        /// wins.
        /// </summary>
        private void ParseXmx()
        {
            var xmx = this.configurator.XmxWin64InProc;
            var heapSize = 512;

            var splitWords = xmx.Split(' ');
            foreach (var item in splitWords)
            {
                if (item.Contains("-Xmx"))
                {
                    var heapSizeString = item.Replace("-Xmx", string.Empty);
                    heapSizeString = heapSizeString.Replace("m", string.Empty);
                    if (!int.TryParse(heapSizeString, out heapSize))
                    {
                        heapSize = 512;
                    }
                }
            }

            this.currentHeapSize = heapSize;
            var currentHeapSizeString = this.CurrentHeapSizeString;
            // Values outside the preset list, e.g. 768, are added as items so the box can show
            // them.
            if (this.heapSizeComboBox.Items.Contains(currentHeapSizeString) == false)
            {
                this.heapSizeComboBox.Items.Add(currentHeapSizeString);
            }

            this.SetXmxValueToCombobox(currentHeapSizeString);
        }

        /// <summary>
        /// Builds "-Xmx&lt;n&gt;m" and replaces every token containing "-Xmx", or appends it if
        /// none matched. Example: "-Xms64m -Xmx256m" with 1024 becomes "-Xms64m -Xmx1024m".
        /// </summary>
        private void SaveXmx()
        {
            var xmx = this.configurator.XmxWin64InProc;
            var xmxHeapSizeString = string.Format("-Xmx{0:d}m", this.currentHeapSize);
            var splitWords = xmx.Split(' ').ToList();
            if (splitWords.Count == 0)
            {
                splitWords.Add(xmxHeapSizeString);
            }
            else
            {
                var isXmxUpdated = false;
                for (var index = 0; index < splitWords.Count; index++)
                {
                    if (splitWords[index].Contains("-Xmx"))
                    {
                        splitWords[index] = xmxHeapSizeString;
                        isXmxUpdated = true;
                    }
                }

                if (isXmxUpdated == false)
                {
                    splitWords.Add(xmxHeapSizeString);
                }
            }

            // Rejoins the tokens with single spaces. The list always holds at least one entry
            // here, so the trailing space trimmed below exists.
            xmxHeapSizeString = string.Empty;
            foreach (var item in splitWords)
            {
                xmxHeapSizeString = xmxHeapSizeString + item + " ";
            }

            xmxHeapSizeString = xmxHeapSizeString.Substring(0, xmxHeapSizeString.Length - 1);
            this.configurator.XmxWin64InProc = xmxHeapSizeString;
        }

        /// <summary>
        /// Hooked to the ODX combo; any selection change marks the page dirty.
        /// </summary>
        private void SelectionChanged(object sender, EventArgs e)
        {
            this.valueChanged = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Item order here defines the index mapping that GetSelectedOdxVersion reverses. The
        /// switch is on the enum's offset from Undefined; an offset other than 0, 1 or 2 leaves the
        /// freshly cleared combo with no selection.
        /// </summary>
        private void SelectOdxVersionCombobox()
        {
            var odxVersion = this.odxVersion;
            this.odxVersionComboBox.Enabled = true;
            this.odxVersionComboBox.Items.Clear();

            this.odxVersionComboBox.Items.Add(Resources.ODX_VERSION_UNDEFINED);
            this.odxVersionComboBox.Items.Add(Resources.ODX_VERSION_2_0_1);
            this.odxVersionComboBox.Items.Add(Resources.ODX_VERSION_2_2_0);

            // Offset from Undefined, so the cases below compare positions rather than raw enum
            // values.
            var selectOdxVersion = (int)odxVersion - (int)OdxVersion.Undefined;

            switch (selectOdxVersion)
            {
                case 0:
                    this.odxVersionComboBox.SelectedIndex = (int)OdxVersion.Undefined - (int)OdxVersion.Undefined;
                    break;
                case 1:
                    this.odxVersionComboBox.SelectedIndex = (int)OdxVersion.Odx_2_0_1 - (int)OdxVersion.Undefined;
                    break;
                case 2:
                    this.odxVersionComboBox.SelectedIndex = (int)OdxVersion.Odx_2_2_0 - (int)OdxVersion.Undefined;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Setting Text is the single place the heap-size box is updated from code. Callers pass
        /// the formatted current value.
        /// </summary>
        private void SetXmxValueToCombobox(string text)
        {
            this.heapSizeComboBox.Text = text;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container. Child controls are released through
            // base.Dispose.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // Must run even when not disposing so the base control can release its own handle.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for both tabs. The texts here are replaced by resource strings in the
        /// constructor, and every check box's CheckedChanged is routed to CheckedChanged. The heap
        /// box's initial "256" and preset items 64 to 2048 are overridden or extended by ParseXmx.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsTabControl = new TabControl();
            this.tabPage1 = new TabPage();
            this.panel1 = new Panel();
            this.panel5 = new Panel();
            this.includeStartComCheckBox = new CheckBox();
            this.flashDialogLabel = new Label();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.namingGroupBox = new GroupBox();
            this.useBaseVariantShortNameCheckBox = new CheckBox();
            this.createVariableDescriptionCheckBox = new CheckBox();
            this.generateSettingsGroupBox = new GroupBox();
            this.addMeasurementCheckBox = new CheckBox();
            this.useProtocolInformationCheckBox = new CheckBox();
            this.generateDTCVariablesCheckBox = new CheckBox();
            this.variableDescriptionLabel = new Label();
            this.panel3 = new Panel();
            this.variantIdentificationLabel = new Label();
            this.copyBaseVariantConfigurationcheckBox = new CheckBox();
            this.databaseLabel = new Label();
            this.automaticODXVersionDetectionCheckBox = new CheckBox();
            this.optimizeDatabaseCheckBox = new CheckBox();
            this.odxVersionLabel = new Label();
            this.odxVersionComboBox = new ComboBox();
            this.description2 = new Label();
            this.tabPage2 = new TabPage();
            this.dServerSettingsGroup = new GroupBox();
            this.label1 = new Label();
            this.heapSizeLabel = new Label();
            this.heapSizeComboBox = new ComboBox();
            this.settingsTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.namingGroupBox.SuspendLayout();
            this.generateSettingsGroupBox.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.dServerSettingsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // settingsTabControl
            // 
            this.settingsTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.settingsTabControl.Controls.Add(this.tabPage1);
            this.settingsTabControl.Controls.Add(this.tabPage2);
            this.settingsTabControl.Location = new Point(3, 3);
            this.settingsTabControl.Margin = new Padding(0);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.Padding = new Point(0, 0);
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.Size = new Size(498, 296);
            this.settingsTabControl.TabIndex = 12;
            // 
            // tabPage1
            // 
            this.tabPage1.AutoScroll = true;
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(490, 270);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Default Settings";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.includeStartComCheckBox);
            this.panel1.Controls.Add(this.flashDialogLabel);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.namingGroupBox);
            this.panel1.Controls.Add(this.createVariableDescriptionCheckBox);
            this.panel1.Controls.Add(this.generateSettingsGroupBox);
            this.panel1.Controls.Add(this.variableDescriptionLabel);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.variantIdentificationLabel);
            this.panel1.Controls.Add(this.copyBaseVariantConfigurationcheckBox);
            this.panel1.Controls.Add(this.databaseLabel);
            this.panel1.Controls.Add(this.automaticODXVersionDetectionCheckBox);
            this.panel1.Controls.Add(this.optimizeDatabaseCheckBox);
            this.panel1.Controls.Add(this.odxVersionLabel);
            this.panel1.Controls.Add(this.odxVersionComboBox);
            this.panel1.Controls.Add(this.description2);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(365, 428);
            this.panel1.TabIndex = 7;
            // 
            // panel5
            // 
            this.panel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel5.BackColor = SystemColors.ControlDark;
            this.panel5.Location = new Point(102, 382);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(253, 1);
            this.panel5.TabIndex = 15;
            // 
            // includeStartComCheckBox
            // 
            this.includeStartComCheckBox.AutoSize = true;
            this.includeStartComCheckBox.Location = new Point(24, 393);
            this.includeStartComCheckBox.Name = "includeStartComCheckBox";
            this.includeStartComCheckBox.Size = new Size(202, 17);
            this.includeStartComCheckBox.TabIndex = 2;
            this.includeStartComCheckBox.Text = "Flash job include start communication";
            this.includeStartComCheckBox.UseVisualStyleBackColor = true;
            this.includeStartComCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // flashDialogLabel
            // 
            this.flashDialogLabel.AutoSize = true;
            this.flashDialogLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.flashDialogLabel.Location = new Point(9, 374);
            this.flashDialogLabel.Name = "flashDialogLabel";
            this.flashDialogLabel.Size = new Size(77, 13);
            this.flashDialogLabel.TabIndex = 18;
            this.flashDialogLabel.Text = "Flash Dialog";
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel2.BackColor = SystemColors.ControlDark;
            this.panel2.Location = new Point(82, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(273, 1);
            this.panel2.TabIndex = 14;
            // 
            // panel4
            // 
            this.panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel4.BackColor = SystemColors.ControlDark;
            this.panel4.Location = new Point(137, 182);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(218, 1);
            this.panel4.TabIndex = 14;
            // 
            // namingGroupBox
            // 
            this.namingGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.namingGroupBox.Controls.Add(this.useBaseVariantShortNameCheckBox);
            this.namingGroupBox.Location = new Point(24, 316);
            this.namingGroupBox.Name = "namingGroupBox";
            this.namingGroupBox.Size = new Size(328, 43);
            this.namingGroupBox.TabIndex = 17;
            this.namingGroupBox.TabStop = false;
            this.namingGroupBox.Text = "Naming of logical link group";
            // 
            // useBaseVariantShortNameCheckBox
            // 
            this.useBaseVariantShortNameCheckBox.AutoSize = true;
            this.useBaseVariantShortNameCheckBox.Location = new Point(9, 19);
            this.useBaseVariantShortNameCheckBox.Name = "useBaseVariantShortNameCheckBox";
            this.useBaseVariantShortNameCheckBox.Size = new Size(301, 17);
            this.useBaseVariantShortNameCheckBox.TabIndex = 4;
            this.useBaseVariantShortNameCheckBox.Text = "Use ECU base variant name instead of ECU variant name.";
            this.useBaseVariantShortNameCheckBox.UseVisualStyleBackColor = true;
            this.useBaseVariantShortNameCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // createVariableDescriptionCheckBox
            // 
            this.createVariableDescriptionCheckBox.AutoSize = true;
            this.createVariableDescriptionCheckBox.BackColor = Color.White;
            this.createVariableDescriptionCheckBox.Location = new Point(24, 194);
            this.createVariableDescriptionCheckBox.Name = "createVariableDescriptionCheckBox";
            this.createVariableDescriptionCheckBox.Size = new Size(269, 17);
            this.createVariableDescriptionCheckBox.TabIndex = 15;
            this.createVariableDescriptionCheckBox.Text = "Create variable description for selected logical links.";
            this.createVariableDescriptionCheckBox.UseVisualStyleBackColor = false;
            this.createVariableDescriptionCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // generateSettingsGroupBox
            // 
            this.generateSettingsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.generateSettingsGroupBox.Controls.Add(this.addMeasurementCheckBox);
            this.generateSettingsGroupBox.Controls.Add(this.useProtocolInformationCheckBox);
            this.generateSettingsGroupBox.Controls.Add(this.generateDTCVariablesCheckBox);
            this.generateSettingsGroupBox.Location = new Point(24, 217);
            this.generateSettingsGroupBox.Name = "generateSettingsGroupBox";
            this.generateSettingsGroupBox.Size = new Size(328, 94);
            this.generateSettingsGroupBox.TabIndex = 16;
            this.generateSettingsGroupBox.TabStop = false;
            this.generateSettingsGroupBox.Text = "Variable description generation options";
            // 
            // addMeasurementCheckBox
            // 
            this.addMeasurementCheckBox.AutoSize = true;
            this.addMeasurementCheckBox.Location = new Point(9, 65);
            this.addMeasurementCheckBox.Name = "addMeasurementCheckBox";
            this.addMeasurementCheckBox.Size = new Size(229, 17);
            this.addMeasurementCheckBox.TabIndex = 4;
            this.addMeasurementCheckBox.Text = "Add additional measurements for parameter";
            this.addMeasurementCheckBox.UseVisualStyleBackColor = true;
            this.addMeasurementCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // useProtocolInformationCheckBox
            // 
            this.useProtocolInformationCheckBox.AutoSize = true;
            this.useProtocolInformationCheckBox.Location = new Point(9, 19);
            this.useProtocolInformationCheckBox.Name = "useProtocolInformationCheckBox";
            this.useProtocolInformationCheckBox.Size = new Size(188, 17);
            this.useProtocolInformationCheckBox.TabIndex = 3;
            this.useProtocolInformationCheckBox.Text = "Use additional protocol information";
            this.useProtocolInformationCheckBox.UseVisualStyleBackColor = true;
            this.useProtocolInformationCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // generateDTCVariablesCheckBox
            // 
            this.generateDTCVariablesCheckBox.AutoSize = true;
            this.generateDTCVariablesCheckBox.Location = new Point(9, 42);
            this.generateDTCVariablesCheckBox.Name = "generateDTCVariablesCheckBox";
            this.generateDTCVariablesCheckBox.Size = new Size(238, 17);
            this.generateDTCVariablesCheckBox.TabIndex = 2;
            this.generateDTCVariablesCheckBox.Text = "Generate Diagnostic Trouble Code variables.";
            this.generateDTCVariablesCheckBox.UseVisualStyleBackColor = true;
            this.generateDTCVariablesCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // variableDescriptionLabel
            // 
            this.variableDescriptionLabel.AutoSize = true;
            this.variableDescriptionLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.variableDescriptionLabel.Location = new Point(9, 174);
            this.variableDescriptionLabel.Name = "variableDescriptionLabel";
            this.variableDescriptionLabel.Size = new Size(121, 13);
            this.variableDescriptionLabel.TabIndex = 14;
            this.variableDescriptionLabel.Text = "Variable Description";
            // 
            // panel3
            // 
            this.panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panel3.BackColor = SystemColors.ControlDark;
            this.panel3.Location = new Point(144, 136);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(211, 1);
            this.panel3.TabIndex = 13;
            // 
            // variantIdentificationLabel
            // 
            this.variantIdentificationLabel.AutoSize = true;
            this.variantIdentificationLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.variantIdentificationLabel.Location = new Point(9, 130);
            this.variantIdentificationLabel.Name = "variantIdentificationLabel";
            this.variantIdentificationLabel.Size = new Size(125, 13);
            this.variantIdentificationLabel.TabIndex = 13;
            this.variantIdentificationLabel.Text = "Variant Identification";
            // 
            // copyBaseVariantConfigurationcheckBox
            // 
            this.copyBaseVariantConfigurationcheckBox.AutoSize = true;
            this.copyBaseVariantConfigurationcheckBox.Location = new Point(24, 146);
            this.copyBaseVariantConfigurationcheckBox.Name = "copyBaseVariantConfigurationcheckBox";
            this.copyBaseVariantConfigurationcheckBox.Size = new Size(200, 17);
            this.copyBaseVariantConfigurationcheckBox.TabIndex = 0;
            this.copyBaseVariantConfigurationcheckBox.Text = "Copy ECU base variant configuration";
            this.copyBaseVariantConfigurationcheckBox.UseVisualStyleBackColor = true;
            this.copyBaseVariantConfigurationcheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // databaseLabel
            // 
            this.databaseLabel.AutoSize = true;
            this.databaseLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.databaseLabel.Location = new Point(9, 36);
            this.databaseLabel.Name = "databaseLabel";
            this.databaseLabel.Size = new Size(61, 13);
            this.databaseLabel.TabIndex = 11;
            this.databaseLabel.Text = "Database";
            // 
            // automaticODXVersionDetectionCheckBox
            // 
            this.automaticODXVersionDetectionCheckBox.AutoSize = true;
            this.automaticODXVersionDetectionCheckBox.BackColor = Color.White;
            this.automaticODXVersionDetectionCheckBox.Location = new Point(24, 52);
            this.automaticODXVersionDetectionCheckBox.Name = "automaticODXVersionDetectionCheckBox";
            this.automaticODXVersionDetectionCheckBox.Size = new Size(177, 17);
            this.automaticODXVersionDetectionCheckBox.TabIndex = 6;
            this.automaticODXVersionDetectionCheckBox.Text = "Automatic odx version detection";
            this.automaticODXVersionDetectionCheckBox.UseVisualStyleBackColor = false;
            this.automaticODXVersionDetectionCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // optimizeDatabaseCheckBox
            // 
            this.optimizeDatabaseCheckBox.AutoSize = true;
            this.optimizeDatabaseCheckBox.Location = new Point(24, 102);
            this.optimizeDatabaseCheckBox.Name = "optimizeDatabaseCheckBox";
            this.optimizeDatabaseCheckBox.Size = new Size(116, 17);
            this.optimizeDatabaseCheckBox.TabIndex = 5;
            this.optimizeDatabaseCheckBox.Text = "Optimize database ";
            this.optimizeDatabaseCheckBox.UseVisualStyleBackColor = true;
            this.optimizeDatabaseCheckBox.CheckedChanged += new EventHandler(this.CheckedChanged);
            // 
            // odxVersionLabel
            // 
            this.odxVersionLabel.AutoSize = true;
            this.odxVersionLabel.Location = new Point(169, 78);
            this.odxVersionLabel.Name = "odxVersionLabel";
            this.odxVersionLabel.Size = new Size(160, 13);
            this.odxVersionLabel.TabIndex = 8;
            this.odxVersionLabel.Text = "Odx version for manual selection";
            // 
            // odxVersionComboBox
            // 
            this.odxVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.odxVersionComboBox.FormattingEnabled = true;
            this.odxVersionComboBox.Location = new Point(24, 75);
            this.odxVersionComboBox.Name = "odxVersionComboBox";
            this.odxVersionComboBox.Size = new Size(139, 21);
            this.odxVersionComboBox.TabIndex = 7;
            this.odxVersionComboBox.SelectedValueChanged += new EventHandler(this.SelectionChanged);
            // 
            // description2
            // 
            this.description2.AutoSize = true;
            this.description2.Location = new Point(9, 11);
            this.description2.Name = "description2";
            this.description2.Size = new Size(213, 13);
            this.description2.TabIndex = 7;
            this.description2.Text = "Sets the default of diagnostics configuration";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dServerSettingsGroup);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(490, 270);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Diagnostic Server Settings";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dServerSettingsGroup
            // 
            this.dServerSettingsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dServerSettingsGroup.Controls.Add(this.label1);
            this.dServerSettingsGroup.Controls.Add(this.heapSizeLabel);
            this.dServerSettingsGroup.Controls.Add(this.heapSizeComboBox);
            this.dServerSettingsGroup.Location = new Point(3, 6);
            this.dServerSettingsGroup.Name = "dServerSettingsGroup";
            this.dServerSettingsGroup.Size = new Size(481, 58);
            this.dServerSettingsGroup.TabIndex = 10;
            this.dServerSettingsGroup.TabStop = false;
            this.dServerSettingsGroup.Text = "Diagnostic server settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(429, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(23, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "MB";
            // 
            // heapSizeLabel
            // 
            this.heapSizeLabel.Location = new Point(3, 18);
            this.heapSizeLabel.Name = "heapSizeLabel";
            this.heapSizeLabel.Size = new Size(345, 34);
            this.heapSizeLabel.TabIndex = 4;
            this.heapSizeLabel.Text = "Chose heap size for diagnostics server. You have to restart ControlDesk NG to take over this setting.";
            // 
            // heapSizeComboBox
            // 
            this.heapSizeComboBox.DisplayMember = "512";
            this.heapSizeComboBox.FormattingEnabled = true;
            this.heapSizeComboBox.Items.AddRange(new object[] { "64", "128", "256", "512", "1024", "2048" });
            this.heapSizeComboBox.Location = new Point(354, 24);
            this.heapSizeComboBox.Name = "heapSizeComboBox";
            this.heapSizeComboBox.Size = new Size(69, 21);
            this.heapSizeComboBox.TabIndex = 3;
            this.heapSizeComboBox.Text = "256";
            this.heapSizeComboBox.SelectedValueChanged += new EventHandler(this.HeapSizeComboSelectedValueChanged);
            this.heapSizeComboBox.KeyUp += new KeyEventHandler(this.HeapSizeComboBoxKeyUp);
            this.heapSizeComboBox.Leave += new EventHandler(this.HeapSizeComboBoxLeave);
            // 
            // DiagDevice2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.settingsTabControl);
            this.Name = "DiagDevice2";
            this.Size = new Size(501, 299);
            this.settingsTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.namingGroupBox.ResumeLayout(false);
            this.namingGroupBox.PerformLayout();
            this.generateSettingsGroupBox.ResumeLayout(false);
            this.generateSettingsGroupBox.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.dServerSettingsGroup.ResumeLayout(false);
            this.dServerSettingsGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
