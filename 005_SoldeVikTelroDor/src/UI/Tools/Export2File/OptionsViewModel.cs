using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Export2File {
    public sealed class OptionsViewModel : ParameterPageViewModel {

        public OptionsViewModel(IParameter domainSubtype, IBooleanParameter fieldAliases, IBooleanParameter openFile) : base(new IParameter[] { domainSubtype, fieldAliases, openFile }) {
            _title = "Exportar a archivo";

            ExportDomainDescriptionsVM = (domainSubtype as IBooleanParameter)?.ToViewModel();
            ViewModelBinder.Bind(this, ExportDomainDescriptionsVM);
            FieldAliasesVM = fieldAliases?.ToViewModel();
            ViewModelBinder.Bind(this, FieldAliasesVM);
            OpenFileVM = openFile?.ToViewModel();
            ViewModelBinder.Bind(this, OpenFileVM);
        }

        [SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
        public override string Error {
            get {
                return Strings.Validation_ComboCheckBox(
                    new BooleanViewModel[] { ExportDomainDescriptionsVM, FieldAliasesVM, OpenFileVM }
                    .Where(vm => vm.Value is bool)
                    .Select(vm => vm.Value as bool? == true ? vm.Name : string.Empty)
                    .Where(e => !string.IsNullOrEmpty(e))
                );
            }
        }
        public BooleanViewModel ExportDomainDescriptionsVM { get; }
        public BooleanViewModel FieldAliasesVM { get; }
        public BooleanViewModel OpenFileVM { get; }
    }
}
