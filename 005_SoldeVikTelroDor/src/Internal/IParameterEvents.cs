using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Parameter events.
    /// </summary>
    public interface IParameterEvents
    {
        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Event is raised when parameter value is changed.
        /// </summary>
        event ParameterChangedHandler ValueChanged;

        event ParameterChangedHandler ParameterDisplayChanged;
    }
}
