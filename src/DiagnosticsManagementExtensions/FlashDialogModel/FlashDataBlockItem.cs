/*
 * Holds one flash data block as a bindable item: short and display names, data file, data short
 * name and a late-bound flag, each setter raising a change notification. The late-bound flag also
 * picks the foreground brush, normal control text when set and grey text when cleared, and feeds
 * an inverted IsNotLateBound for bindings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace torneTec.DiagnosticsManagementExtensions.FlashDialogModel
{
    public class FlashDataBlockItem : VisibleStyleModel
    {
        private string shortName;
        private string displayName;
        private string fileName;
        private string dataShortName;
        private bool lateBound;

        /// <summary>
        /// The base reset runs first so the late-bound brush is assigned after it and is the one
        /// that stays.
        /// </summary>
        public override void SetColorDefault ()
        {
            base.SetColorDefault ();
            ForegroundColor = lateBound ? SystemColors.ControlTextBrush : SystemColors.GrayTextBrush;
        }

        /// <summary>
        /// The tooltip shows the block's data file name.
        /// </summary>
        public string ToolTip => FileName;

        public string ShortName
        {
            get => shortName;
            set
            {
                shortName = value;
                NotifyPropertyChanged ("ShortName");
            }
        }

        public string DisplayName
        {
            get => displayName;
            set
            {
                displayName = value;
                NotifyPropertyChanged ("DisplayName");
            }
        }

        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                NotifyPropertyChanged ("FileName");
            }
        }

        public string DataShortName
        {
            get => dataShortName;
            set
            {
                dataShortName = value;
                NotifyPropertyChanged ("DataShortName");
            }
        }

        public bool LateBound
        {
            get => lateBound;
            // Recolors before notifying, and raises IsNotLateBound too because that property has
            // no setter of its own to report the change.
            set
            {
                lateBound = value;
                SetColorDefault ();
                NotifyPropertyChanged ("LateBound");
                NotifyPropertyChanged ("IsNotLateBound");
            }
        }
        public bool IsNotLateBound
        {
            get => !lateBound;
        }

        public override string ToString () => "...";
    }
}
