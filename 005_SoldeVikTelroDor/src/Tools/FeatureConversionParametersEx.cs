/*
 * Holds settings for copying a displayed table or layer into a new dataset: the input table and
 * whether to honour its selection, the output names and geodatabase location, the spatial
 * reference and an optional id field. Every member is a plain settable property except
 * OutputStorageName, which is recomputed on each read from OutputGeodatabasePath and
 * OutputFeatureDatasetName, so it always reflects their current values. The class is abstract and
 * keeps no other state.
 */
using System.IO;

using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools
{
    /// <summary>
    /// Feature conversion parameters.
    /// </summary>
    public abstract class FeatureConversionParametersEx
    {
        /// <summary>
        /// Gets or sets the feature layer input.
        /// </summary>
        /// <value>
        /// The feature layer input.
        /// </value>
        public IDisplayTable? InputTable { get; set; }

        /// <summary>
        /// Gets or sets whether to use input features (as identified by the <see cref="InputTable"/> property) selection (if selection exists).
        /// </summary>
        /// <value>
        ///   <c>true</c> if use input features selection; otherwise, <c>false</c>.
        /// </value>
        public bool UseInputTableSelection { get; set; }

        /// <summary>
        /// Gets or sets output dataset name.
        /// </summary>
        /// <value>
        /// Output dataset name.
        /// </value>
        public string? OutputDatasetName { get; set; }

        /// <summary>
        /// Gets or sets the output feature dataset name.
        /// </summary>
        /// <value>
        /// The output feature dataset name.
        /// </value>
        public string? OutputFeatureDatasetName { get; set; }

        /// <summary>
        /// Gets or sets the output geodatabase path.
        /// </summary>
        /// <value>
        /// The output geodatabase path.
        /// </value>
        public string? OutputGeodatabasePath { get; set; }

        /// <summary>
        /// Gets the output storage name.
        /// </summary>
        public string? OutputStorageName
        {
            // Nothing is cached, so changing either source property changes the next result.
            get
            {
                // Without a geodatabase path there is no storage location, so only this property
                // decides between a path and null.
                if (OutputGeodatabasePath != null)
                {
                    // Appends the feature dataset name as a child of the geodatabase path, for
                    // example "C:\data\out.gdb" and "Roads" give "C:\data\out.gdb\Roads".
                    return Path.Combine(OutputGeodatabasePath, OutputFeatureDatasetName ?? string.Empty);
                }
                // The feature dataset name alone is not enough to form a location.
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the output spatial reference.
        /// </summary>
        /// <value>
        /// The output spatial reference.
        /// </value>
        public SpatialReference? OutputSpatialReference { get; set; }

        /// <summary>
        /// Gets or sets whether an id field (i.e. objectid, rid, fid) will be added to output dataset.
        /// </summary>
        /// <value>
        ///   <c>true</c> if add an id field; otherwise, <c>false</c>.
        /// </value>
        public bool AddIdField { get; set; }

        /// <summary>
        /// Gets or sets the name of the id field in output dataset.
        /// </summary>
        /// <value>
        /// The name of the id field.
        /// </value>
        public string? IdFieldName { get; set; }
    }
}
