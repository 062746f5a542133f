/*
 * Calculates length and area measurements for polygon features and writes them into chosen fields.
 * AreaCalculator2 holds the target field names and a US survey feet flag, and its CreateProcessor
 * returns a MeasurementFieldWriter only when the source geometry is polygon. For each feature, the
 * writer's ApplyGeometry measures the shape either geodesically or planarly and writes the
 * converted values into the fields it holds. DoDescription builds the progress text from which of
 * those fields are present.
 */
using System;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class AreaCalculator2 : UnitConvertibleBase
    {
        private string? lengthFieldName;

        private string? areaFieldName;

        private string? acresFieldName;

        private string? hectaresFieldName;

        private bool useUsSurveyFeet;

        public string? LengthFieldName
        {
            get
            {
                return lengthFieldName;
            }
            set
            {
                lengthFieldName = value;
            }
        }

        public string? AreaFieldName
        {
            get
            {
                return areaFieldName;
            }
            set
            {
                areaFieldName = value;
            }
        }

        public string? AcresFieldName
        {
            get
            {
                return acresFieldName;
            }
            set
            {
                acresFieldName = value;
            }
        }

        public string? HectaresFieldName
        {
            get
            {
                return hectaresFieldName;
            }
            set
            {
                hectaresFieldName = value;
            }
        }

        public bool UseUsSurveyFeet
        {
            get
            {
                return useUsSurveyFeet;
            }
            set
            {
                useUsSurveyFeet = value;
            }
        }

        public AreaCalculator2(FeatureSource workspace, bool useBackgroundMode) : base(workspace, useBackgroundMode)
        {
        }

        /// <summary>
        /// A source whose geometry is not polygon fails here with InvalidOperationException, before
        /// any writer is created.
        /// </summary>
        protected override FeatureOperation.FeatureProcessor CreateProcessor(SoldeVik.TelroDor.Core.ICancelTracker cancelTracker)
        {
            if (Source.GeometryType != GeometryType.Polygon)
            {
                throw new InvalidOperationException(StringResourceDecoder.Decrypt("", 59165));
            }
            return new MeasurementFieldWriter(this);
        }

        private sealed partial class MeasurementFieldWriter : UnitConvertibleBase.FieldValueConverter
        {
            /// <summary>
            /// The conversion constants are square meters per unit, so area in square meters is
            /// divided by them.
            /// </summary>
            private const double HectareSquareMeters = 10000d;

            private const double AcreSquareMeters = 4046.8564224;

            /// <summary>
            /// This is the US survey acre, slightly larger than the international acre above.
            /// </summary>
            private const double UsSurveyAcreSquareMeters = 4046.872609874252;

            private readonly double lengthFactor;

            private readonly double areaFactor;

            private readonly double acresFactor;

            private readonly double hectaresFactor;

            private readonly ArcGIS.Core.Data.Field? lengthField;

            private readonly ArcGIS.Core.Data.Field? areaField;

            private readonly ArcGIS.Core.Data.Field? acresField;

            private readonly ArcGIS.Core.Data.Field? hectaresField;

            /// <summary>
            /// When this is Geodesic, both length and area are taken from GeometryEngine; planar
            /// area is written only when it is Planar.
            /// </summary>
            private readonly SoldeVik.TelroDor.Enums.LengthMeasurementType measurementType;

            /// <summary>
            /// In the geodesic path, this selects which acre size divides the square meters.
            /// </summary>
            private readonly bool useUsSurveyFeet;

            private readonly ArcGIS.Core.Geometry.LinearUnit? lengthUnit;

            /// <summary>
            /// The text reflects which fields are present: length and area together, length only,
            /// or any of area, acres and hectares. With no measurement field it falls back to the
            /// base description.
            /// </summary>
            protected override string? DoDescription(long featureCount)
            {
                var hasAreaFields = areaField != null || acresField != null || hectaresField != null;
                if (lengthField != null && hasAreaFields)
                {
                    return string.Format(Resources.CalculateLengthAndAreaDescription, featureCount);
                }
                if (lengthField != null)
                {
                    return string.Format(Resources.CalculateLengthDescription, featureCount);
                }
                if (hasAreaFields)
                {
                    return string.Format(Resources.CalculateAreaDescription, featureCount);
                }
                return base.DoDescription(featureCount);
            }

            protected override void ApplyGeometry(ArcGIS.Core.Data.Feature feature, int index, ArcGIS.Core.Geometry.Geometry? shape)
            {
                var geodesic = measurementType == SoldeVik.TelroDor.Enums.LengthMeasurementType.Geodesic;

                if (lengthField != null)
                {
                    // Length stays 0 when measurement is not geodesic and the shape is not a
                    // Multipart.
                    var length = 0d;
                    if (geodesic)
                    {
                        length = GeometryEngine.Instance.GeodesicLength(shape);
                    }
                    else if (shape is Multipart measuredShape)
                    {
                        // A planar length is the shape's length in its own units scaled by
                        // lengthFactor.
                        length = lengthFactor * measuredShape.Length;
                    }
                    // The value passes through ToFieldValue together with the target field before
                    // it is stored.
                    feature[lengthField.Name] = ToFieldValue(length, lengthField);
                }

                // When only a length field is set, the area work is skipped entirely.
                if (areaField == null && acresField == null && hectaresField == null)
                {
                    return;
                }

                var area = 0d;
                if (geodesic)
                {
                    var squareMeters = 0d;
                    var spatialReference = shape!.SpatialReference;
                    // Both branches leave area and squareMeters equal to the GeodesicArea result.
                    if (spatialReference != null && spatialReference.IsProjected)
                    {
                        area = GeometryEngine.Instance.GeodesicArea(shape);
                        squareMeters = area;
                    }
                    else
                    {
                        area = squareMeters = GeometryEngine.Instance.GeodesicArea(shape);
                    }

                    if (acresField != null)
                    {
                        // For example, 40468.564224 square meters divided by 4046.8564224 gives 10
                        // international acres.
                        feature[acresField.Name] = ToFieldValue(squareMeters / (useUsSurveyFeet ? UsSurveyAcreSquareMeters : AcreSquareMeters), acresField);
                    }

                    if (hectaresField != null)
                    {
                        // For example, 25000 square meters divided by 10000 gives 2.5 hectares.
                        feature[hectaresField.Name] = ToFieldValue(squareMeters / HectareSquareMeters, hectaresField);
                    }

                    if (areaField != null)
                    {
                        // The area field receives the geodesic result unscaled, while acres and
                        // hectares are divided from the same value.
                        feature[areaField.Name] = ToFieldValue(area, areaField);
                    }
                    // Returning here keeps the planar factors below from being applied to a
                    // geodesic result.
                    return;
                }

                // Any measurement type other than Geodesic or Planar writes no area fields, though
                // a length may already have been written.
                if (measurementType != SoldeVik.TelroDor.Enums.LengthMeasurementType.Planar)
                {
                    return;
                }

                if (shape is Multipart multipart)
                {
                    // Area stays 0 for a shape that is not a Multipart, so each area field then
                    // receives 0.
                    area = multipart.Area;
                }

                if (acresField != null)
                {
                    // Planar acres, hectares and area are the shape's native area times their
                    // factors, so one measured value feeds all three fields.
                    feature[acresField.Name] = ToFieldValue(area * acresFactor, acresField);
                }

                if (hectaresField != null)
                {
                    feature[hectaresField.Name] = ToFieldValue(area * hectaresFactor, hectaresField);
                }

                if (areaField != null)
                {
                    feature[areaField.Name] = ToFieldValue(area * areaFactor, areaField);
                }
            }
        }
    }
}
