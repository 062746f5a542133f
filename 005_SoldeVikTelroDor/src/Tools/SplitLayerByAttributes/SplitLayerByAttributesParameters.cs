/*
 * Holds the settings for splitting a layer by attribute values as public mutable fields, adding
 * output naming, geometry and split-field choices to the inherited feature conversion parameters.
 */
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.SplitLayerByAttributes
{
    public sealed class SplitLayerByAttributesParameters : FeatureConversionParameters
    {
        public GeometryType OutputGeometryType;
        public string OutputNameTemplate;
        public List<string> FieldsToSplit;
        public DatasetNamePostfixType PostfixType;
        public SplitByAttributesOutputType OutputType;
    }
}
