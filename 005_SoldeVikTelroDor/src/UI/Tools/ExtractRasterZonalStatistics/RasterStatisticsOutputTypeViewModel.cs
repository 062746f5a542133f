/*
 * Backs the output page of the zonal statistics tool, where the user picks an output type. When
 * that type is NewTable, the page also asks for a target table and a zone ID field through two
 * child selectors. Error, Warning and Complete include the child view models only in that NewTable
 * case. Statistics change subscriptions are passed straight on to both children.
 */
using System;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.AlignPolygons;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExtractRasterZonalStatistics;

public sealed class RasterStatisticsOutputTypeViewModel : ParameterPageViewModel
{
    private readonly EnumValueParameter<RasterStatisticsOutputType> _outputTypeParameter;
    private readonly IFieldParameter _zoneIdFieldParameter;

    public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
    {
        // Nothing is stored here. Each handler goes onto both child view models, so a handler
        // attached here hears from either selector.
        add
        {
            OutputTableViewModel.StatisticsPropertyChanged += value;
            ZoneIdFieldViewModel.StatisticsPropertyChanged += value;
        }

        // Removal mirrors add, so a handler must be removed through this event to be detached from
        // both children.
        remove
        {
            OutputTableViewModel.StatisticsPropertyChanged -= value;
            ZoneIdFieldViewModel.StatisticsPropertyChanged -= value;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public RasterStatisticsOutputTypeViewModel(IMapHolder mapSource,
                                         EnumValueParameter<RasterStatisticsOutputType> outputTypeParameter,
                                         IDatasetSource outputTableParameter,
                                         IFieldParameter zoneIdFieldParameter,
                                         string toolName) : base([outputTableParameter, zoneIdFieldParameter, outputTypeParameter])
    {
        _outputTypeParameter = outputTypeParameter;
        _zoneIdFieldParameter = zoneIdFieldParameter;

        // The tool name is passed on to the table selector together with the output table
        // parameter.
        OutputTableViewModel = new DataSourceSelectorViewModel(outputTableParameter, toolName);

        AddSubPage(OutputTableViewModel);

        // The zone ID selector tags its notifications with ZoneIdFieldsChangedBy, so listeners can
        // tell them apart from table changes.
        ZoneIdFieldViewModel = new FieldsSelectorViewModel(zoneIdFieldParameter)
        {
            ChangedByStatisticsProperty = StatisticsPropertyType.ZoneIdFieldsChangedBy
        };

        AddSubPage(ZoneIdFieldViewModel);
    }

    public override string Error
    {
        get
        {
            // Starts from the base page error alone. The child errors are added below only when a
            // new table is the output.
            var errors = ObjectExtensions.ToSingleSequence(base.Error);

            if (OutputType == RasterStatisticsOutputType.NewTable)
                errors = errors.Concat([OutputTableViewModel.Error,
                                        ZoneIdFieldViewModel.Error]);

            // Drops null or empty messages and repeats before joining. For example, a base error
            // "A", a table error "" and a field error "A" give just "A".
            return string.Join(Environment.NewLine,
                               errors.Where(e => !string.IsNullOrEmpty(e)).Distinct());
        }
    }
    /// <summary>
    /// For NewTable, only the table selector's warning is shown, and the base warning is skipped.
    /// </summary>
    public override string Warning => OutputType == RasterStatisticsOutputType.NewTable ?
                                       OutputTableViewModel.Warning :
                                       base.Warning;

    /// <summary>
    /// The base page must be complete. For NewTable, both the table selector and the zone field
    /// selector must also be complete.
    /// </summary>
    public override bool Complete => base.Complete &&
                                     (OutputType != RasterStatisticsOutputType.NewTable ||
                                      (OutputTableViewModel.Complete &&
                                       ZoneIdFieldViewModel.Complete));

    public RasterStatisticsOutputType OutputType
    {
        // The value is read from and written to the shared enum parameter, so the page holds no
        // copy of its own.
        get => _outputTypeParameter.Value;

        set
        {
            // The changing and changed notifications surround the write, so observers see both the
            // old value and the new one.
            OnPropertyChanging();

            _outputTypeParameter.Value = value;

            OnPropertyChanged();
        }
    }

    public DataSourceSelectorViewModel OutputTableViewModel { get; }
    public FieldsSelectorViewModel ZoneIdFieldViewModel { get; }
}
