using System.Collections.Generic;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// One customizable property of a tool in the customize dialog. The edited value stays in the node
    /// until <see cref="Save"/> hands it to the property's customizer.
    /// </summary>
    public sealed class PropertyNode : BaseViewModel
    {
        private object _value;

        public PropertyNode(PropertyCustomizer customizer, ToolNode tool)
        {
            Customizer = customizer;
            _value = customizer.Value;
        }

        public PropertyCustomizer Customizer { get; }

        /// <summary>
        /// The names of the properties this one is nested in, outermost first.
        /// </summary>
        public IEnumerable<string> ParentDisplayNames { get; set; }

        public object GetValue() => _value;

        public void SetValue(object value)
        {
            if (Equals(_value, value))
                return;
            _value = value;
            OnPropertyChanged("Value");
        }

        /// <summary>
        /// Hands the edited value to the customizer, which keeps it only if it is valid.
        /// </summary>
        /// <returns>Whether the customizer took a new value.</returns>
        public bool Save()
        {
            if (Equals(_value, Customizer.Value))
                return false;
            Customizer.Value = _value;
            return Equals(_value, Customizer.Value);
        }

        public void ResetToDefault() => SetValue(Customizer.DefaultValue);

        public void Cancel() => SetValue(Customizer.Value);
    }
}
