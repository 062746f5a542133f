using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Common
{
    /// <summary>
    /// Generic Property that raises <see cref="BindableBase.PropertyChanged"/> when set. 
    /// </summary>
    public class Property<T> : Property
    {
        private T _value;

        ///
        /// <param name="propertyName">A string.</param>
        /// <param name="hostViewModel">A reference to a <see cref="ViewModelBase"/>.</param>
        /// <param name="defaultValue">A type T</param>
        public Property(string propertyName, ViewModelBase hostViewModel, T defaultValue = default) : base(propertyName, hostViewModel)
        {
            _value = defaultValue;
        }

        public virtual T Value
        {
	        get => _value;
	        set
	        {
		        _value = value;
		        OnPropertyChanged(nameof(Value));
	        }
        }
    }
}
