/*
 * Holds the short name, display name and description of a selectable entry, used by FlashModel for
 * both logical links and flash sessions, with change notification on each setter.
 */
using System.ComponentModel;

namespace torneTec.DiagnosticsManagementExtensions.FlashDialogModel
{
    public class FlashItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string shortName;
        private string displayName;
        private string description;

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

        public string Description
        {
            get => description;
            set
            {
                description = value;
                NotifyPropertyChanged ("Description");
            }
        }

        /// <summary>
        /// Returning DisplayName lets a list or combo box without an item template show the
        /// readable name.
        /// </summary>
        public override string ToString () => DisplayName;
        /// <summary>
        /// The null-conditional call makes raising safe when no view has subscribed yet.
        /// </summary>
        private void NotifyPropertyChanged (string info) => PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (info));
    }
}
