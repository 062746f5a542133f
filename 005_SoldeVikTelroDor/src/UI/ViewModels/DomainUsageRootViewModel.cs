using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// The usages (datasets) of the domain selected in the domain manager.
    /// </summary>
    public sealed class DomainUsageRootViewModel : BaseViewModel
    {
        private readonly DomainManagerViewModel _owner;

        public DomainUsageRootViewModel(DomainManagerViewModel owner)
        {
            _owner = owner;
        }

        public string DomainName => _owner.SelectedDomain?.Name;

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        /// <summary>The usages found belong to the domain selected before: they are cleared.</summary>
        public void OnSelectedDomainChanged()
        {
            Items.Clear();
            OnPropertyChanged(PropertyNames.DomainName);
        }

        public abstract class PropertyNames
        {
            public const string DomainName = nameof(DomainUsageRootViewModel.DomainName);
        }
    }
}
