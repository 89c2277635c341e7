/*
 * Keeps the state behind the flash dialog: the logical link, flash session and data block lists,
 * the current link and session selections, the job parameters and a start-communication flag. The
 * collections and the parameter object are created once and exposed read-only, so bindings keep
 * one instance and callers change the contents in place. Setting a selection only raises a change
 * notification; this model does not refill the session or data block lists itself.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace torneTec.DiagnosticsManagementExtensions.FlashDialogModel
{
    public class FlashModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public FlashModel ()
        {
        }
        private readonly ObservableCollection<FlashDataBlockItem> flashDataBlocks = new ObservableCollection<FlashDataBlockItem> ();
        /// <summary>
        /// Created with the model and never replaced, so code holding this reference always sees
        /// the current parameters.
        /// </summary>
        private readonly FlashJobParameters flashJobParameters = new FlashJobParameters ();
        public FlashJobParameters FlashJobParameters => flashJobParameters;

        private readonly ObservableCollection<FlashItem> logicalLinks = new ObservableCollection<FlashItem> ();
        private FlashItem selectedFlashSession;
        private FlashItem selectedLogicalLink;

        public FlashItem SelectedLogicalLink
        {
            get => selectedLogicalLink;
            set
            {
                selectedLogicalLink = value;
                NotifyPropertyChanged ("SelectedLogicalLink");
            }
        }

        public ObservableCollection<FlashItem> LogicalLinks => logicalLinks;

        /// <summary>
        /// Filled per selected logical link by code outside this class; clearing and adding keeps
        /// the bound view in step.
        /// </summary>
        private readonly ObservableCollection<FlashItem> flashSessions = new ObservableCollection<FlashItem> ();

        public FlashItem SelectedFlashSession
        {
            get => selectedFlashSession;
            set
            {
                selectedFlashSession = value;
                NotifyPropertyChanged ("SelectedFlashSession");
            }
        }

        public ObservableCollection<FlashItem> FlashSessions => flashSessions;

        public ObservableCollection<FlashDataBlockItem> FlashDataBlocks => flashDataBlocks;


        private bool flashJobStartCommunication;
        /// <summary>
        /// Flag on whether the flash job includes starting communication, kept here so the dialog
        /// can bind to it.
        /// </summary>
        public bool FlashJobStartCommunication
        {
            get => flashJobStartCommunication;
            set
            {
                flashJobStartCommunication = value;
                NotifyPropertyChanged ("FlashJobStartCommunication");
            }
        }


        private void NotifyPropertyChanged (string info) => PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (info));

    }
}
