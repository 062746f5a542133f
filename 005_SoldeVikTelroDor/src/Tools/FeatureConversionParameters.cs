using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools
{
    /// <summary>
    /// Feature conversion parameters.
    /// </summary>
    public abstract class FeatureConversionParameters
    {
        /// <summary>
        /// Gets or sets the feature layer input.
        /// </summary>
        /// <value>
        /// The feature layer input.
        /// </value>
        public FeatureLayer? InputLayer { get; set; }

        /// <summary>
        /// Gets or sets whether to use input features (as identified by the <see cref="InputLayer"/> property) selection (if selection exists).
        /// </summary>
        /// <value>
        ///   <c>true</c> if use input features selection; otherwise, <c>false</c>.
        /// </value>
        public bool UseInputLayerSelection { get; set; }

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
