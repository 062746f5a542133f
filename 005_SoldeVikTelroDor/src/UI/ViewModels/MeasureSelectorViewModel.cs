/*
 * Base view model for a page bound to one parameter, which is handed to the base page as a
 * one-element array and exposed with its enabled state.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public abstract class MeasureSelectorViewModel : ParameterPageViewModel
    {
        protected readonly IParameter _parameter;

        protected MeasureSelectorViewModel(IParameter parameter)
            : base(new[] { parameter })
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter), "Parameter cannot be null");
        }

        public IParameter Parameter => _parameter;

        /// <summary>
        /// Read from the parameter on every access rather than stored.
        /// </summary>
        public bool Enabled => _parameter.Enabled;
    }
}
