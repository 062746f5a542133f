/*
 * Groups field types into named sets for domains and field categories, and offers small schema
 * lookups on tables and feature classes. The domain helpers convert every DomainFieldType value to
 * the data-layer FieldType. Range domains leave out String. Each GroupN property exposes a
 * sequence taken from Utils when the class is first initialized, and the matching IsGroupN
 * extension tests membership against that same Utils member. ToFieldType and the table helpers
 * read schema through the ArcGIS Core data API.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using FieldType = ArcGIS.Core.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldTypeSets
    {
        public static SoldeVik.TelroDor.Objects.Data.FieldType[] ForCodedValueDomain() => Enum.GetValues<SoldeVik.TelroDor.Enums.DomainFieldType>().Select(t => t.ToFieldType()).ToArray();

        /// <summary>
        /// Uses the same conversion as ForCodedValueDomain, but filters first, so
        /// DomainFieldType.String never appears in the result.
        /// </summary>
        public static SoldeVik.TelroDor.Objects.Data.FieldType[] ForRangeDomain() => Enum.GetValues<SoldeVik.TelroDor.Enums.DomainFieldType>().Where(t => t != SoldeVik.TelroDor.Enums.DomainFieldType.String).Select(t => t.ToFieldType()).ToArray();

        public static IEnumerable<FieldType> Group1FieldTypes => _group1FieldTypes;

        /// <summary>
        /// Captured once at type initialization, so later reads return this same reference.
        /// </summary>
        private static readonly IEnumerable<FieldType> _group1FieldTypes = Utils.FieldsToBlack;

        public static bool IsGroup1FieldType(this FieldType type)
        {
            return Utils.FieldsToBlack.Contains(type);
        }

        public static IEnumerable<FieldType> Group2FieldTypes => _group2FieldTypes;

        private static readonly IEnumerable<FieldType> _group2FieldTypes = Utils.FieldsToYellow;

        public static bool IsGroup2FieldType(this FieldType type)
        {
            return Utils.FieldsToYellow.Contains(type);
        }

        public static IEnumerable<FieldType> Group3FieldTypes => _group3FieldTypes;

        private static readonly IEnumerable<FieldType> _group3FieldTypes = Utils.FieldsToGreen;

        public static bool IsGroup3FieldType(this FieldType type)
        {
            return Utils.FieldsToGreen.Contains(type);
        }

        public static IEnumerable<FieldType> Group4FieldTypes => _group4FieldTypes;

        private static readonly IEnumerable<FieldType> _group4FieldTypes = Utils.FieldsToRed;

        public static bool IsGroup4FieldType(this FieldType type)
        {
            return Utils.FieldsToRed.Contains(type);
        }

        public static IEnumerable<FieldType> Group5FieldTypes => _group5FieldTypes;

        private static readonly IEnumerable<FieldType> _group5FieldTypes = Utils.Group5FieldTypes;

        public static bool IsGroup5FieldType(this FieldType type)
        {
            return Utils.Group5FieldTypes.Contains(type);
        }

        public static FieldType ToFieldType(DataSource dataSource)
        {
            // The first field typed OID goes to FieldMetadataReader.dria, or null when the source
            // has no such field. A true result selects BigInteger and anything else selects
            // Integer.
            return FieldMetadataReader.dria(dataSource.Fields.FirstOrDefault(f => f.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.OID)) ? FieldType.BigInteger : FieldType.Integer;
        }

        public static int FindField(this Table table, string fieldName)
        {
            ArgumentGuard.NotNull(table, "");
            ArgumentGuard.NotNull(fieldName, "");
            // After the null checks, a name with no characters is rejected as well.
            if (!fieldName.Any())
            {
                throw new ArgumentException("", "");
            }

            TableDefinition tableDef = table.GetDefinition();
            // Returns -1 when the table yields no definition, otherwise the index
            // TableDefinition.FindField reports for the name.
            return tableDef != null ? tableDef.FindField(fieldName) : -1;
        }

        public static string GetShapeFieldName(this FeatureClass featureClass)
        {
            ArgumentGuard.NotNull(featureClass, "");
            // The shape field name is read from a fresh definition on each call.
            return featureClass.GetDefinition().GetShapeField();
        }
    }
}
