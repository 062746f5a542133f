/*
 * Holds a text selection plus a name-to-value dictionary of choices for a tool parameter. The
 * selection lives in the base class's ValueAsText. The dictionary is private, and only the Add and
 * Clear methods raise the Values change notification that a bound UI needs in order to refresh.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public class CollectionParameter : ToolParameter2
    {
        public static class PropertyNames
        {
            public static readonly string Value = "Value";
            public static readonly string Values = "Values";
        }

        /// <summary>
        /// Keyed by name and written through the indexer, so a repeated name replaces its earlier
        /// value instead of throwing.
        /// </summary>
        private Dictionary<string, string> _values = new Dictionary<string, string>();

        public CollectionParameter(string toolName, string paramName, SoldeVik.TelroDor.Parameters.ParameterType paramType = SoldeVik.TelroDor.Parameters.ParameterType.Required, SoldeVik.TelroDor.Parameters.ParameterDirection paramDirection = SoldeVik.TelroDor.Parameters.ParameterDirection.Input) : base(toolName, paramName, paramType, paramDirection)
        { }

        public string Value
        {
            get => this.ValueAsText;
            // Notifies bindings of Value first, then raises the base value-changed event.
            set
            {
                this.ValueAsText = value;
                this.OnPropertyChanged(PropertyNames.Value);
                this.RaiseValueChanged();
            }
        }

        /// <summary>
        /// Name-Value dictionary. The Value property will be the key.
        /// </summary>
        public IDictionary<string, string> Values => this._values;

        /// <summary>
        /// Each string becomes both key and value, so adding "A" twice leaves one entry.
        /// </summary>
        public void AddValues(IEnumerable<string> values)
        {
            foreach (var value in values)
                this._values[value] = value;
            this.OnPropertyChanged(PropertyNames.Values); // force UI update
        }

        public void AddValue(string name, string value)
        {
            this._values[name] = value;
            this.OnPropertyChanged(PropertyNames.Values); // force UI update
        }

        public void Clear()
        {
            // Written straight to ValueAsText, so clearing raises no Value notification, only the
            // Values one below.
            this.ValueAsText = string.Empty;
            this._values.Clear();
            this.OnPropertyChanged(PropertyNames.Values); // force UI update
        }
    }
}
