/*
 * Shows three boolean parameters as boolean control view models, registers all three as children,
 * combines their error texts and disposes them with the page. Only the first two parameters go to
 * the base class; the open-file parameter takes part only through its control.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

using System;

using SoldeVik.TelroDor.Parameters;

public sealed class Table2ExcelOptionsPageViewModel : ParameterPageViewModel
{
    private readonly BooleanControlViewModel _exportDomainDescriptionsVM;
    private readonly BooleanControlViewModel _fieldAliasesVM;
    private readonly BooleanControlViewModel _openFileVM;

    public Table2ExcelOptionsPageViewModel(IBooleanParameter domainSubtype, IBooleanParameter fieldAliases, IBooleanParameter openFile)
        : base(domainSubtype, fieldAliases)
    {
        this._title = Strings.TitleDomainSubtypeOptions;
        this._exportDomainDescriptionsVM = new BooleanControlViewModel(domainSubtype);
        this._fieldAliasesVM = new BooleanControlViewModel(fieldAliases);
        this._openFileVM = new BooleanControlViewModel(openFile);

        this.RegisterChildViewModel(this.ExportDomainDescriptionsVM);
        this.RegisterChildViewModel(this.FieldAliasesVM);
        this.RegisterChildViewModel(this.OpenFileVM);
    }

    public override string? Error
    {
        get
        {
            string separator = Environment.NewLine;
            BooleanControlViewModel[] viewModels = new BooleanControlViewModel[3]
            {
                this.ExportDomainDescriptionsVM,
                this.FieldAliasesVM,
                this.OpenFileVM
            };

            // Keeps the enabled controls, takes their Error, drops null or blank texts and joins
            // what remains with newlines, so disabled controls never contribute. Example: if only
            // FieldAliasesVM is enabled and reports one message, the result is that message alone;
            // with no messages, the result is an empty string.
            return string.Join(separator, System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(viewModels, (vm) => vm.IsEnabled), (vm) => vm.Error), (e) => !string.IsNullOrWhiteSpace(e)));
        }
    }

    /// <summary>
    /// The guard keeps the children from being disposed twice or from a finalizer path, and base
    /// disposal always follows.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!this.IsDisposed && disposing)
        {
            this.ExportDomainDescriptionsVM?.Dispose();
            this.FieldAliasesVM?.Dispose();
            this.OpenFileVM?.Dispose();
        }

        base.Dispose(disposing);
    }

    public BooleanControlViewModel? ExportDomainDescriptionsVM => this._exportDomainDescriptionsVM;
    public BooleanControlViewModel? FieldAliasesVM => this._fieldAliasesVM;
    public BooleanControlViewModel? OpenFileVM => this._openFileVM;
}
