/*
 * Computes a length for each line feature, scales it by a factor and writes it into a length
 * field. CreateProcessor rejects input whose geometry type, as obtained from this operation, is
 * not Polyline, and otherwise returns the processor built from this operation. The nested
 * FeatureLengthWriter measures each geometry geodesically or planarly according to its measurement
 * type and stores the result. LengthFieldFilter compares a value derived from a field's name with
 * one derived from its owner.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Outputs the lengths of line geometry to the attributes.</summary>
    internal sealed class LengthBuffer : UnitConvertibleBase
    {
        private string lengthFieldName;

        public LengthBuffer(FeatureSource source, bool bClosedEditTask) : base(source, bClosedEditTask)
        { }

        public string LengthFieldName
        {
            get { return this.lengthFieldName; }
            set { this.lengthFieldName = value; }
        }

        protected override FeatureOperation.FeatureProcessor CreateProcessor(ICancelTracker cancelTracker)
        {
            // Any geometry type other than Polyline throws before a processor exists, so no
            // feature is touched.
            if (SingletonHolder47411.dyss(InstanceHolder335.ebhq(this)) != GeometryType.Polyline)
                throw StaticInstanceHolder340.cqvu(StringResourceDecoder.Decrypt("", 57685));
            return ajlb.esvt(this);
        }

        /// <summary>Iterates the line features and writes the lengths to the feature class.</summary>
        private sealed class FeatureLengthWriter : UnitConvertibleBase.FieldValueConverter
        {
            /// <summary>
            /// Multiplier applied to the measured length in both measurement branches.
            /// </summary>
            private readonly double factor;
            /// <summary>
            /// When null, the length is still computed but nothing is written to the feature.
            /// </summary>
            private readonly ArcGIS.Core.Data.Field lengthField;
            private readonly LengthMeasurementType measurementType;
            private readonly ArcGIS.Core.Geometry.LinearUnit linearUnit;

            protected override string DoDescription(long count) => SingletonHolder3315.cofi(InstanceHolder1795.esvx(), count);

            protected override void ApplyGeometry(Feature feature, int index, Geometry geometry)
            {
                double num = default;
                RowFieldReader.dspo(feature);
                // Geodesic measures any geometry, while Planar measures only a Polyline. A
                // non-polyline geometry or any other measurement type leaves num at 0, and that 0
                // is still written. Example: a planar length of 250 with factor 0.001 gives 0.25.
                switch (measurementType)
                {
                    case LengthMeasurementType.Geodesic:
                        num = InstanceHolder0815.esof(InstanceHolder26211.dtqk(), geometry) * factor;
                        break;
                    case LengthMeasurementType.Planar:
                        ArcGIS.Core.Geometry.Polyline polyline = geometry as ArcGIS.Core.Geometry.Polyline;
                        if (polyline != null)
                        {
                            num = factor * InstanceHolder34911.dtxc(polyline);
                        }
                        break;
                }
                if (lengthField != null)
                {
                    InstanceHolder372.ebkm(feature, FieldNameFactory.drse(lengthField), InstanceHolder0825.esoh(this, num, lengthField));
                }
            }

            internal sealed class LengthFieldFilter
            {
                public LengthBuffer owner;

                /// <summary>
                /// owner must be assigned before this is called, because its value is half of the
                /// comparison.
                /// </summary>
                internal bool MatchesLengthField(ArcGIS.Core.Data.Field field) => SingletonHolder2835.cobp(FieldNameFactory.drse(field), InstanceHolder1805.esvz(owner));
            }
        }
    }
}
