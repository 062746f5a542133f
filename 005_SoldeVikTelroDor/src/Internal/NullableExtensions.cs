/*
 * Reads an optional field value in try-pattern form, giving the value and true when one is
 * present, otherwise the type's default and false.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class NullableExtensions
    {
        public static bool TryGetValue<T>(this IFieldValue<T> source, out T value)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // Both reads happen under one lock, so HasValue and Value stay consistent only with
            // other code that also locks on this same object.
            lock (source)
            {
                if (source.HasValue)
                {
                    value = source.Value;
                    return true;
                }

                value = default(T);
                return false;
            }
        }
    }
}
