/*
 * Derives the geoprocessing data types and filter for an input data source from its selection
 * state. Each dataset-type flag that is set adds one data-type string, so a combined flag set
 * yields several entries. Filter starts empty and can be set by the feature-class branch and then
 * by the file branch. The file branch runs later, so when both apply, its zip-extension list
 * replaces the geometry list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing;

public class InputDataSourceGpParameter : GpParameterBase
{
    public override string[] DataType { get; }

    public override string[] Filter { get; } = new string[0];

    public InputDataSourceGpParameter(IDataSourceCollection2 parameter)
        : base(parameter)
    {
        DatasetOptions datasetOptions = parameter.SelectionState;
        XtDatasetType xtDatasetType = datasetOptions.DatasetType;
        var dataTypeStingsList = new List<string>();

        // A layer type is added only for feature classes that exclude tables, so FeatureClass with
        // Table yields just GPTableView from the next check. Example: FeatureClass alone with
        // geometry types Point and Polygon gives DataType [GPFeatureLayer] and Filter [Point,
        // Polygon].
        if (xtDatasetType.HasFlag(XtDatasetType.FeatureClass) && !xtDatasetType.HasFlag(XtDatasetType.Table))
        {
            dataTypeStingsList.Add("GPFeatureLayer");
            IReadOnlyList<GeometryType> geometryTypes = datasetOptions.GeometryTypes;
            if (geometryTypes != null)
            {
                // Only the four listed geometry kinds survive, named by their enum member names;
                // any other kind is dropped.
                List<string> dataTypeStrings = (from x in geometryTypes
                where x is GeometryType.Point or GeometryType.Multipoint or GeometryType.Polyline or GeometryType.Polygon
                select Enum.GetName(typeof(GeometryType), x)).ToList();

                Filter = dataTypeStrings.ToArray();
            }
        }
        if (xtDatasetType.HasFlag(XtDatasetType.Table))
        {
            dataTypeStingsList.Add("GPTableView");
        }
        if (xtDatasetType.HasFlag(XtDatasetType.RasterDataset))
        {
            dataTypeStingsList.Add("GPRasterLayer");
        }
        if (xtDatasetType.HasFlag(XtDatasetType.File))
        {
            dataTypeStingsList.Add("DEFile");
            // Keeps every extension, across all file filters, whose text contains "Zip", matched
            // case-sensitively.
            IEnumerable<string> zipEntryFilter = (from x in datasetOptions.FileFilters
            from y in x.Extensions2
            where y.Contains("Zip")
            select y).ToArray();
            Filter = zipEntryFilter.ToArray();
        }

        DataType = dataTypeStingsList.ToArray();


        Enabled = parameter.Enabled;
    }
}
