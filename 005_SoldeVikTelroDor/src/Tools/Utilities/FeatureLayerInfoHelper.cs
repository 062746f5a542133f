/*
 * Describes a feature layer's underlying feature class as label/value pairs for display. Name and
 * GeometryType each query the layer's feature class directly. Info gathers their non-empty results
 * under the localized resource labels. InfoAsync evaluates Info inside QueuedTask.Run and turns
 * the pairs into a dictionary keyed by label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Tools.Utilities
{
    public sealed class FeatureLayerInfoHelper : IDatasetInfo
    {
        private readonly FeatureLayer featureLayer;

        public static string NamePropertyName
        {
            get { return Properties.Resources.TableOfContents_XLayerName; }
        }

        public static string GeometryTypePropertyName
        {
            get { return Properties.Resources.ShapeType; }
        }

        public FeatureLayerInfoHelper(FeatureLayer featureLayer)
        {
            this.featureLayer = featureLayer;
        }

        public string Name
        {
            get
            {
                // Any exception from fetching the feature class or its name is swallowed and an
                // empty string is returned, so Info simply leaves the name entry out.
                try
                {
                    return featureLayer.GetFeatureClass().GetName() ?? string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string GeometryType
        {
            get
            {
                var featureClass = featureLayer.GetFeatureClass();
                // A missing feature class gives null, which Info treats like an empty value;
                // exceptions from the definition calls below are not caught here.
                if (featureClass == null)
                    return null;

                var fcDefinition = featureClass.GetDefinition();
                var shapeType = fcDefinition.GetShapeType();

                // The Z flag is dropped for multipatch shapes, and TrimEnd removes the separator
                // when no flag applies: Polygon with Z and M gives "Polygon ZM", Polyline with
                // only M gives "Polyline M", and a plain Point gives "Point".
                return string.Concat(shapeType.ToString(), " ",
                        fcDefinition.HasZ() && shapeType != ArcGIS.Core.Geometry.GeometryType.Multipatch ? "Z" : string.Empty,
                        fcDefinition.HasM() ? "M" : string.Empty)
                    .TrimEnd();
            }
        }

        public IEnumerable<Tuple<string, string>> Info
        {
            get
            {
                var name = Name;
                if (!string.IsNullOrEmpty(name))
                    yield return Tuple.Create(NamePropertyName, name);

                var geometryType = GeometryType;
                if (!string.IsNullOrEmpty(geometryType))
                    yield return Tuple.Create(GeometryTypePropertyName, geometryType);
            }
        }

        public IAsyncValue<Dictionary<string, string>> InfoAsync
        {
            get
            {
                return AsyncValue.CreateAsyncValue(async () =>
                {
                    // Info calls GetFeatureClass and GetDefinition, so it is enumerated inside
                    // QueuedTask.Run rather than on the calling thread.
                    return await QueuedTask.Run(() => Info.ToDictionary(x => x.Item1, x => x.Item2));
                }, false);
            }
        }
    }
}
