/*
 * Wraps tool parameter objects as IGPParameter adapters. GpParameterBase holds one IParameter and
 * answers most properties by passing it to helper calls. The sealed subclasses each accept one
 * specific parameter type, fix a DataType, and some compute a Filter. Those Filter overrides test
 * the kind of object returned by SelfHolder406.fjyt(this) at read time and fall back to the base
 * result or an empty array when it does not match. Enabled, Error, Warning, IsMultiValue and
 * Category keep state on the adapter itself, while Name, DisplayName and the other text properties
 * are recomputed from _parameter on every read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class BooleanValueGpParameter : GpParameterBase
{
    /// <summary>
    /// The data type array is built once per instance from a decoded resource; this adapter reports
    /// no filter values and a null FilterType.
    /// </summary>
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 60048) };
    public override string[] Filter { get; } = Array.Empty<string>();

    public BooleanValueGpParameter(BooleanParameter parameter)
        : base(parameter)
    {
    }

    public override string FilterType => null;
}

public sealed class DoubleValueGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 60247) };

    public DoubleValueGpParameter(DoubleValueParameter parameter)
        : base(parameter)
    {
    }
}

public sealed class ExtentGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 61297) };

    public ExtentGpParameter(EnvelopeParameter parameter)
        : base(parameter)
    {
    }
}

public sealed class FeatureClassGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 61079) };

    public FeatureClassGpParameter(OutputFeatureClassParameter parameter)
        : base(parameter)
    {
    }

    public override string[] Filter
    {
        get
        {
            // Any object that is not an OutputFeatureClassParameter defers to the base Filter
            // instead of producing a geometry filter.
            if (SelfHolder406.fjyt(this) is not OutputFeatureClassParameter parameter)
            {
                return base.Filter;
            }

            var geometryType = SelfHolder408.fjyx(parameter);

            // Only geometry type values 2 through 5 produce a filter: a value of 3 yields a
            // one-element array holding the text SelfHolder4272.dvpw gives for it, while 1 or 6
            // yields an empty array.
            return (int)geometryType >= 2 && (int)geometryType < 6
                ? new[] { SelfHolder4272.dvpw(typeof(GeometryType), geometryType) }
                : Array.Empty<string>();
        }
    }
}

public sealed class FieldsGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 59280) };

    public FieldsGpParameter(FieldSelector parameter)
        : base(parameter)
    {
    }

    public FieldsGpParameter(FieldListParameter parameter)
        : base(parameter)
    {
        // Property initializers run before the base constructor and this body runs after it, so
        // this assignment replaces the default data type whenever the adapter wraps a
        // FieldListParameter.
        DataType = new[] { StringResourceDecoder.Decrypt("", 61242) };
    }

    /// <summary>
    /// Each value from StaticHolder047.cwbe is turned into text against the FieldType enum type;
    /// objects that are not FieldFilterBase give an empty array rather than the base Filter.
    /// </summary>
    public override string[] Filter =>
        SelfHolder406.fjyt(this) is not FieldFilterBase p
            ? Array.Empty<string>()
            : StaticHolder047.cwbe(p).Select(x => SelfHolder4272.dvpw(typeof(FieldType), x))
                .ToArray();
}

public sealed class FileGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = { StringResourceDecoder.Decrypt("", 60594) };

    public FileGpParameter(OutputFileParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// Flattens the per-item sequences from ColumnValuesProvider.cuxo and keeps only entries
    /// accepted by SingletonHolder2225.cnwx against a decoded string; a non-matching object defers
    /// to the base Filter.
    /// </summary>
    public override string[] Filter =>
        SelfHolder406.fjyt(this) is not OutputFileParameter p
            ? base.Filter
            : vul.droy(p).SelectMany(x => ColumnValuesProvider.cuxo(x))
                .Where(x => SingletonHolder2225.cnwx(x, StringResourceDecoder.Decrypt("", 58511)))
                .ToArray();
}

[DebuggerDisplay("{GetType().Name} - ValueAsText = {ValueAsText}")]
public abstract class GpParameterBase : IGPParameter
{
    private readonly IParameter _parameter;

    /// <summary>
    /// Stores the wrapped parameter, which stays fixed for the adapter's lifetime, then makes one
    /// cnqf call with decoded text combined with the parameter's name.
    /// </summary>
    protected GpParameterBase(IParameter parameter)
    {
        _parameter = parameter;

        SingletonHolder1355.cnqf(SingletonHolder1515.cnrl(StringResourceDecoder.Decrypt("", 57719), InstanceHolder1339.cthq(parameter)), Array.Empty<object>());
    }

    public IParameter ToolParameter => _parameter;

    public string Name => InstanceHolder1339.cthq(_parameter);

    public string DisplayName => InstanceHolder4647.cstc(_parameter);

    public string Description => DescriptionProvider.GetDescription(_parameter);

    public string Tooltip => DefaultTooltipProvider.cumq(_parameter);

    public string Label => CustomLabelProvider.GetLabel(_parameter);

    public string Direction => SelfHolder4272.dvpw(
        typeof(ParameterDirection), InstanceHolder4338.cues(_parameter));

    private bool? _enabled;

    /// <summary>
    /// A value set through the protected setter overrides the parameter's own flag; while _enabled
    /// is still null, each read falls back to InstanceHolder4348.cueu.
    /// </summary>
    public bool Enabled { get => _enabled ?? InstanceHolder4348.cueu(_parameter); protected set => _enabled = value; }

    public string ParamType => SelfHolder4272.dvpw(
        typeof(ParameterType), InstanceHolder4477.csru(_parameter));

    public bool IsMultiValue { get; set; }

    public string Category { get; set; }

    public abstract string[] DataType { get; }

    /// <summary>
    /// Columns and FilterTypes default to empty arrays, and FilterType defaults to null, unless a
    /// subclass overrides them.
    /// </summary>
    public virtual string[][] Columns { get; } = Array.Empty<string[]>();

    public string[] Dependencies
    {
        get
        {
            SingletonHolder1355.cnqf(
                StringResourceDecoder.Decrypt("", 58722), Array.Empty<object>());

            // Each dependency is reported by name, using the same cthq call that produces Name, so
            // the results can be matched against other adapters' Name values.
            return kpi.cvim(_parameter).Select(x => InstanceHolder1339.cthq(x)).ToArray();
        }
    }

    public virtual string[] FilterTypes { get; } = Array.Empty<string>();

    public virtual string FilterType
    {
        get;
    }

    public virtual string[] Filter
    {
        get
        {
            SingletonHolder1355.cnqf(
                StringResourceDecoder.Decrypt("", 60383), Array.Empty<object>());

            // Only field-selection parameters contribute values; Select(x => x).ToArray() copies
            // them into a new array on each read.
            return _parameter is not IFieldSelectionParameter f
                ? Array.Empty<string>()
                : SelfHolder411.fjzd(f).Select(x => x).ToArray();
        }
    }

    public virtual string[][] Filters
    {
        get
        {
            SingletonHolder1355.cnqf(
                StringResourceDecoder.Decrypt("", 58791), Array.Empty<object>());

            // The base adapter always reports no filter groups, after the same kind of cnqf call
            // the other getters make.
            return Array.Empty<string[]>();
        }
    }

    public string ValueAsText
    {
        get => InstanceHolder05610.ctbs(_parameter);
        set
        {
        }
    }

    /// <summary>
    /// HasError is computed, not stored: it is true when SingletonHolder2215.cnwv rejects the value
    /// from SelfHolder412.fjzf(this). HasWarning follows the same pattern with SelfHolder413.fjzh.
    /// </summary>
    public bool HasError => !SingletonHolder2215.cnwv(SelfHolder412.fjzf(this));

    public string Error { get; set; }

    public bool HasWarning => !SingletonHolder2215.cnwv(SelfHolder413.fjzh(this));

    public string Warning { get; set; }
}
