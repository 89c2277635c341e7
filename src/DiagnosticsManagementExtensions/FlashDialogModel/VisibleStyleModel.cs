/*
 * Base class for dialog models that raise PropertyChanged and carry a foreground brush, which
 * starts as the system control text brush. Subclasses call NotifyPropertyChanged after storing a
 * value. The second overload re-raises a child object's event with this object as sender, so
 * changes inside children surface on the parent.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace torneTec.DiagnosticsManagementExtensions.FlashDialogModel
{
    public class VisibleStyleModel : INotifyPropertyChanged
    {
        #region Properties
        private Brush foregroundColor = SystemColors.ControlTextBrush;

        public Brush ForegroundColor
        {
            get { return foregroundColor; }
            set
            {
                foregroundColor = value;
                NotifyPropertyChanged("ForegroundColor");
            }
        }
        #endregion Properties

        #region Methods

        public virtual void SetColorDefault()
        {
            ForegroundColor = SystemColors.ControlTextBrush;
        }
        #endregion Methods

        #region NotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised while there are no subscribers.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this,new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// The incoming sender is ignored; listeners see this object as the source.
        /// </summary>
        protected void NotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
        #endregion NotifyPropertyChanged
    }
}
