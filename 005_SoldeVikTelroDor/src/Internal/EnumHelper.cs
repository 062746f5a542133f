using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Funcs to facilitate the use of enum values.
    /// </summary>
    internal static class EnumHelper
    {
        /// <summary>
        /// Gets the enum values from <paramref name="first"/> up to and including <paramref name="last"/>, in declaration order or reversed.
        /// </summary>
        /// <typeparam name="T0">The enum type.</typeparam>
        /// <param name="first">The value to start with.</param>
        /// <param name="last">The value to end with.</param>
        /// <returns></returns>
        public static IEnumerable<T0> Range<T0>(T0 first, T0 last) where T0 : struct
        {
            List<T0> values = GetValues<T0>().ToList();
            int firstIndex = values.IndexOf(first);
            int lastIndex = values.IndexOf(last);

            if (firstIndex == -1 || lastIndex == -1)
                throw new ArgumentException();

            if (lastIndex >= firstIndex)
            {
                for (int index = firstIndex; index <= lastIndex; index++)
                    yield return values[index];
            }
            else
            {
                for (int index = firstIndex; index >= lastIndex; index--)
                    yield return values[index];
            }
        }

        /// <summary>
        /// Gets all values of an enum struct.
        /// </summary>
        /// <typeparam name="TEnum">The type to get the values from.</typeparam>
        /// <returns></returns>
        public static IEnumerable<TEnum> GetValues<TEnum>() where TEnum : struct
        {
            return typeof(TEnum).GetEnumValues().OfType<TEnum>();
        }

        /// <summary>
        /// Tries to parse a string to an enum value; if that is not succesfull, <paramref name="defaultEnumValue"/> is set to the first enum value.
        /// </summary>
        /// <typeparam name="T0"></typeparam>
        /// <param name="value"></param>
        /// <param name="defaultEnumValue"></param>
        /// <returns></returns>
        public static bool TryParse<T0>(string value, out T0 defaultEnumValue) where T0 : struct
        {
            bool result = false;
            defaultEnumValue = default(T0);

            foreach (var item in GetValues<T0>())
            {
                if (item.ToString().EqualsIgnoreCase(value))
                {
                    defaultEnumValue = item;
                    result = true;
                    break;
                }
            }

            if (!result)
                defaultEnumValue = GetValues<T0>().First();

            return result;
        }
    }
}
