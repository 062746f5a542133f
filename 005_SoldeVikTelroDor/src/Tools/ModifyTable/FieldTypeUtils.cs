/*
 * Answers questions about table field types through plain membership tests. Each extension method
 * takes the collection returned for the first field type and checks whether the second type is in
 * it, while the two static checks scan flat arrays. The dictionaries and arrays are static, so
 * every caller shares one set of tables; a type the tables don't list has no related types.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Tools.ModifyTable
{
    /// <summary>
    /// Field type utility methods
    /// </summary>
    public static partial class FieldTypeUtils
    {
        /// <summary>
        /// Keyed by field type; each value is a ReadOnlyCollection, so callers that read a list
        /// through it cannot change the shared table.
        /// </summary>
        private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> SubtypesOf
            = new Dictionary<FieldType, ReadOnlyCollection<FieldType>>();

        private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> CompatibilitiesOf
            = new Dictionary<FieldType, ReadOnlyCollection<FieldType>>();

        private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> SupertypesFor
            = new Dictionary<FieldType, ReadOnlyCollection<FieldType>>();

        /// <summary>
        /// The types a table holds one field of at most (see the schema definition's CanAddFieldWithType).
        /// </summary>
        private static FieldType[] UniqueFieldTypes = { FieldType.OID, FieldType.Geometry, FieldType.GlobalID, FieldType.Raster };

        private static FieldType[] ExpressionsNotSupportedForType = { };

        /// <summary>
        /// Returns true when the field type instance is a subtype the other given field
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="otherFieldType"></param>
        /// <returns></returns>
        public static bool IsSubtype(this FieldType fieldType, FieldType otherFieldType)
        {
            // The list consulted is the one for fieldType, not for otherFieldType, so swapping the
            // arguments asks a different question.
            return GetSubtypesOf(fieldType).Contains(otherFieldType);
        }

        /// <summary>
        /// Returns true if the given field value of an instance of the field type of this instance can be assigned to the other field.
        /// </summary>
        /// <remarks>There is a little bit of potential type loss, but it's not the kind of type loss that results in destroyed data.</remarks>
        /// <param name="fieldType"></param>
        /// <param name="otherFieldType"></param>
        /// <returns></returns>
        public static bool IsCompatibleWith(this FieldType fieldType, FieldType otherFieldType)
        {
            return GetCompatibilitiesOf(fieldType).Contains(otherFieldType);
        }

        /// <summary>
        /// Returns true when the field type instance can change to a field type with a higher range.
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="otherFieldType"></param>
        /// <returns></returns>
        public static bool IsSuperTypeFor(this FieldType fieldType, FieldType otherFieldType)
        {
            return GetSupertypesFor(fieldType).Contains(otherFieldType);
        }

        public static bool IsFieldUnique(FieldType fieldType)
        {
            // A type that is not in the array returns false.
            return UniqueFieldTypes.Contains(fieldType);
        }

        private static IReadOnlyCollection<FieldType> GetSubtypesOf(FieldType fieldType) => Lookup(SubtypesOf, fieldType);

        private static IReadOnlyCollection<FieldType> GetCompatibilitiesOf(FieldType fieldType) => Lookup(CompatibilitiesOf, fieldType);

        private static IReadOnlyCollection<FieldType> GetSupertypesFor(FieldType fieldType) => Lookup(SupertypesFor, fieldType);

        private static IReadOnlyCollection<FieldType> Lookup(Dictionary<FieldType, ReadOnlyCollection<FieldType>> table, FieldType fieldType)
            => table.TryGetValue(fieldType, out var types) ? types : (IReadOnlyCollection<FieldType>)System.Array.Empty<FieldType>();

        public static bool CanUseExpressionAsSource(FieldType fieldType)
        {
            // The membership test is negated: any type not listed counts as usable, so while the
            // array is empty every type returns true.
            return !ExpressionsNotSupportedForType.Contains(fieldType);
        }
    }
}
