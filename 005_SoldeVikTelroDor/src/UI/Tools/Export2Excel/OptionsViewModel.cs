/*
 * Builds the Excel-export options page by wrapping each supplied boolean parameter in its own
 * BooleanViewModel sub-page. A parameter passed as null leaves its property null. Error collects
 * validation messages only from sub-pages that exist and are enabled.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Export2Excel {
    public sealed class OptionsViewModel : ParameterPageViewModel {

        /// <summary>
        /// The base page receives only the domain/subtype and field-alias parameters, while the
        /// relate and open-file parameters are wrapped only in sub-page view models below.
        /// </summary>
        public OptionsViewModel(IBooleanParameter domainSubtype, IBooleanParameter fieldAliases, IBooleanParameter exportRelates, IBooleanParameter openFile) : base(new IParameter[] { domainSubtype, fieldAliases }) {
            _title = "Exportar a Excel";

            // A null parameter gives a null property, so callers must null-check each view model,
            // as Error does with ?.
            ExportDomainDescriptionsVM = domainSubtype == null ? null : new BooleanViewModel(domainSubtype);
            AddSubPage(ExportDomainDescriptionsVM);
            FieldAliasesVM = fieldAliases == null ? null : new BooleanViewModel(fieldAliases);
            AddSubPage(FieldAliasesVM);
            ExportRelatesVM = exportRelates == null ? null : new BooleanViewModel(exportRelates);
            AddSubPage(ExportRelatesVM);
            OpenFileVM = openFile == null ? null : new BooleanViewModel(openFile);
            AddSubPage(OpenFileVM);
        }

        [SuppressMessage("Style", "IDE0072:Add missing cases", Justification = "<Pending>")]
        public override string Error {
            get {
                // Absent or disabled sub-pages are skipped and empty messages dropped. If only two
                // enabled pages report "A" and "B", the result is "A" and "B" on separate lines.
                // With no errors it is an empty string.
                return string.Join(System.Environment.NewLine,
                    new BooleanViewModel[] { ExportDomainDescriptionsVM, FieldAliasesVM, ExportRelatesVM, OpenFileVM }
                    .Where(vm => vm?.Enabled == true)
                    .Select(vm => vm.Error)
                    .Where(e => !string.IsNullOrEmpty(e))
                );
            }
        }
        public BooleanViewModel ExportDomainDescriptionsVM { get; }
        public BooleanViewModel FieldAliasesVM { get; }
        public BooleanViewModel ExportRelatesVM { get; }
        public BooleanViewModel OpenFileVM { get; }
    }
}
