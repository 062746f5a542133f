/*
 * Holds a dataset name, its feature dataset and a source and target field name, which
 * RandomSamplingSettings inherits.
 */
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal class SourceDataset
    {
        public string DatasetName { get; set; }
        public FeatureDataset Dataset { get; set; }
        public string SourceField { get; set; }
        public string TargetField { get; set; }
    }
}
