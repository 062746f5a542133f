using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    public delegate void ParameterChangedHandler(IParameter parameter);

    /// <summary>
    /// Interface for parameter.
    /// </summary>
    public interface IParameter : IParameterEvents, IDisposable
    {
        /// <summary>
        /// Gets the parameter name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the parameter display name.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the parameter description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the parameter tooltip.
        /// </summary>
        string Tooltip { get; }

        /// <summary>
        /// Gets the parameter label.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Gets or sets the parameter raw value in string representation.
        /// </summary>
        string ValueAsText { get; set; }

        /// <summary>
        /// Gets the parameter display value in string representation.
        /// </summary>
        string DisplayValue { get; }

        /// <summary>
        /// Gets the parameter direction.
        /// </summary>
        ParameterDirection Direction { get; }

        /// <summary>
        /// Gets the parameter type.
        /// </summary>
        ParameterType Kind { get; }

        bool IsRequired { get; set; }

        /// <summary>
        /// Gets or sets the value indication whether parameter can be accessed.
        /// </summary>
        bool Enabled { get; set; }

        bool IsVisible { get; set; }

        bool IsInputOnly { get; }

        /// <summary>
        /// Adds specified host parameter.
        /// </summary>
        /// <param name="hostParameter">A host parameter to add.</param>
        void AddHostParameter(IParameter hostParameter);

        /// <summary>
        /// Gets the hosting parameters.
        /// </summary>
        IEnumerable<IParameter> HostParameters { get; }

        /// <summary>
        /// Sets the parameter value using specified value in string representation.
        /// </summary>
        /// <param name="value">The value in string representation.</param>
        void SetValueFromText(string value);

        /// <summary>
        /// Sets the parameter value using specified value in string representation.
        /// </summary>
        /// <param name="value">The value in string representation.</param>
        Task SetAsText(string value);

        bool IsChanged { get; set; }

        /// <summary>
        /// Gets a value indicating whether the parameter holds no value.
        /// </summary>
        bool IsEmpty2 { get; }

        string Category { get; }
    }
}
