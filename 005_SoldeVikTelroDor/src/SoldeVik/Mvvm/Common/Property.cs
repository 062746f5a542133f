using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Common
{
    /// <summary>
    /// Simple non-generic base class for <see cref="Property{T}"/> to implement generic 
    /// Mvvm facilities which don't require knowledge of generic type.
    /// </summary>
    public abstract class Property : BindableBase
    {
	    private readonly string _name;
        private readonly ViewModelBase _hostViewModel;

        ///
        /// <param name="propertyName">A string.</param>
        /// <param name="hostViewModel">A reference to a <see cref="ViewModelBase"/>.</param>
        protected Property(string propertyName, ViewModelBase hostViewModel) {
	        _name = propertyName;
	        _hostViewModel = hostViewModel;
        }

        public string Name => _name;

        public ViewModelBase HostViewModel => _hostViewModel;
    }
}
