using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Provides extension methods for interacting with subscriptions in the extender cache.
    /// </summary>
    internal static class ExtensionLookup
    {
        private static readonly LinkedList<WeakReference<CachedExtension>> Extensions = new LinkedList<WeakReference<CachedExtension>>();

        internal class CachedExtension
        {
            public Type TargetType;
            public object Name;
            public object Target;
        }

        /// <summary>
        /// Gets an extension of the target object, creating it if needed from the extender declared on the target's type or interfaces.
        /// </summary>
        /// <typeparam name="TExtender">The type of extension.</typeparam>
        /// <param name="owner">The target object.</param>
        /// <param name="nullIfUndeclared">If true and there is no matching extender declaration found, <see langword="null"/> will be returned.</param>
        /// <returns>Null if failed.</returns>
        public static TExtender FindExtension<TExtender>(this object owner, bool nullIfUndeclared = false) where TExtender : class
        {
            Type requestedType = typeof(TExtender);
            TExtender extension = WeakReferenceExtensions.GetAliveTargets(Extensions).Where(e => e.Name == owner && e.TargetType == requestedType).Select(e => e.Target as TExtender).FirstOrDefault();
            WeakReferenceExtensions.RemoveDeads<CachedExtension>(Extensions);
            if (extension != null)
                return extension;

            TypeInfo requestedInfo = requestedType.GetTypeInfo();
            Type ownerType = owner.GetType();
            var candidates = new List<Type> { requestedType };
            if (requestedInfo.IsGenericType)
                candidates.Add(requestedInfo.GetGenericTypeDefinition());

            TypeInfo ownerInfo = ownerType.GetTypeInfo();
            ExtenderAttribute attribute = ownerInfo.GetCustomAttributes<ExtenderAttribute>(true)
                .Concat(ownerInfo.GetInterfaces().SelectMany(t => t.GetTypeInfo().GetCustomAttributes<ExtenderAttribute>(true)))
                .FirstOrDefault(a => candidates.Contains(a.TargetType));
            if (attribute == null)
            {
                if (nullIfUndeclared)
                    return null;
                throw new InvalidOperationException(string.Format(StringResourceDecoder.Decrypt("", 60046), requestedType, ownerType));
            }

            Type extenderType = attribute.TargetTypeInfo.IsGenericTypeDefinition
                ? attribute.TargetType.MakeGenericType(requestedInfo.GenericTypeArguments) // If generic, use the requested type's arguments.
                : attribute.TargetType; // Use type as is if not generic.

            try
            {
                extension = (TExtender)Activator.CreateInstance(extenderType, new object[] { owner });
            }
            catch
            {
                throw new InvalidOperationException(string.Format(StringResourceDecoder.Decrypt("", 59183), extenderType));
            }

            /// Apply it to the cache.
            WeakReferenceExtensions.AddTarget(Extensions, new CachedExtension
            {
                Target = extension,
                TargetType = requestedType,
                Name = owner,
            });

            /// Return it.
            return extension;
        }

        /// <summary>
        /// Gets an existing or declared extension of the target object and passes it to the provided action.
        /// </summary>
        /// <typeparam name="TExtender">The type of extension.</typeparam>
        /// <param name="owner">The target object.</param>
        /// <param name="action">A method to invoke with the extension.</param>
        /// <returns>Null if no extension was found.</returns>
        public static TExtender InvokeWithExtension<TExtender>(this object owner, Action<TExtender> action) where TExtender : class
        {
            if (owner == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61033));
            if (action == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 63629));

            TExtender extension = FindExtension<TExtender>(owner, true);
            if (extension != null)
                action(extension);
            return extension;
        }
    }
}
