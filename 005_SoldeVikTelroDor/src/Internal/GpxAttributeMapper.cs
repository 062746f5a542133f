using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    #region ExtensionMethods
    #region Field Extensions
    internal static class GpxAttributeMapper
    {
        private static readonly IReadOnlyDictionary<string, GPXAttributeTypes> attributeMap = new Dictionary<string, GPXAttributeTypes>
        {
            { GpxFeatureBase.GpxFeatureNames.Name, GPXAttributeTypes.Name },
            { GpxFeatureBase.GpxFeatureNames.Description, GPXAttributeTypes.Descr },
            { GpxFeatureBase.GpxFeatureNames.StyleName, GPXAttributeTypes.Comment },
            { GpxPointBase.GpxElementNames.SymbolElement, GPXAttributeTypes.Symbol },
            { GpxPointBase.GpxElementNames.Time, GPXAttributeTypes.Time },
            { GpxPointBase.GpxElementNames.ElevationElement, GPXAttributeTypes.Elevation },
        };

        /// <summary>
        /// Maps the attributes of a feature type to the field indexes of the data source.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="featureType"></param>
        /// <param name="flags"></param>
        /// <param name="customAttributeMap">If specified, used to look up the field names of the built-in attribute types.</param>
        /// <returns>Index array where array[i] is the field index of the i-th attribute, or -1.</returns>
        public static int[] MapAttributeIndexes(
            DataSource dataSource, GpxFeatureType featureType, GpxFlags flags,
            IReadOnlyDictionary<GPXAttributeTypes, string> customAttributeMap
        )
        {
            return MapIndexes(GpxFeatureHelpers.GetAttributes(featureType, flags), dataSource, featureType, customAttributeMap);
        }

        /// <summary>
        /// Maps the attributes of the extension items of a feature type to the field indexes of the data source.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="featureType"></param>
        /// <returns>Index array where array[i] is the field index of the i-th attribute, or -1.</returns>
        public static int[] MapFeatureAttributeIndexes(DataSource dataSource, GpxFeatureType featureType)
        {
            ExtensionItemBase[] items = GpxFeatureHelpers.GetFieldsForType(featureType);
            var attributeItems = items.SelectMany(item => item.Attributes);

            return MapIndexes(attributeItems.ToArray(), dataSource, featureType, null);
        }

        /// <summary>
        /// Collects the indexes of the editable fields of the data source whose name or alias matches.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public static int[] CollectFieldIndexes(DataSource dataSource)
        {
            List<IFieldDefinition> fields = dataSource.GetFields();
            var indexes = new List<int>();

            foreach (var field in fields)
            {
                if (!field.IsEditable)
                    continue;

                if (string.Equals(field.Name, StringResourceDecoder.Decrypt("", 58115), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(field.AliasName, StringResourceDecoder.Decrypt("", 58115), StringComparison.OrdinalIgnoreCase))
                {
                    indexes.Add(dataSource.FindField(field.Name));
                }
            }

            return indexes.ToArray();
        }

        /// <summary>
        /// Maps each attribute description to a field of the data source.
        /// </summary>
        /// <param name="attrDescriptions"></param>
        /// <param name="dataSource"></param>
        /// <param name="featureType"></param>
        /// <param name="customAttributeMap">If specified, used to look up the field names of the built-in attribute types.</param>
        /// <returns>Index array where array[aKey] = aValue means the attribute with index aKey maps to the field with index aValue.</returns>
        private static int[] MapIndexes(
            IReadOnlyList<LayerInfo> attrDescriptions, DataSource dataSource, GpxFeatureType featureType,
            IReadOnlyDictionary<GPXAttributeTypes, string> customAttributeMap)
        {
            var fieldMap = Enumerable.Repeat(-1, attrDescriptions.Count).ToArray();
            var i = 0;
            while (i < attrDescriptions.Count)
            {
                var attrDesc = attrDescriptions[i];
                var value = string.Empty;
                if (attributeMap.TryGetValue(attrDesc.Name, out var attributeType))
                {
                    if (customAttributeMap is not null)
                    {
                        // Use info from configuration files
                        if (customAttributeMap.ContainsKey(attributeType))
                        {
                            value = customAttributeMap[attributeType];
                        }
                    }
                }
                else
                {
                    value = attrDesc.Field.Name;
                }

                fieldMap[i] = FindField(dataSource, value);
                i++;
            }

            return fieldMap;
        }

        public static bool IsFieldNameExists(this DataSource table, string attributeName)
        {
            return FindField(table, attributeName) >= 0;
        }

        public static int FindField(DataSource dataSource, string fieldName)
        {
            if (string.IsNullOrWhiteSpace(fieldName))
                return -1;

            var fields = dataSource.GetFields();

            var field = fields.FirstOrDefault(a => string.Equals(a.Name, fieldName, StringComparison.OrdinalIgnoreCase))
                      ?? fields.FirstOrDefault(a => string.Equals(a.AliasName, a.Name, StringComparison.Ordinal) && string.Equals(a.AliasName, fieldName, StringComparison.OrdinalIgnoreCase))
                      ?? fields.FirstOrDefault(a => string.Equals(a.AliasName, fieldName, StringComparison.OrdinalIgnoreCase));

            if (field is null || !field.IsEditable)
                return -1;

            return dataSource.FindField(field.Name);
        }
    }
    #endregion
    #endregion
}
