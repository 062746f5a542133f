/*
 * Two sealed, immutable generic pairs with value equality: two instances are equal when both
 * members compare equal under the default equality comparers. The hash codes combine the members
 * the same way, so equal pairs hash alike and can serve as dictionary or set keys. The classes
 * differ only in member names, hash seed and the decoded format string ToString uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Pair4<T0, T1>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T0 _first;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T1 _second;

        public T0 First => _first;

        public T1 Second => _second;

        [DebuggerHidden]
        public Pair4(T0 first, T1 second)
        {
            _first = first;

            _second = second;
        }

        [DebuggerHidden]
        public override bool Equals(object obj)
        {
            // A null argument or any object of another type casts to null here and ends in the
            // false branch below.
            Pair4<T0, T1> other = obj as Pair4<T0, T1>;

            // No == operator is defined for this class in the code, so this is a reference
            // comparison; comparing an instance with itself returns true without checking members.
            if (this == other)
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            // The default comparers accept null members, so two pairs that both hold null in the
            // same position still count as equal.
            if (!EqualityComparer<T0>.Default.Equals(_first, other._first))
            {
                return false;
            }

            return EqualityComparer<T1>.Default.Equals(_second, other._second);
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // The hash is (seed * multiplier + hash(first)) * multiplier + hash(second). The
            // constant product overflows int, so it has to be unchecked to compile.
            return (unchecked(779420912 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_second);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            // Null members are passed as null instead of calling ToString, so formatting never
            // dereferences a missing value.
            return MessageFormatter.dqeo(null, StringResourceDecoder.Decrypt("", 61776), new object[] { _first == null ? null : _first.ToString(), _second == null ? null : _second.ToString() });
        }
    }

    internal sealed class IndexedPair<T0, T1>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T0 _parameter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T1 _value;

        public T0 Parameter => _parameter;

        public T1 Value => _value;

        [DebuggerHidden]
        public IndexedPair(T0 Parameter, T1 value)
        {
            _parameter = Parameter;

            _value = value;
        }

        [DebuggerHidden]
        public override bool Equals(object obj)
        {
            IndexedPair<T0, T1> other = obj as IndexedPair<T0, T1>;

            if (this == other)
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            if (!EqualityComparer<T0>.Default.Equals(_parameter, other._parameter))
            {
                return false;
            }

            return EqualityComparer<T1>.Default.Equals(_value, other._value);
        }

        [DebuggerHidden]
        public override int GetHashCode()
        {
            // This uses the same combining scheme as Pair4 with a different seed.
            return (unchecked(-1335452891 * -1521134295) + EqualityComparer<T0>.Default.GetHashCode(_parameter)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(_value);
        }

        [DebuggerHidden]
        public override string ToString()
        {
            return MessageFormatter.dqeo(null, StringResourceDecoder.Decrypt("", 62915), new object[] { Parameter == null ? null : Parameter.ToString(), Value == null ? null : Value.ToString() });
        }
    }
}
