using System.Collections.ObjectModel;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Class ParametersSelectorViewModel.
    /// </summary>
    public class ParametersSelectorViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// The parameter name column header
        /// </summary>
        private string _parameterNameColumnHeader;

        /// <summary>
        /// The field name column header
        /// </summary>
        private string _fieldNameColumnHeader;

        /// <summary>
        /// The toggle selected parameters command
        /// </summary>
        private ICommand _toggleSelectedParametersCommand;

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public ObservableCollection<Variable> SelectedItems { get; } = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersSelectorViewModel"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public ParametersSelectorViewModel(IParameter parameter)
            : base(new IParameter[] { parameter })
        {
        }

        /// <summary>
        /// The column header text used for providing the "name property" of the variabele
        /// </summary>
        public string ParameterNameColumnHeader
        {
            get => string.IsNullOrWhiteSpace(_parameterNameColumnHeader) ? Properties.Resources.NameFieldText : _parameterNameColumnHeader;
            set => SetProperty(ref _parameterNameColumnHeader, value, string.Empty);
        }
        /// <summary>
        /// The column header text used for providing the "name value" of the variabele
        /// </summary>
        public string FieldNameColumnHeader
        {
            get => string.IsNullOrWhiteSpace(_fieldNameColumnHeader) ? Properties.Resources.VariableValueFieldText : _fieldNameColumnHeader;
            set => SetProperty(ref _fieldNameColumnHeader, value, string.Empty);
        }

        /// <summary>
        /// Gets the collection of fields.
        /// </summary>
        /// <value>The fields.</value>
        public System.ComponentModel.ICollectionView Fields { get; protected set; }

        /// <summary>
        /// Gets the collection of parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public System.ComponentModel.ICollectionView Parameters { get; protected set; }


        /// <summary>
        /// Gets the toggle selected parameters command.
        /// </summary>
        /// <value>The toggle selected parameters command.</value>
        public ICommand ToggleSelectedParametersCommand => _toggleSelectedParametersCommand ??= new RelayCommand(
                    p => ToggleSelectedParameters((bool?)p));


        /// <summary>
        /// Toggles the selected parameters.
        /// </summary>
        /// <param name="currentSelected">The current selected.</param>
        private void ToggleSelectedParameters(bool? currentSelected)
        {
            foreach (Variable variable in SelectedItems)
            {
                variable.IsSelected = !(currentSelected == true);
            }
        }
    }
}
