/*
 * Holds the grouping options for a source, together with two value types it uses. A group is
 * defined by an optional list of group field names, with an optional order field and a tolerance
 * distance. The order field name is cleared whenever ordering is switched off. The tolerance is
 * created on first read, so callers never get null from it. Distance keeps a non-negative value
 * and compares by a tiny tolerance plus its units. StatisticsFieldSettings only stores a default
 * field name, a field type and two statistics types.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal class GroupingSettings : SourceProperties
    {
        private bool _UseOrderField = false;
        private Distance _Tolerance = null;
        private IList<string> _GroupFieldNames = null;
        private string _OrderFieldName = null;

        public bool HasGroupFields
        {
            get
            {
                // A null list and an empty list both count as having no group fields.
                return GroupFieldNames != null && GroupFieldNames.Count > 0;
            }
        }

        public IList<string> GroupFieldNames
        {
            get
            {
                return _GroupFieldNames;
            }
            set
            {
                _GroupFieldNames = value;
            }
        }

        public bool UseOrderField
        {
            get
            {
                return _UseOrderField;
            }
            set
            {
                // Only a real change has any effect, so setting the same value twice keeps the
                // current name.
                if (_UseOrderField != value)
                {
                    _UseOrderField = value;
                    if (_UseOrderField == false)
                    {
                        // Turning ordering off leaves an empty string here, not null; turning it
                        // back on does not bring back the old name.
                        OrderFieldName = string.Empty;
                    }
                }
            }
        }

        public string OrderFieldName
        {
            get
            {
                return _OrderFieldName;
            }
            set
            {
                _OrderFieldName = value;
            }
        }

        public Distance Tolerance
        {
            get
            {
                // Lazy creation means reading Tolerance always yields an instance that starts at 0
                // with null units.
                if (_Tolerance == null)
                {
                    _Tolerance = new Distance();
                }
                return _Tolerance;
            }
            set
            {
                if (!Equals(_Tolerance, value))
                {
                    _Tolerance = value;
                }
            }
        }
    }

    internal sealed class Distance : IEquatable<Distance>
    {
        private const double tolerance = 0.00000000001;
        private double _Value = 0D;
        public double Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Negative input is clamped to 0, so a value of -3 is stored as 0.
                if (value < 0D)
                {
                    _Value = 0D;
                    return;
                }

                // Changes no larger than the tolerance are ignored: with a stored 2.0, setting
                // 2.000000000001 (a difference of 1e-12) keeps 2.0.
                if (Math.Abs(_Value - value) > tolerance)
                {
                    _Value = value;
                }
            }
        }

        public object Clone()
        {
            Distance clone = new Distance();
            // The copy goes through the setter, but the source value is already non-negative, so
            // it comes across unchanged.
            clone.Value = this.Value;
            clone.Units = this.Units;
            return clone;
        }

        public ArcGIS.Core.Geometry.Unit Units { get; set; } = null;
        public bool HasValue
        {
            get
            {
                // Zero, including a clamped negative, means no distance is set.
                return Value > 0;
            }
        }

        public bool Equals(Distance other)
        {
            if (other is null) return false;

            if (ReferenceEquals(this, other)) return true;

            // Values within 1e-11 of each other count as equal, but the units must also be equal
            // under ==.
            return (Math.Abs(this.Value - other.Value) <= tolerance) && (this.Units == other.Units);
        }
    }

    public sealed class StatisticsFieldSettings
    {
        private string _DefaultFieldName = null;
        private SoldeVik.TelroDor.Objects.Data.FieldType _FieldType;
        private SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType _FirstStatisticsType;
        private SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType _SecondStatisticsType;

        public string DefaultFieldName
        {
            get
            {
                return _DefaultFieldName;
            }
            set
            {
                _DefaultFieldName = value;
            }
        }

        public SoldeVik.TelroDor.Objects.Data.FieldType FieldType
        {
            get
            {
                return _FieldType;
            }
            set
            {
                _FieldType = value;
            }
        }

        public SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType FirstStatisticsType
        {
            get
            {
                return _FirstStatisticsType;
            }
            set
            {
                _FirstStatisticsType = value;
            }
        }

        public SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType SecondStatisticsType
        {
            get
            {
                return _SecondStatisticsType;
            }
            set
            {
                _SecondStatisticsType = value;
            }
        }
    }
}
