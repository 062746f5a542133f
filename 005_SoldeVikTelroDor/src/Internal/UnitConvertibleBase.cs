/*
 * Supplies unit handling for feature operations that write measurements into fields. Callers set
 * SourceUnit, TargetUnit and MeasurementType. GetConversionFactor then reduces the unit pair to a
 * single multiplier from the units' ConversionFactor values, and the nested FieldValueConverter
 * gives processors ConvertValue to fit a double to a field's storage type. SourceUnit must be set
 * whenever TargetUnit is, otherwise the factor request throws.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Base class for outputting units to a feature class.</summary>
    internal abstract class UnitConvertibleBase : FeatureOperation
    {
        private ArcGIS.Core.Geometry.Unit sourceUnit;  // units
        private ArcGIS.Core.Geometry.Unit targetUnit;
        private SoldeVik.TelroDor.Enums.LengthMeasurementType measurementType;

        protected UnitConvertibleBase(FeatureSource source, bool bClosedEditTask) : base(source, bClosedEditTask)
        { }

        /// <summary>Gets or sets the units of the existing field values.</summary>
        public ArcGIS.Core.Geometry.Unit SourceUnit
        {
            get { return sourceUnit; }
            set { sourceUnit = value; }
        }

        /// <summary>Gets or sets the desired units.</summary>
        public ArcGIS.Core.Geometry.Unit TargetUnit
        {
            get { return targetUnit; }
            set { targetUnit = value; }
        }

        /// <summary>Gets or sets the method for measuring lengths: planar/geodesic.</summary>
        public SoldeVik.TelroDor.Enums.LengthMeasurementType MeasurementType
        {
            get { return measurementType; }
            set { measurementType = value; }
        }

        /// <summary>Gets the conversion factor to the output units.</summary>
        /// <returns>The conversion multiplier.</returns>
        public double GetConversionFactor()
        {
            // A missing source unit is accepted only when the target is also missing, giving an
            // identity factor of 1.0; a target without a source throws.
            if (SourceUnit == null)
            {
                if (TargetUnit == null)
                    return 1.0;
                throw StaticInstanceHolder340.cqvu(InstanceHolder1835.eswf());
            }
            ArcGIS.Core.Geometry.LinearUnit linearUnit1 = SourceUnit as ArcGIS.Core.Geometry.LinearUnit;
            ArcGIS.Core.Geometry.LinearUnit linearUnit2 = TargetUnit as ArcGIS.Core.Geometry.LinearUnit;
            // A linear source converts to a linear target by the ratio of ArcGIS ConversionFactor
            // values, which are meters per unit. A missing or angular target leaves values
            // unscaled at 1.0. Example: meters (1) to kilometers (1000) gives 0.001.
            if (linearUnit1 != null)
            {
                if (linearUnit2 == null)
                    return 1.0;
                return linearUnit1.ConversionFactor / linearUnit2.ConversionFactor;
            }
            ArcGIS.Core.Geometry.AngularUnit angularUnit1 = SourceUnit as ArcGIS.Core.Geometry.AngularUnit;
            ArcGIS.Core.Geometry.AngularUnit angularUnit2 = TargetUnit as ArcGIS.Core.Geometry.AngularUnit;
            // An angular source with an angular target uses the same ratio, and an angular source
            // with no target yields 1.0.
            if (angularUnit1 != null && linearUnit2 == null)
            {
                if (angularUnit2 == null)
                    return 1.0;
                return angularUnit1.ConversionFactor / angularUnit2.ConversionFactor;
            }
            // Only an angular source with a linear target reaches this test, so the factor is 1
            // divided by the target's ConversionFactor, for example 0.001 for kilometers.
            if (angularUnit1 != null)
            {
                if (linearUnit2 != null)
                    return 1.0 / linearUnit2.ConversionFactor;
            }
            // A source unit that is neither linear nor angular ends here and throws.
            throw StaticInstanceHolder340.cqvu(InstanceHolder1845.eswh());
        }

        protected abstract class FieldValueConverter : FeatureOperation.FeatureProcessor
        {            
            protected FieldValueConverter(FeatureOperation operation) : base(operation)
            { }
            // Gets a value object representing the field measurements
            protected object ConvertValue(double value, ArcGIS.Core.Data.Field field)
            {
                ArcGIS.Core.Data.FieldType fieldType = field.FieldType;
                // Integer casts from double truncate toward zero, so 12.9 becomes 12 and -12.9
                // becomes -12 in SmallInteger, Integer and BigInteger fields.
                switch (fieldType)
                {
                    case ArcGIS.Core.Data.FieldType.SmallInteger:
                        return (short)value;
                    case ArcGIS.Core.Data.FieldType.Integer:
                        return (int)value;
                    case ArcGIS.Core.Data.FieldType.Single:
                        return (float)value;
                    case ArcGIS.Core.Data.FieldType.Double:
                        return value;
                    case ArcGIS.Core.Data.FieldType.String:
                        // ToString uses the current culture, so the decimal separator can vary.
                        // The text is cut to the field length, so 123.456789 in a field of length
                        // 5 becomes "123.4".
                        string str = value.ToString();
                        if (field.Length < str.Length)
                            return str.Substring(0, field.Length);
                        else
                            return str;
                    case ArcGIS.Core.Data.FieldType.BigInteger:
                        return (long)value;
                    default:
                        // Any other field type, such as Date, throws with a message built from the
                        // value and the field type.
                        string message = StringResourceDecoder.Decrypt("", 58821) + value + StringResourceDecoder.Decrypt("", 60653) + fieldType + StringResourceDecoder.Decrypt("", 63486);
                        throw StaticInstanceHolder340.cqvu(message);
                }
            }
        }
    }
}
