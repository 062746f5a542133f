/*
 * Runs polygon alignment for one source. It configures a PolygonFeatureTable from the parameters'
 * data source, selection setting, output spatial reference and tolerance. It then executes the
 * table inside a single edit operation on the target feature class and copies the table's geometry
 * flags into its own properties.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignPolygonsOperation : FeatureImporter<AlignmentParameters2>
    {
        public bool MetNullGeometry { get; private set; }

        public bool MetEmptyGeometry { get; private set; }

        public AlignPolygonsOperation(AlignmentParameters2 info) : base(GeometryType.Polygon, info)
        {

        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            var table = new PolygonFeatureTable(this.Source.FeatureSource, this.Source.UseSelection, null)
            {
                FeatureClass = this.FeatureClass,
                ObjectIds = this.ObjectIds,
                OutputSpatialReference = this.Source.OutputSpatialReference,
                Tolerance = this.Source.Tolerance
            };

            var operation = this.CreateEditOperation("Extract Polygon Features");
            operation.Callback(context => table.Execute(cancelTracker, null), this.FeatureClass);
            await operation.ExecuteAsync().EnsureSucceeded(true);

            // The flags are read only after the awaited edit operation, so they cover every row
            // the callback handled. The table's invalid-geometry flag is what MetEmptyGeometry
            // reports.
            this.MetNullGeometry = table.MetNullGeometry;
            this.MetEmptyGeometry = table.MetInvalidGeometry;
        }
    }
}
