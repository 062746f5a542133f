/*
 * Stores a non-negative distance tolerance with an optional unit, and lets it be copied and
 * compared. The Value setter clamps and filters its input, and Equals compares values within the
 * same EPSILON while comparing units by reference.
 */
using System;

using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Tools
{
    /// <summary>
    /// Tolerance.
    /// </summary>
    public sealed class Tolerance : IEquatable<Tolerance>
    {
        /// <summary>
        /// Differences up to this size count as no change in the setter and as equal in Equals.
        /// </summary>
        private const double EPSILON = 0.00000000001;
        private double _value;
        private Unit? _unit;

        /// <summary>
        /// Value of tolerance.
        /// </summary>
        public double Value
        {
            get => _value;
            set
            {
                // Negative input is clamped, so Value is never below zero, for example setting -5
                // stores 0.
                if (value < 0)
                {
                    value = 0;
                }
                // A change within EPSILON is ignored, so setting 1e-12 on a zero value leaves it 0
                // and HasValue false.
                if (Math.Abs(_value - value) <= EPSILON)
                {
                    return;
                }
                _value = value;
            }
        }

        /// <summary>
        /// Creates a copy.
        /// </summary>
        public object Clone()
        {
            // The copy starts at zero and goes through the setter, and it shares the same Unit
            // object, so it compares equal to the source.
            return new Tolerance()
            {
                Value = Value,
                Units = Units,
            };
        }

        /// <summary>
        /// Units of tolerance.
        /// </summary>
        public Unit? Units
        {
            get => _unit;
            set => _unit = value;
        }

        /// <summary>
        /// If tolerance value is set >0.
        /// </summary>
        public bool HasValue => Value > 0;

        /// <summary>
        /// Specifies whether this instance and a specified <see cref="Tolerance"/> object have the same value.
        /// </summary>
        /// <param name="other">A <see cref="Tolerance"/> object to compare to this instance.</param>
        /// <returns>
        /// <c>true</c> if the value of the value parameter is the same as the value of this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Tolerance? other)
        {
            if (other is null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Units must be the same object, not just equivalent ones, for two tolerances to be
            // equal.
            return Math.Abs(_value - other.Value) <= EPSILON && ReferenceEquals(Units, other.Units);
        }
    }
}
