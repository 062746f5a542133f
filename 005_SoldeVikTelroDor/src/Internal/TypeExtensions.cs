/*
 * Reflection helpers for runtime type checks and interface listing.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class TypeExtensions
    {
        public static bool IsInstanceOf<T>(this Type t, T o) where T : class
        {
            if (t is null) throw new ArgumentNullException(nameof(t));
            if (o is null) return false;
            if (t.IsGenericTypeDefinition) return false;
            var type = o.GetType();
            // IsSubclassOf ignores interfaces, so an interface t yields false. A generic type
            // definition can never equal a runtime type, which is why that case returns early.
            return t == type || type.GetTypeInfo().IsSubclassOf(t);
        }

        public static System.Collections.Generic.IEnumerable<Type> EnumerateBaseTypes(this System.Reflection.TypeInfo t)
            => t.ImplementedInterfaces;

        public static Type[] GetBaseTypeArray(this System.Reflection.TypeInfo t)
            => t.GetInterfaces();
    }
}
