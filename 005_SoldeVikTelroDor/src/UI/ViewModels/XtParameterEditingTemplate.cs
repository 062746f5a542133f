using System.Windows;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Associates a parameter editing type to a <see cref="DataTemplate"/>.
    /// </summary>
    internal sealed class XtParameterEditingTemplate
    {
        /// <summary>
        /// The type of parameter editing mode to associate
        /// </summary>
        public XtParameterEditingType EditingType { get; set; }

        /// <summary>
        /// The template to use when providing the value of <see cref="EditingType"/> a user-editable option
        /// </summary>
        public DataTemplate DataTemplate { get; set; }
    }
}
