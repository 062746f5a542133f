/*
 * Groups features by configured fields and a distance tolerance. ValidateAsync copies each group
 * field that exists in the source onto the output feature class and records its source index in
 * ObjectIds. CreateGroupingOptions later reads that same ObjectIds list, together with the
 * source's field indexes, spatial reference and tolerance. The tolerance is either folded into the
 * spatial reference or returned as a plain length. It is converted to the reference's unit only
 * when both units share a unit type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SpatialOperationBase<T> : FeatureImporter<T> where T : GroupingSettings
    {
        public SpatialOperationBase(
            GeometryType geometryType, T converterFields) :
            base(geometryType, converterFields)
        {
        }

        protected virtual int Priority => 3;

        /// <summary>
        /// Unknown spatial references are accepted, and the tolerance handling below has a separate
        /// branch for them.
        /// </summary>
        public override Boolean RequiresSpatialReference => false;

        protected override async Task ValidateAsync(
            ICancelTracker cancelTracker)
        {
            // Base validation runs before any field is added to the output.
            await base.ValidateAsync(cancelTracker);

            var fieldNames = Source.GroupFieldNames;
            if (fieldNames != null && fieldNames.Any())
            {
                var featureSource = Source.FeatureSource;
                foreach (var fieldValueName in fieldNames)
                {
                    var index = featureSource.FindField(fieldValueName);
                    // Names the source does not contain are skipped rather than failing
                    // validation.
                    if (index < 0)
                    {
                        continue;
                    }

                    var fieldDescriptor = FieldDescriptor.Create(featureSource.GetField(index));
                    // Only indexes whose field AddField reports as added go into ObjectIds, so
                    // ObjectIds can hold fewer entries than there are configured names.
                    if (await AddField(OutputName, FeatureClass, fieldDescriptor))
                    {
                        ObjectIds.Add(index);
                    }
                }
            }
        }

        /// <summary>
        /// With applyDistanceToSpatialReference true, the tolerance is passed through
        /// WithFalseNorthing and Length is 0. With false, the source's spatial reference is kept
        /// and the tolerance comes back in Length instead.
        /// </summary>
        protected virtual GroupingOptions CreateGroupingOptions(Boolean applyDistanceToSpatialReference = true)
        {
            var featureSource = Source.FeatureSource;
            var fd_extraFieldIndexes = new List<int>();
            var list_param_fieldNames = Source.GroupFieldNames;
            if (list_param_fieldNames != null && list_param_fieldNames.Any())
            {
                foreach (var fieldName in list_param_fieldNames)
                {
                    var index = featureSource.FindField(fieldName);
                    if (index < 0)
                    {
                        continue;
                    }

                    fd_extraFieldIndexes.Add(index);
                }
            }

            var spatialReference = featureSource.SpatialReference;
            if (applyDistanceToSpatialReference && Source.Tolerance.HasValue)
            {
                var distance = Source.Tolerance.Value;
                // An unknown reference has no unit to convert into, so the raw tolerance value is
                // used.
                if (spatialReference.IsUnknown)
                {
                    spatialReference = spatialReference.WithFalseNorthing(distance);
                }
                else
                {
                    var distanceUnit = Source.Tolerance.Units;
                    if (distanceUnit != null)
                    {
                        var spatialReferenceUnit = spatialReference.Unit;
                        UnitType? spatialReferenceUnitType = spatialReferenceUnit?.UnitType;
                        // When the unit types differ, or either unit is missing, the reference is
                        // left unchanged and the tolerance is not applied.
                        if (spatialReferenceUnitType == distanceUnit.UnitType)
                        {
                            var convertedDistance =
                                GeometryHelpers.ConvertDistance(distance, distanceUnit, spatialReferenceUnit);
                            spatialReference = spatialReference.WithFalseNorthing(convertedDistance);
                        }
                    }
                }
            }

            var result = new GroupingOptions
            {
                FieldIndexes = fd_extraFieldIndexes,
                FieldNames = Source.GroupFieldNames?.ToArray(),
                ObjectIds = ObjectIds,
                ValueField = Source.UseOrderField ? Source.OrderFieldName : null,
                SpatialReference = spatialReference,
                Length = applyDistanceToSpatialReference
                    ? 0d
                    : GetDistanceInSpatialReferenceUnits(Source.Tolerance, spatialReference)
            };

            return result;
        }

        /// <summary>
        /// Returns 0 for a null distance. Returns the raw value when units are missing, the
        /// reference is unknown or the unit types differ, so only matching unit types are
        /// converted. For example, a tolerance of 5 with an unknown reference returns 5.
        /// </summary>
        private double GetDistanceInSpatialReferenceUnits(Distance distance, SpatialReference spatialReference)
        {
            if (distance == null)
            {
                return 0d;
            }

            var value = distance.Value;
            var distanceUnit = distance.Units;
            if (distanceUnit == null || spatialReference.IsUnknown)
            {
                return value;
            }

            var spatialReferenceUnit = spatialReference.Unit;
            UnitType? spatialReferenceUnitType = spatialReferenceUnit?.UnitType;
            if (spatialReferenceUnitType == distanceUnit.UnitType)
            {
                return GeometryHelpers.ConvertDistance(value, distanceUnit, spatialReferenceUnit);
            }

            return value;
        }
    }
}
