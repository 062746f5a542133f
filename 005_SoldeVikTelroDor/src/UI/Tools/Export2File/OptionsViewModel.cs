/*
 * Builds the file-export options page, giving each usable parameter a BooleanViewModel sub-page
 * and leaving the property null when the parameter is missing. Error combines messages from the
 * enabled sub-pages only.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Export2File {
    public sealed class OptionsViewModel : ParameterPageViewModel {

        public OptionsViewModel(IParameter domainSubtype, IBooleanParameter fieldAliases, IBooleanParameter openFile) : base(new IParameter[] { domainSubtype, fieldAliases, openFile }) {
            _title = "Exportar a archivo";

            // domainSubtype is typed as IParameter, so it gets a sub-page only when it is actually
            // an IBooleanParameter; a null or non-boolean parameter leaves the property null.
            ExportDomainDescriptionsVM = domainSubtype is IBooleanParameter domainParameter ? new BooleanViewModel(domainParameter) : null;
            AddSubPage(ExportDomainDescriptionsVM);
            FieldAliasesVM = fieldAliases == null ? null : new BooleanViewModel(fieldAliases);
            AddSubPage(FieldAliasesVM);
            OpenFileVM = openFile == null ? null : new BooleanViewModel(openFile);
            AddSubPage(OpenFileVM);
        }

        [SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
        public override string Error {
            get {
                // Joins the non-empty errors of existing, enabled sub-pages with newlines, and
                // yields an empty string when none report an error.
                return string.Join(System.Environment.NewLine,
                    new BooleanViewModel[] { ExportDomainDescriptionsVM, FieldAliasesVM, OpenFileVM }
                    .Where(vm => vm?.Enabled == true)
                    .Select(vm => vm.Error)
                    .Where(e => !string.IsNullOrEmpty(e))
                );
            }
        }
        public BooleanViewModel ExportDomainDescriptionsVM { get; }
        public BooleanViewModel FieldAliasesVM { get; }
        public BooleanViewModel OpenFileVM { get; }
    }
}
