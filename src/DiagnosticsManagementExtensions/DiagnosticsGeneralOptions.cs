/*
 * Translates between typed display options and the integer flags of a general property object, and
 * passes each real change on to the device. A flag counts as on when it is greater than zero. Each
 * setter first compares against its own getter, so assigning the current value writes nothing and
 * commits nothing. Otherwise the setter writes the flags, calls the matching commit method, then
 * refreshes the device display view. The last two options are read-only.
 */
using torneTec.DiagnosticsInterfaces;
using torneTec.ToolAutomation.ControlDeskNG;

namespace torneTec.DiagnosticsManagementExtensions
{
    public class DiagnosticsGeneralOptions
    {
        private readonly IDSCDiagnosticGeneralPropertyObject generalProperties;
        private readonly IDiagnosticsManagementDevicePropertiesCommiter propertiesCommiter;

        public DiagnosticsGeneralOptions(IDSCDiagnosticGeneralPropertyObject generalProperties, IDiagnosticsManagementDevicePropertiesCommiter diagnosticsManagementDevicePropertiesCommiter)
        {
            this.generalProperties = generalProperties;
            this.propertiesCommiter = diagnosticsManagementDevicePropertiesCommiter;
        }

        public DiagnosticsDisplayNameType DisplayNameType
        {
            // Only UseLongNames is read; UseShortNames is ignored. For example, UseLongNames 1
            // gives LongName and 0 gives ShortName, whatever UseShortNames holds.
            get => this.generalProperties.UseLongNames > 0 ? DiagnosticsDisplayNameType.LongName : DiagnosticsDisplayNameType.ShortName;
            set
            {
                if (value != this.DisplayNameType)
                {
                    // Both flags are written so they stay opposite. A value outside the two cases
                    // writes no flags but still commits and refreshes.
                    switch (value)
                    {
                        case DiagnosticsDisplayNameType.LongName:
                            this.generalProperties.UseShortNames = 0;
                            this.generalProperties.UseLongNames = 1;
                            break;

                        case DiagnosticsDisplayNameType.ShortName:
                            this.generalProperties.UseShortNames = 1;
                            this.generalProperties.UseLongNames = 0;
                            break;
                    }

                    this.propertiesCommiter.CommitDisplayName();
                    this.propertiesCommiter.UpdateDeviceDisplayView();
                }
            }
        }

        public bool ShowComplexDataStructureEnabled
        {
            get => this.generalProperties.UsePathInfo > 0;
            set
            {
                if (value != this.ShowComplexDataStructureEnabled)
                {
                    // True is stored as 1 and false as 0, matching the getter's greater-than-zero
                    // test.
                    this.generalProperties.UsePathInfo = value ? 1 : 0;
                    this.propertiesCommiter.CommitDisplayPathInfo();
                    this.propertiesCommiter.UpdateDeviceDisplayView();
                }
            }
        }

        public DiagnosticsDefaultNumericDisplayMode DefaultNumericDisplayMode
        {
            get
            {
                // Binary takes priority, then Decimal. UseHexRadix is never read, so Hexadecimal
                // is the fallback whenever neither the binary nor the decimal flag is set. For
                // example, bin 0, dec 0, hex 0 still reads as Hexadecimal.
                if (this.generalProperties.UseBinRadix > 0)
                {
                    return DiagnosticsDefaultNumericDisplayMode.Binary;
                }

                return this.generalProperties.UseDecRadix > 0 ? DiagnosticsDefaultNumericDisplayMode.Decimal : DiagnosticsDefaultNumericDisplayMode.Hexadecimal;
            }

            set
            {
                if (value != this.DefaultNumericDisplayMode)
                {
                    // Each known mode sets exactly one of the three flags to 1, so the getter's
                    // priority order never has to choose between two set flags.
                    switch (value)
                    {
                        case DiagnosticsDefaultNumericDisplayMode.Binary:
                            this.generalProperties.UseBinRadix = 1;
                            this.generalProperties.UseDecRadix = 0;
                            this.generalProperties.UseHexRadix = 0;
                            break;

                        case DiagnosticsDefaultNumericDisplayMode.Hexadecimal:
                            this.generalProperties.UseBinRadix = 0;
                            this.generalProperties.UseDecRadix = 0;
                            this.generalProperties.UseHexRadix = 1;
                            break;

                        case DiagnosticsDefaultNumericDisplayMode.Decimal:
                            this.generalProperties.UseBinRadix = 0;
                            this.generalProperties.UseDecRadix = 1;
                            this.generalProperties.UseHexRadix = 0;
                            break;
                    }

                    this.propertiesCommiter.CommitRadixMode();
                    this.propertiesCommiter.UpdateDeviceDisplayView();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [use additional protocol information to generate variable descriptions]
        /// </summary>
        /// <value>
        /// <c>true</c> if [use additional protocol information to generate variable descriptions]; otherwise, <c>false</c>.
        /// </value>
        public bool UseProtocolAndPhysicalConnectionFromDatabaseEnabled
        {
            // No setter is offered here; DiagnosticGeneralPropertyObject also throws
            // NotSupportedException on writes to this flag and to ShowHexService.
            get => generalProperties.UseProtPhysTypeInfo > 0;
        }

        public bool ShowHexServiceEnabled
        {
            get => this.generalProperties.ShowHexService > 0;
        }
    }
}
