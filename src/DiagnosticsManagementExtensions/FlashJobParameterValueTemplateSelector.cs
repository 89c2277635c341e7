/*
 * Picks the value editor for a flash job parameter row: a combo box template when the parameter
 * offers predefined values, a text box for free entry, and the default template for any other
 * item.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace torneTec.DiagnosticsManagementExtensions
{
    public class FlashJobParameterValueTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ComboBox { get; set; }
        public DataTemplate TextBox { get; set; }

        public override DataTemplate SelectTemplate (object item, DependencyObject container)
        {
            if (!(item is FlashDialogModel.FlashJobParameter jobParameter))
            {
                return base.SelectTemplate (item, container);
            }

            // A non-empty Values list means the user must choose; with zero entries a free-text
            // value is typed.
            if (jobParameter.Values.Count > 0)
            {
                return ComboBox;
            }
            else
            {
                return TextBox;
            }
        }
    }
}
