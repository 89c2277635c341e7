/*
 * Holds one flash job parameter as a bindable model. Each setter stores its value and then raises
 * PropertyChanged with the matching name constant, so bound views refresh. The name and path items
 * forward their own change events through the inherited handler, so listeners on the parameter
 * also hear changes made inside those items. ReadOnly drives both the foreground brush and the
 * derived Writeable flag. FlashJobParameters is a plain observable collection of these parameters.
 */
using torneTec.Common.InterfaceDefinitions.Diagnostics;
using torneTec.DiagnosticsManagementExtensions.COMDeviceAccess;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace torneTec.DiagnosticsManagementExtensions.FlashDialogModel
{
    public class FlashJobParameter : VisibleStyleModel
    {

        #region Properties

        #region XML

        /// <summary>
        /// These strings are also the property names raised in change notifications, so each must
        /// equal its property's name for bindings to update.
        /// </summary>
        public const string NAME = "Name";
        public const string PATH = "Path";
        public const string VALUES = "Values";

        public const string DISPLAYVALUE = "DisplayValue";
        public const string DISPLAYMODEFLAGS = "DisplayModeFlags";
        public const string RANGE = "Range";
        public const string MINVALUE = "MinValue";
        public const string MAXVALUE = "MaxValue";
        public const string READONLY = "ReadOnly";
        public const string WRITEABLE = "Writeable";
        public const string VALUE = "Value";
        public const string UNIT = "Unit";
        public const string DATATYPE = "DataType";
        #endregion XML
        
        /// <summary>
        /// ToolTip raises no notification of its own; it only mirrors DisplayValue.
        /// </summary>
        public string ToolTip { get { return DisplayValue; } }

        private readonly FlashItem name = new FlashItem();
        private readonly FlashItem path = new FlashItem();

        private readonly List<Object> values = new List<Object>();
        private string displayValue;
        private DisplayModeFlags displayModeFlags;
        private string range;
        private Object minValue;
        private Object maxValue;
        private bool readOnly;
        private object value;
        private string unit;
        private string dataType;

        private ComMessageHandlerAdapter messageHandler;

        #endregion Properties


        #region constructors
        public FlashJobParameter(ComMessageHandlerAdapter messageHandler)
        {
            this.messageHandler = messageHandler;
            // The item's own event args are passed on unchanged, so the reported property name is
            // the item's, not "Name" or "Path".
            name.PropertyChanged += NotifyPropertyChanged;
            path.PropertyChanged += NotifyPropertyChanged;
        }



        #endregion constructors

        #region Methods


        public override void SetColorDefault()
        {
            base.SetColorDefault();
            // The base call resets the brush first, then this line overrides it; for example, with
            // readOnly true the text ends up gray.
            ForegroundColor = readOnly ? System.Windows.SystemColors.GrayTextBrush : System.Windows.SystemColors.ControlTextBrush;
        }

        #endregion Methods



        public FlashItem Name { get { return name; } }
        public List<Object> Values { get { return values; } }
        public DisplayModeFlags DisplayModeFlags { get { return displayModeFlags; } set{displayModeFlags = value;NotifyPropertyChanged(DISPLAYMODEFLAGS);} }
        public Object Value { get { return value; } set{this.value = value; NotifyPropertyChanged(VALUE);} }
        public string DisplayValue { get { return displayValue; } set{displayValue = value; NotifyPropertyChanged(DISPLAYVALUE);} }
        public string Unit { get { return unit; } set{unit = value; NotifyPropertyChanged(UNIT);} }

        public string DataType 
        { 
            get 
            {
                return dataType; 
            } 
            set
            {
                // Replace strips every "A_" in the string, not just the prefix; for example,
                // "A_UInt8" becomes "UInt8". A null value throws here before anything is stored.
                if (value.StartsWith("A_"))
                {
                     value  = value.Replace("A_", "");
                }  
                dataType = value;
                NotifyPropertyChanged(DATATYPE);
            } 
        }
        public string Range { get { return range; } set{range = value; NotifyPropertyChanged(RANGE);} }
        public Object MinValue { get { return minValue; } set{minValue = value; NotifyPropertyChanged(MINVALUE);} }
        public Object MaxValue { get { return maxValue; } set{maxValue = value; NotifyPropertyChanged(MAXVALUE);} }
        public FlashItem Path { get { return path; } }
        /// <summary>
        /// The brush is updated before the notifications, and Writeable is raised as well because
        /// it is computed from readOnly and has no setter of its own.
        /// </summary>
        public bool ReadOnly { get { return readOnly; } set{readOnly = value; SetColorDefault();NotifyPropertyChanged(READONLY);NotifyPropertyChanged(WRITEABLE);} }
        public bool Writeable { get { return !readOnly; } }



    }

    public class FlashJobParameters : ObservableCollection<FlashJobParameter>
    {
        public FlashJobParameters()
            : base()
        {
        }
    }
}
