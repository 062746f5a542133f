/*
 * Wraps tool parameters as geoprocessing parameters, each reporting the layer data type names it
 * accepts and a filter list, with the wrapped parameter passed to the base class. The
 * feature-layer-and-raster wrapper accepts feature and raster layers with an empty filter. The
 * feature-layer wrapper derives its filter from the parameter's geometry types.
 */
using System.Linq;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing
{
    public sealed class FeatureLayerAndRasterDatasetGpParameter : GpParameterBase
    {
        private readonly string[] _dataType = {"GPFeatureLayer", "GPRasterLayer"};
        private readonly string[] _filter = new string[0];

        public FeatureLayerAndRasterDatasetGpParameter(FeatureLayerAndRasterDatasetParameter parameter)
            : base(parameter)
        {
        }

        public FeatureLayerAndRasterDatasetGpParameter(MultipleDataSourceParameter parameter)
            : base(parameter)
        {
            // A multiple-data-source parameter is exposed as a multi-value input. The
            // feature-layer parameter constructor leaves this flag untouched.
            UseMultiValue = true;
        }

        public override string[] DataType => _dataType;
        public override string[] Filter => _filter;
    }

    public sealed class FeatureLayerGpParameter : GpParameterBase
    {
        private readonly string[] _dataType = {"GPFeatureLayer"};

        public FeatureLayerGpParameter(FeatureLayerParameter parameter)
            : base(parameter)
        {
        }

        public override string[] DataType => _dataType;

        public override string[] Filter
        {
            get
            {
                // If the wrapped parameter is not a FeatureLayerParameter, the base filter is
                // used.
                if (!(Parameter is FeatureLayerParameter parameter))
                    return base.Filter;
                // Each geometry type except MultiPatch becomes its enum name. For example, the
                // types MultiPatch plus one other type give a one-entry filter.
                return parameter.GeometryTypes
                    .Where(x => x != Objects.Geometry.GeometryType.MultiPatch)
                    .Select(x => x.ToString())
                    .ToArray();
            }
        }
    }
}
