/*
 * Presents the template, split-field, postfix and output-type parameters as one page for naming
 * the datasets that splitting a layer produces. The constructor subscribes to change events on the
 * template and split-field parameters and re-raises them as changes of Template and
 * IsAppendFieldValueEnabled. It registers the template, postfix and output-type view models as
 * children. Choosing more than one split field forces the postfix to ORDER_NUMBER. Complete then
 * requires a non-blank template unless the postfix is FIELD_VALUE.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.Pages;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

public sealed class SplitLayerByAttributesTemplatePageViewModel : ParameterPageViewModel
{
    private readonly StringValueParameter _templateParameter;
    private readonly IFieldsParameter _splitByFieldParameter;
    private readonly EnumValueParameter<DatasetNamePostfixType> _appendValueParameter;
    private readonly EnumValueParameter<SplitByAttributesOutputType> _outTypeParameter;

    /// <summary>
    /// Only the template parameter goes to the base class; the split-field parameter affects the
    /// page through its change event instead of as a registered child.
    /// </summary>
    public SplitLayerByAttributesTemplatePageViewModel(StringValueParameter templateParameter,
                                                       IFieldsParameter splitByFieldParameter,
                                                       EnumValueParameter<DatasetNamePostfixType> appendValueParameter,
                                                       EnumValueParameter<SplitByAttributesOutputType> outTypeParameter)
        : base(templateParameter)
    {
        this._templateParameter = templateParameter;
        this._splitByFieldParameter = splitByFieldParameter;
        this._appendValueParameter = appendValueParameter;
        this._outTypeParameter = outTypeParameter;
        // These subscriptions keep the page's own notifications in step with edits made directly
        // on the underlying parameters.
        this.TemplateParameter.PropertyChanged += this.TemplateParameter_PropertyChanged;
        this.SplitByFieldParameter.PropertyChanged += this.SplitByFieldParameter_PropertyChanged;
        this.RegisterChildViewModel(this.TemplateParameter.ViewModel);
        this.RegisterChildViewModel(this.AppendValueParameter.ViewModel);
        this.RegisterChildViewModel(this.OutTypeParameter.ViewModel);
    }

    private void TemplateParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A null or empty property name means that every property may have changed, so it passes
        // through together with Value, and any other named property is ignored.
        if (e.PropertyName != StringValueParameter.PropertyNames.Value)
        {
            if (!string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }
        }

        this.RaisePropertyChanged(nameof(Template));
    }

    private void SplitByFieldParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != Parameter.PropertyNames.Value)
        {
            if (!string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }
        }

        // Example: with two split fields, Count is 2, so PostfixType becomes ORDER_NUMBER; with
        // zero or one field, or a null list, the postfix the user chose is kept.
        System.Collections.Generic.IEnumerable<IField>? fields = this.SplitByFieldParameter?.Fields;
        if (fields != null)
        {
            if (System.Linq.Enumerable.Count(fields) > 1)
            {
                this.PostfixType = DatasetNamePostfixType.ORDER_NUMBER;
            }
        }

        // Raised on every value change, including when no fields are set, so the UI always
        // re-reads whether the field-value postfix can be chosen.
        this.RaisePropertyChanged(nameof(IsAppendFieldValueEnabled));
    }

    /// <summary>
    /// The base check runs first, so parameter errors fail the page before the template is
    /// considered; a FIELD_VALUE postfix accepts an empty template.
    /// </summary>
    public override bool Complete
    {
        get
        {
            if (!base.Complete)
            {
                return false;
            }

            if (this.PostfixType == DatasetNamePostfixType.FIELD_VALUE)
            {
                return true;
            }

            return !string.IsNullOrWhiteSpace(this.Template);
        }
    }

    private StringValueParameter? TemplateParameter => this._templateParameter;
    private IFieldsParameter? SplitByFieldParameter => this._splitByFieldParameter;
    private EnumValueParameter<DatasetNamePostfixType>? AppendValueParameter => this._appendValueParameter;
    private EnumValueParameter<SplitByAttributesOutputType>? OutTypeParameter => this._outTypeParameter;
    /// <summary>
    /// The getter returns null when there is no template parameter, but the setter assumes there is
    /// one and wraps the write in changing and changed notifications.
    /// </summary>
    public string? Template
    {
        get
        {
            StringValueParameter? templateParameter = this.TemplateParameter;
            string? templateParameter2;
            if (templateParameter == null)
            {
                templateParameter2 = null;
            }
            else
            {
                templateParameter2 = templateParameter.Value;
            }

            return templateParameter2;
        }
        set
        {
            this.RaisePropertyChanging(nameof(Template));
            this.TemplateParameter!.Value = value;
            this.RaisePropertyChanged(nameof(Template));
        }
    }

    /// <summary>
    /// Each read of this property builds a new command; when it runs, it does nothing if the
    /// regeneration delegate is null, and otherwise it passes the delegate to RunInMainThread.
    /// </summary>
    public ICommand? GenerateTemplateCommand => new RelayCommand(_ =>
    {
        Func<Task>? regenerateDefaultValue = this.TemplateParameter!.RegenerateDefaultValueAsync;
        if (regenerateDefaultValue == null)
        {
            return;
        }

        ApplicationUtilities.RunInMainThread(regenerateDefaultValue);
    });

    /// <summary>
    /// Falls back to ORDER_NUMBER when no postfix parameter exists; the setter, in contrast,
    /// requires one.
    /// </summary>
    public DatasetNamePostfixType PostfixType
    {
        get
        {
            EnumValueParameter<DatasetNamePostfixType>? appendValueParameter = this.AppendValueParameter;
            if (appendValueParameter is null)
            {
                return DatasetNamePostfixType.ORDER_NUMBER;
            }

            return appendValueParameter.Value;
        }
        set
        {
            this.RaisePropertyChanging(nameof(PostfixType));
            this.AppendValueParameter!.Value = value;
            this.RaisePropertyChanged(nameof(PostfixType));
        }
    }

    /// <summary>
    /// A missing parameter or a null field list counts as empty, so the result is true for zero or
    /// one field and false for two or more, the same threshold the split-field handler uses to
    /// force ORDER_NUMBER.
    /// </summary>
    public bool IsAppendFieldValueEnabled
    {
        get
        {
            IFieldsParameter? splitByFieldParameter = this.SplitByFieldParameter;
            IEnumerable<IField>? val;
            if (splitByFieldParameter != null)
            {
                val = splitByFieldParameter.Fields;
            }
            else
            {
                val = null;
            }

            if (val is null)
            {
                val = Enumerable.Empty<IField>();
            }

            return System.Linq.Enumerable.Count(val) < 2;
        }
    }
    /// <summary>
    /// Like TemplateTooltip below, this passes through a text from the template parameter and
    /// yields null when there is no parameter.
    /// </summary>
    public string? TemplateDescription
    {
        get
        {
            IToolParameter? templateParameter = this.TemplateParameter;
            string? description;
            if (templateParameter == null)
            {
                description = null;
            }
            else
            {
                description = templateParameter.Description;
            }

            return description;
        }
    }
    public string? TemplateTooltip
    {
        get
        {
            IToolParameter? templateParameter = this.TemplateParameter;
            string? tooltip;
            if (templateParameter == null)
            {
                tooltip = null;
            }
            else
            {
                tooltip = templateParameter.Tooltip;
            }

            return tooltip;
        }
    }
}
