/*
 * Holds a single DataTemplate on a DependencyObject through a plain backing field.
 */
using System.Windows;

namespace SoldeVik.UI.Xaml.Controls
{
    public class DataTemplateHost : DependencyObject
    {
        private DataTemplate _template;

        public DataTemplate Template { get => _template; set => _template = value; }
    }
}
