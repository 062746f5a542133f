/*
 * Builds an options page from export flags and an output file parameter. Boolean control view
 * models wrap the domain/subtype, field-alias and open-file parameters. Only the first two are
 * registered as children, counted in Error and disposed. All four parameters go to the base class,
 * and the output file parameter's change event is subscribed. The stylesheet selector is exposed
 * as a nullable property.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;

public sealed class Table2FileOptionsPageViewModel : ParameterPageViewModel
{
    private readonly DataSourceSelectorViewModel? _stylesheetVM;
    private readonly BooleanControlViewModel _exportDomainDescriptionsVM;
    private readonly BooleanControlViewModel _fieldAliasesVM;
    private readonly BooleanControlViewModel _openFileVM;
    private readonly IFileParameter _outFileParameter;
    private bool _isFormatBeingChanged = false;

    public Table2FileOptionsPageViewModel(IMapSource mapSource,
                                          IToolParameter domainSubtypeParameter,
                                          IBooleanParameter fieldAliasesParameter,
                                          IBooleanParameter openFileParameter,
                                          IFileParameter outFileParameter)
        : base(domainSubtypeParameter, fieldAliasesParameter, openFileParameter, outFileParameter)
    {
        this._title = Strings.TitleDomainSubtypeOptions;
        // The domain/subtype parameter is typed IToolParameter, so the as-cast yields null when it
        // is not a boolean parameter, and the control is then built with null.
        this._exportDomainDescriptionsVM = new BooleanControlViewModel(domainSubtypeParameter as IBooleanParameter);
        this._fieldAliasesVM = new BooleanControlViewModel(fieldAliasesParameter);
        this._openFileVM = new BooleanControlViewModel(openFileParameter);
        this.RegisterChildViewModel(this.ExportDomainDescriptionsVM);
        this.RegisterChildViewModel(this.FieldAliasesVM);
        this._outFileParameter = outFileParameter;
        this.OutFileParameter!.PropertyChanged += this.OutFileParameter_PropertyChanged;
    }

    private IFileParameter? OutFileParameter => this._outFileParameter;

    private void OutFileParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }

    public override string? Error
    {
        get
        {
            List<string> errors = new List<string>();
            // Only the two registered controls are checked, and a disabled one adds nothing.
            // Example: if both are enabled and one reports a message while the other reports
            // blank, Error is that single message.
            errors.AddRange(from vm in new[] { this.ExportDomainDescriptionsVM, this.FieldAliasesVM } where vm.IsEnabled select vm.Error);
            // Null and whitespace entries are removed before joining, so the result is an empty
            // string when no control reports a problem.
            return string.Join(Environment.NewLine, from e in errors where !string.IsNullOrWhiteSpace(e) select e);
        }
    }

    /// <summary>
    /// The stylesheet field is nullable and may hold no selector, so every child is disposed with a
    /// null-conditional call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!this.IsDisposed && disposing)
        {
            this.StylesheetVM?.Dispose();
            this.ExportDomainDescriptionsVM?.Dispose();
            this.FieldAliasesVM?.Dispose();
        }

        base.Dispose(disposing);
    }

    public DataSourceSelectorViewModel? StylesheetVM => this._stylesheetVM;
    public BooleanControlViewModel? ExportDomainDescriptionsVM => this._exportDomainDescriptionsVM;
    public BooleanControlViewModel? FieldAliasesVM => this._fieldAliasesVM;
    public BooleanControlViewModel? OpenFileVM => this._openFileVM;
    public bool StylesheetParamEnabled => this.StylesheetVM!.Parameter.IsEnabled;
}
