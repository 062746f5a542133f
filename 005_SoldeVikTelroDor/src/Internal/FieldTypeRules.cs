/*
 * Holds fixed rule tables for field types: which types a field may be altered to, which types
 * IsIncludedType accepts, and which IsAllowedType rejects. Each rule is a lookup in a static array
 * or dictionary, so no answer depends on field data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldTypeRules
    {
        /// <summary>
        /// Keys are source types, and values are the target types each may be altered to. Types
        /// that are not keys, such as GUID or XML, have no permitted targets.
        /// </summary>
        private static readonly Dictionary<FieldType, ReadOnlyCollection<FieldType>> AlterTypeMap = new()
        {
            {
                FieldType.SmallInteger,
                new(new [] {
                    FieldType.Integer, FieldType.BigInteger,
                }) },
            {
                FieldType.Integer,
                new(new [] {
                    FieldType.SmallInteger, FieldType.BigInteger,
                }) },
            {
                FieldType.BigInteger,
                new(new [] {
                    FieldType.SmallInteger, FieldType.Integer,
                }) },
            {
                FieldType.Single,
                new(new [] { FieldType.Double, }) },
            {
                FieldType.Double,
                new(new [] { FieldType.Single, }) },
            {
                FieldType.String,
                new(new [] {
                    FieldType.GUID, FieldType.GlobalID,
                }) },
            {
                FieldType.Date,
                new(new [] {
                    FieldType.DateOnly, FieldType.TimeOnly, FieldType.TimestampOffset,
                }) },
            {
                FieldType.DateOnly,
                new(new [] {
                    FieldType.Date, FieldType.TimestampOffset,
                }) },
            {
                FieldType.TimeOnly,
                new(new [] {
                    FieldType.Date, FieldType.TimestampOffset,
                }) },
            {
                FieldType.TimestampOffset,
                new(new [] {
                    FieldType.Date, FieldType.DateOnly, FieldType.TimeOnly,
                }) },
        };

        /// <summary>
        /// The lookup is directional and excludes the type itself. String to GUID is true, but GUID
        /// to String is false because GUID is not a key. Integer to Integer is false because no
        /// list contains its own key.
        /// </summary>
        public static bool IsCompatibleWith(this FieldType self, FieldType other)
            => AlterTypeMap.TryGetValue(self, out var types) && types.Contains(other);

        private static FieldType[] _writeableTypes = new FieldType[] { FieldType.Date, FieldType.Single, FieldType.Double, };
        public static bool IsIncludedType(FieldType type) => _writeableTypes.Contains(type);

        private static FieldType[] _immutableTypes = new FieldType[] { FieldType.OID, FieldType.GUID, FieldType.GlobalID, FieldType.Raster, FieldType.XML, };
        /// <summary>
        /// Negated lookup: every type outside the five listed returns true.
        /// </summary>
        public static bool IsAllowedType(FieldType type) => !_immutableTypes.Contains(type);

    }
}
