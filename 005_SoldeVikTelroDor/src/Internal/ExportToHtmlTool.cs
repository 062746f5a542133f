/*
 * Holds the settings of the HTML table export as a ConfigItemBase in the Components group, with
 * the registry passed straight to the base through the primary constructor. Five properties wrap
 * plain backing fields and carry registry value names, DefaultValue metadata and localized
 * category keys. XslTemplatesPath is hidden from property grids and has a private setter.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Configurator;
using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Internal;

[RegistryKeyName("Export Table to Html")]
internal sealed class ExportToHtmlTool(IReportRegistry registry) : ConfigItemBase(registry)
{
    /// <summary>
    /// nameof yields the member name "Export2HtmlConfig_Name", shared as the category key by every
    /// property below.
    /// </summary>
    private const string configName = nameof(Resource.Export2HtmlConfig_Name);

    public override ConfigGroup Group => ConfigGroup.Components;

    public override string Name => aosm.fdkq();

    public override string ToolTip => aosn.fdks();

    public override string Message => aoso.fdku();

    /// <summary>
    /// This class overrides GetOrder, not ToolId, and returns a fixed constant.
    /// </summary>
    public override int? GetOrder() => 10202;

    #region Configurable Properties

    [RegistryValueName("DomainDescriptions")]
    [DefaultValue(false)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Export2HtmlConfig_ExportDomainDescriptions_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Export2HtmlConfig_ExportDomainDescriptions_Description))]
    public bool ExportDomainDescriptions
    {
        get => _ExportDomainDescriptions;
        set
        {
            _ExportDomainDescriptions = value;
        }
    }
    private bool _ExportDomainDescriptions;

    [RegistryValueName("OpenAfterCreation")]
    [DefaultValue(false)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Export2HtmlConfig_OpenFileAfterCreation_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Export2HtmlConfig_OpenFileAfterCreation_Description))]
    public bool OpenAfterCreation
    {
        get => _OpenAfterCreation;
        set
        {
            _OpenAfterCreation = value;
        }
    }
    private bool _OpenAfterCreation;

    /// <summary>
    /// Browsable(false) keeps it out of a PropertyGrid, and the private setter stops outside code
    /// from assigning it through the property; the verbatim string keeps its backslashes literal.
    /// </summary>
    [RegistryValueName("XslTemplatesPath")]
    [DefaultValue(@"\Resources\XSLTemplates")]
    [LocalizedCategory(typeof(Resource), configName)]
    [Browsable(false)]
    public string XslTemplatesPath
    {
        get => _XslTemplatesPath;
        private set
        {
            _XslTemplatesPath = value;
        }
    }
    private string _XslTemplatesPath;

    /// <summary>
    /// The setter accepts any int, including negative values, with no bounds check here.
    /// </summary>
    [RegistryValueName("TemplateIndex")]
    [DefaultValue(0)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Export2HtmlConfig_TemplateIndex_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Export2HtmlConfig_TemplateIndex_Description))]
    public int TemplateIndex
    {
        get => _TemplateIndex;
        set
        {
            _TemplateIndex = value;
        }
    }
    private int _TemplateIndex;

    [RegistryValueName("ExportFieldAliases")]
    [DefaultValue(false)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Export2HtmlConfig_ExportFieldAliases_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Export2HtmlConfig_ExportFieldAliases_Description))]
    public bool ExportFieldAliases
    {
        get => _ExportFieldAliases;
        set
        {
            _ExportFieldAliases = value;
        }
    }
    private bool _ExportFieldAliases;

    #endregion
}
