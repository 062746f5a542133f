/*
 * Works out which attribute fields a set of KML features needs and then reads each feature's value
 * for those fields. CollectFields and BuildFieldGroups walk features and nested containers and add
 * fields for text, time, extended data, schema data, geometry and ground overlay settings.
 * BuildFieldGroups keys the field lists by feature set or container name, merging lists that share
 * a key. ReadRowValues and ReadValuesByField then read values per field, first from the feature
 * itself, then from geometry state or cached values, and string values are cut to 255 characters.
 * Static delegate caches and the type map are shared across all calls.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class FieldMapping
{
    /// <summary>
    /// Maps a .NET value type to the field type used when a schema SimpleField becomes a
    /// NamedField. It is filled once in the static constructor and only read after that.
    /// </summary>
    private static readonly Dictionary<Type, FieldType> TypeFieldTypes;

    /// <summary>
    /// Builds one flat field list for the given features and the children of any containers among
    /// them. Fields are added when a feature has data for them, so a feature with no text, time,
    /// geometry or extended data adds nothing. Duplicates are removed only at the end.
    /// </summary>
    internal static List<AttributeField> CollectFields(IEnumerable<KmlFeature> features)
    {
        List<AttributeField> fields = FieldListFactory.Create();
        IEnumerator<KmlFeature> featureEnumerator = FeatureEnumeratorFactory.GetEnumerator(features);
        try
        {
            while (EnumeratorMoveNext2.MoveNext(featureEnumerator))
            {
                KmlFeature feature = FeatureEnumeratorCurrent.GetCurrent(featureEnumerator);
                // A primary text that is null or blank under SpatialReferenceStringChecker.IsBlank
                // adds no field. A feature with at least one non-blank value is enough for the
                // field to appear.
                if (!SpatialReferenceStringChecker.IsBlank(FeaturePrimaryTextAccessor.GetText(feature)))
                {
                    FieldListAdder.Add(fields, AttributeField.PrimaryTextField);
                }

                if (!SpatialReferenceStringChecker.IsBlank(FeatureSecondaryTextAccessor.GetText(feature)))
                {
                    FieldListAdder.Add(fields, AttributeField.SecondaryTextField);
                }

                // A time span feeds two fields (LabelField and DescriptionField), which
                // GetFeatureValue later fills from the span's begin and end. A time stamp feeds
                // only CategoryField, filled from its when value.
                if (FeatureTimeAccessor.GetTime(feature) is TimeSpan2)
                {
                    FieldListAdder.Add(fields, AttributeField.LabelField);
                    FieldListAdder.Add(fields, AttributeField.DescriptionField);
                }

                if (FeatureTimeAccessor.GetTime(feature) is TimeStamp)
                {
                    FieldListAdder.Add(fields, AttributeField.CategoryField);
                }

                var placemark = feature as Placemark;
                if (placemark != null)
                {
                    // Geometry fields come from GetGeometryFields through GeometryFieldCollector.
                    // For a MultiGeometry this means the union of its parts' fields.
                    if (PlacemarkGeometryAccessor.GetGeometry(placemark) != null)
                    {
                        FieldListRangeAdder.AddRange(fields, GetGeometryFields(PlacemarkGeometryAccessor.GetGeometry(placemark)));
                    }

                    ExtendedDataContainer extendedData = ExtendedDataAccessor.GetExtendedData(placemark);
                    List<NamedValue2> values = extendedData == null ? null : ExtendedDataItemsAccessor.GetItems(extendedData);
                    if (values != null)
                    {
                        // The selector is created on first use and kept in a static field, so
                        // later features reuse one delegate. Every extended data value becomes a
                        // String field named after the value.
                        Func<NamedValue2, NamedField> selector = CachedDelegates.FieldTextSelector;
                        if (selector == null)
                        {
                            selector = new Func<NamedValue2, NamedField>(value => NamedFieldFactory.Create(SingletonHolder043.GetName(value), FieldType.String));
                            CachedDelegates.FieldTextSelector = selector;
                        }

                        FieldListRangeAdder.AddRange(fields, System.Linq.Enumerable.Select<NamedValue2, NamedField>(values, selector));
                        FieldListRangeAdder.AddRange(fields, GetGeometryFields(PlacemarkGeometryAccessor.GetGeometry(placemark)));
                    }
                }

                // Ground overlays always add count, altitude mode and index fields, whatever their
                // content. GetOverlayValue supplies the values for these.
                if (feature is GroundOverlay)
                {
                    FieldListAdder.Add(fields, AttributeField.CountField);
                    FieldListAdder.Add(fields, AttributeField.AltitudeModeField);
                    FieldListAdder.Add(fields, AttributeField.IndexField);
                }

                var document = feature as DocumentContainer;
                if (document != null)
                {
                    // Every schema declared on a document adds its SimpleField-derived fields. It
                    // does not matter whether any placemark refers to that schema.
                    if (DocumentSchemasAccessor.GetSchemas(document) != null && SchemaListCounter.GetCount(DocumentSchemasAccessor.GetSchemas(document)) > 0)
                    {
                        var schemaEnumerator = SchemaEnumeratorFactory.GetEnumerator(DocumentSchemasAccessor.GetSchemas(document));
                        try
                        {
                            while (SchemaEnumeratorMoveNext.MoveNext(ref schemaEnumerator))
                            {
                                Schema schema = SchemaEnumeratorCurrent.GetCurrent(ref schemaEnumerator);
                                FieldListRangeAdder.AddRange(fields, GetSchemaFields(schema));
                            }
                        }
                        finally
                        {
                            schemaEnumerator.Dispose();
                        }
                    }
                }
            }
        }
        finally
        {
            if (featureEnumerator != null)
            {
                EnumeratorDisposer.Dispose(featureEnumerator);
            }
        }

        // A second pass descends into containers. FeatureFieldCollector is given each container's
        // children, so nested folders and documents add their fields to the same flat list.
        IEnumerator<ContainerNode> containerEnumerator = ContainerEnumeratorFactory.GetEnumerator(System.Linq.Enumerable.OfType<ContainerNode>(features));
        try
        {
            while (EnumeratorMoveNext2.MoveNext(containerEnumerator))
            {
                ContainerNode container = ContainerEnumeratorCurrent.GetCurrent(containerEnumerator);
                FieldListRangeAdder.AddRange(fields, CollectFields(ContainerChildrenAccessor.GetChildren(container)));
            }
        }
        finally
        {
            if (containerEnumerator != null)
            {
                EnumeratorDisposer.Dispose(containerEnumerator);
            }
        }

        // Distinct relies on AttributeField equality, so a field added by many features appears
        // once. The order of first appearance is kept.
        return System.Linq.Enumerable.ToList<AttributeField>(System.Linq.Enumerable.Distinct<AttributeField>(fields));
    }

    /// <summary>
    /// Returns field lists keyed by name. The feature set's own features give the entry under the
    /// feature set name, and each container contributes entries through ContainerFieldGroupBuilder.
    /// When baseFields is given, every group starts with a copy of it, and the caller's list is
    /// never changed.
    /// </summary>
    internal static IDictionary<string, List<AttributeField>> BuildFieldGroups(IFeatureSet featureSet, List<AttributeField> baseFields = null)
    {
        // The list is copied because the loop below adds to it. Adding to baseFields directly
        // would leak one group's fields into the next.
        List<AttributeField> fields = baseFields == null ? FieldListFactory.Create() : FieldListCopier.Copy(baseFields);
        IReadOnlyList<KmlFeature> features = FeatureSetFeaturesAccessor.GetFeatures(featureSet);

        IEnumerator<KmlFeature> featureEnumerator = FeatureEnumeratorFactory.GetEnumerator(features);
        try
        {
            while (EnumeratorMoveNext2.MoveNext(featureEnumerator))
            {
                AddFeatureFields(FeatureEnumeratorCurrent.GetCurrent(featureEnumerator), fields);
            }
        }
        finally
        {
            if (featureEnumerator != null)
            {
                EnumeratorDisposer.Dispose(featureEnumerator);
            }
        }

        fields = System.Linq.Enumerable.ToList<AttributeField>(System.Linq.Enumerable.Distinct<AttributeField>(fields));
        Dictionary<string, List<AttributeField>> groups = FieldGroupDictionaryFactory.Create();
        // An unnamed feature set, or one whose direct features produced no fields, gets no entry
        // of its own. Its containers can still add entries below.
        if (FeatureSetNameAccessor.GetName(featureSet) != null && FieldListCounter.GetCount(fields) > 0)
        {
            groups.Add(FeatureSetNameAccessor.GetName(featureSet), fields);
        }

        IEnumerator<ContainerNode> containerEnumerator = ContainerEnumeratorFactory.GetEnumerator(System.Linq.Enumerable.OfType<ContainerNode>(features));
        try
        {
            while (EnumeratorMoveNext2.MoveNext(containerEnumerator))
            {
                ContainerNode container = ContainerEnumeratorCurrent.GetCurrent(containerEnumerator);
                // Each container starts from a fresh list. Fields found in one container then do
                // not show up in a sibling container's group.
                fields = baseFields != null ? FieldListCopier.Copy(baseFields) : FieldListFactory.Create();
                IEnumerator<KeyValuePair<string, List<AttributeField>>> groupEnumerator = BuildFieldGroups(container, fields).GetEnumerator();
                try
                {
                    while (EnumeratorMoveNext2.MoveNext(groupEnumerator))
                    {
                        KeyValuePair<string, List<AttributeField>> group = groupEnumerator.Current;
                        string key = FieldGroupKeyAccessor.GetKey(ref group);
                        List<AttributeField> groupFields = group.Value;
                        // Two containers can yield the same key. The earlier list is removed,
                        // extended with the new fields and deduplicated before it is stored again,
                        // so Add never meets a duplicate key. Example: existing [Name] merged with
                        // [Name, Note] is stored as [Name, Note].
                        if (groups.Remove(key, out List<AttributeField> existing))
                        {
                            FieldListRangeAdder.AddRange(existing, groupFields);
                            groupFields = System.Linq.Enumerable.ToList<AttributeField>(System.Linq.Enumerable.Distinct<AttributeField>(existing));
                        }

                        groups.Add(key, groupFields);
                    }
                }
                finally
                {
                    if (groupEnumerator != null)
                    {
                        EnumeratorDisposer.Dispose(groupEnumerator);
                    }
                }
            }
        }
        finally
        {
            if (containerEnumerator != null)
            {
                EnumeratorDisposer.Dispose(containerEnumerator);
            }
        }

        return groups;
    }

    /// <summary>
    /// Adds one feature's fields to the caller's list in place, without deduplicating. Unlike
    /// CollectFields, it also resolves SchemaData against the enclosing document's schemas and adds
    /// geometry fields only once.
    /// </summary>
    private static void AddFeatureFields(KmlFeature feature, List<AttributeField> fields)
    {
        if (!SpatialReferenceStringChecker.IsBlank(FeaturePrimaryTextAccessor.GetText(feature)))
        {
            FieldListAdder.Add(fields, AttributeField.PrimaryTextField);
        }

        if (!SpatialReferenceStringChecker.IsBlank(FeatureSecondaryTextAccessor.GetText(feature)))
        {
            FieldListAdder.Add(fields, AttributeField.SecondaryTextField);
        }

        if (FeatureTimeAccessor.GetTime(feature) is TimeSpan2)
        {
            FieldListAdder.Add(fields, AttributeField.LabelField);
            FieldListAdder.Add(fields, AttributeField.DescriptionField);
        }

        if (FeatureTimeAccessor.GetTime(feature) is TimeStamp)
        {
            FieldListAdder.Add(fields, AttributeField.CategoryField);
        }

        var placemark = feature as Placemark;
        if (placemark != null)
        {
            ExtendedDataContainer extendedData = ExtendedDataAccessor.GetExtendedData(placemark);
            if (extendedData != null)
            {
                List<SchemaData> schemaDataList = PartListWrapper.GetSchemaData(extendedData);
                if (schemaDataList != null)
                {
                    // SchemaData refers to a schema by URL, and schemas are declared on documents.
                    // The parent chain is climbed until the nearest DocumentContainer. If no
                    // document encloses the placemark, its schema data adds nothing.
                    KmlFeature parent = FeatureParentAccessor.GetParent(feature);
                    while (parent != null && !(parent is DocumentContainer))
                    {
                        parent = FeatureParentAccessor.GetParent(parent);
                    }

                    var document = parent as DocumentContainer;
                    if (document != null)
                    {
                        var schemaDataEnumerator = PartEnumeratorFactory.GetEnumerator(schemaDataList);
                        try
                        {
                            while (PartMoveNext.MoveNext(ref schemaDataEnumerator))
                            {
                                string schemaUrl = SchemaDataUrlAccessor.GetSchemaUrl(PartCursor.GetCurrent(ref schemaDataEnumerator));
                                // FindSchema is given through SchemaFinder. References it cannot
                                // resolve return null and are skipped, so one bad schemaUrl does
                                // not stop the others.
                                Schema schema = FindSchema(document, schemaUrl);
                                if (schema != null)
                                {
                                    FieldListRangeAdder.AddRange(fields, GetSchemaFields(schema));
                                }
                            }
                        }
                        finally
                        {
                            schemaDataEnumerator.Dispose();
                        }
                    }
                }

                // Untyped extended data values become String fields named after each value,
                // through the second cached selector.
                List<NamedValue2> values = ExtendedDataItemsAccessor.GetItems(extendedData);
                if (values != null)
                {
                    Func<NamedValue2, NamedField> selector = CachedDelegates.RowTextSelector;
                    if (selector == null)
                    {
                        selector = new Func<NamedValue2, NamedField>(value => NamedFieldFactory.Create(SingletonHolder043.GetName(value), FieldType.String));
                        CachedDelegates.RowTextSelector = selector;
                    }

                    FieldListRangeAdder.AddRange(fields, System.Linq.Enumerable.Select<NamedValue2, NamedField>(values, selector));
                }
            }

            Geometry2 geometry = PlacemarkGeometryAccessor.GetGeometry(placemark);
            if (geometry != null)
            {
                FieldListRangeAdder.AddRange(fields, GetGeometryFields(geometry));
            }
        }

        if (feature is GroundOverlay)
        {
            FieldListAdder.Add(fields, AttributeField.CountField);
            FieldListAdder.Add(fields, AttributeField.AltitudeModeField);
            FieldListAdder.Add(fields, AttributeField.IndexField);
        }
    }

    /// <summary>
    /// Resolves a schema reference only in the "#name" form, against the given document's schemas.
    /// Examples: "#trail" splits into ["", "trail"], the location is blank, and the schema named
    /// "trail" is returned. "other.kml#trail" has a non-blank location and returns null. "trail"
    /// and "a#b#c" split into 1 and 3 parts and return null.
    /// </summary>
    private static Schema FindSchema(DocumentContainer document, string schemaUrl)
    {
        NameFilter filter = NameFilterFactory.Create();
        if (document == null)
        {
            return null;
        }

        // StringSplitOptions.None keeps empty pieces. A leading '#' therefore still yields two
        // parts, with an empty location.
        string[] parts = StringSplitter.Split(schemaUrl, '#', System.StringSplitOptions.None);
        if (parts.Length != 2)
        {
            return null;
        }

        string location = parts[0];
        filter.TargetName = parts[1];
        if (!SpatialReferenceStringChecker.IsBlank(location))
        {
            return null;
        }

        // FirstOrDefault returns null when no schema matches or the document has none. A closure
        // over filter.TargetName is used for the name comparison.
        return System.Linq.Enumerable.FirstOrDefault<Schema>(DocumentSchemasAccessor.GetSchemas(document), new Func<Schema, bool>(filter.MatchesName));
    }

    /// <summary>
    /// Returns the fields a geometry implies. A MultiGeometry returns straight away with the
    /// combined fields of its parts, recursing through nested multigeometries, so interface checks
    /// below never apply to the multi geometry itself.
    /// </summary>
    private static List<AttributeField> GetGeometryFields(Geometry2 geometry)
    {
        List<AttributeField> fields = FieldListFactory.Create();
        var multiGeometry = geometry as MultiGeometry;
        if (multiGeometry != null)
        {
            var geometryEnumerator = GeometryEnumeratorFactory.GetEnumerator(NestedShapeListFactory.GetGeometries(multiGeometry));
            try
            {
                while (GeometryEnumeratorMoveNext.MoveNext(ref geometryEnumerator))
                {
                    Geometry2 part = GeometryEnumeratorCurrent.GetCurrent(ref geometryEnumerator);
                    FieldListRangeAdder.AddRange(fields, GetGeometryFields(part));
                }
            }
            finally
            {
                geometryEnumerator.Dispose();
            }

            return fields;
        }

        // A geometry can satisfy several of these checks. For example, one that is both IPlacemark
        // and IFlagged adds sort order, altitude mode and flag fields.
        if (geometry is IPlacemark)
        {
            FieldListAdder.Add(fields, AttributeField.SortOrderField);
            FieldListAdder.Add(fields, AttributeField.AltitudeModeField);
        }

        if (geometry is IFlagged)
        {
            FieldListAdder.Add(fields, AttributeField.FlagField);
        }

        // Tracks and multi tracks add CategoryField, the same field a time stamp adds. Distinct
        // later merges the two.
        if (geometry is KmlTrack || geometry is MultiTrack)
        {
            FieldListAdder.Add(fields, AttributeField.CategoryField);
        }

        return fields;
    }

    /// <summary>
    /// Turns a schema's SimpleFields into NamedFields with a converter delegate cached on first
    /// use. The Select is lazy, so conversion runs when a caller adds the result to a list.
    /// </summary>
    private static IEnumerable<AttributeField> GetSchemaFields(Schema schema)
    {
        List<SimpleField> simpleFields = SchemaSimpleFieldsAccessor.GetSimpleFields(schema);
        Func<SimpleField, NamedField> converter = ConverterHolder.ConvertValue;
        if (converter == null)
        {
            converter = new Func<SimpleField, NamedField>(ToFieldValue);
            ConverterHolder.ConvertValue = converter;
        }

        return System.Linq.Enumerable.Select<SimpleField, NamedField>(simpleFields, converter);
    }

    private static Dictionary<Type, FieldType> FieldTypesByType => TypeFieldTypes;

    /// <summary>
    /// Looks up the SimpleField's value type in the type map. An unmapped type returns null instead
    /// of a field. Example: a SimpleField typed as long finds no entry (only string, int, uint,
    /// short, ushort, float, double and bool are mapped) and yields null.
    /// </summary>
    internal static NamedField ToFieldValue(SimpleField simpleField)
    {
        FieldType fieldType;
        if (!SingletonHolder003.TryGetValue(FieldTypesByType, SingletonHolder002.GetValueType(simpleField), out fieldType))
        {
            return null;
        }

        return NamedFieldFactory.Create(SingletonHolder004.GetName(simpleField), fieldType);
    }

    /// <summary>
    /// Builds one row of values in the same order as fields, one entry per field, nulls included.
    /// For each field the feature's own data is tried first, then the geometry state, then the
    /// cached values. Whichever source gives the first non-null value wins.
    /// </summary>
    internal static List<object> ReadRowValues(Placemark placemark, GeometryState state, Dictionary<FieldCode, object> cachedValues, IReadOnlyList<AttributeField> fields)
    {
        List<object> values = SingletonHolder005.CreateList();
        IEnumerator<AttributeField> fieldEnumerator = SingletonHolder006.GetEnumerator(fields);
        try
        {
            while (EnumeratorMoveNext2.MoveNext(fieldEnumerator))
            {
                AttributeField field = SingletonHolder007.GetCurrent(fieldEnumerator);
                // A lookup that returns a default instead of null ends the chain at that source.
                // For example, Label on a feature without a time span takes GetDefaultValue's
                // result, and the state and cache are consulted only if that default is null.
                object value = GetFeatureValue(placemark, field);
                if (value == null)
                {
                    value = GetStateValue(state, field);
                    if (value == null)
                    {
                        value = GetCachedValue(cachedValues, field);
                    }
                }

                // Every value passes through truncation, so a long string from any of the three
                // sources is cut the same way.
                value = TruncateValue(value, field);
                SingletonHolder012.Add(values, value);
            }
        }
        finally
        {
            if (fieldEnumerator != null)
            {
                EnumeratorDisposer.Dispose(fieldEnumerator);
            }
        }

        return values;
    }

    /// <summary>
    /// Reads a ground overlay's values into a dictionary keyed by field. Feature data such as text
    /// and time is tried before overlay settings. Fields with no value are left out, not stored as
    /// null, so callers must expect missing keys.
    /// </summary>
    internal static Dictionary<AttributeField, object> ReadValuesByField(GroundOverlay overlay, List<AttributeField> fields)
    {
        Dictionary<AttributeField, object> values = SingletonHolder013.CreateDictionary();
        var fieldEnumerator = SingletonHolder014.GetEnumerator(fields);
        try
        {
            while (SingletonHolder018.MoveNext(ref fieldEnumerator))
            {
                AttributeField field = SingletonHolder015.GetCurrent(ref fieldEnumerator);
                object value = GetFeatureValue(overlay, field);
                if (value == null)
                {
                    value = GetOverlayValue(overlay, field);
                }

                if (value != null)
                {
                    SingletonHolder017.Add(values, field, value);
                }
            }
        }
        finally
        {
            fieldEnumerator.Dispose();
        }

        return values;
    }

    /// <summary>
    /// Reads a field's value from the feature's own KML data, chosen by the field's code. Codes not
    /// handled here return null, so ReadRowValues moves on to the state and cache lookups.
    /// </summary>
    private static object GetFeatureValue(this KmlFeature feature, AttributeField field)
    {
        ValueFilter filter = SingletonHolder019.CreateValueFilter();
        switch (FieldCodeAccessor.GetCode(field))
        {
            case FieldCode.Id:
                return SingletonHolder020.GetId(feature);
            case FieldCode.TargetId:
                return SingletonHolder021.GetTargetId(feature);
            case FieldCode.PrimaryText:
                return FeaturePrimaryTextAccessor.GetText(feature);
            case FieldCode.SecondaryText:
                return FeatureSecondaryTextAccessor.GetText(feature);
            // Label and Description hold a time span's begin and end. Without a span they return
            // the field's default value, not null.
            case FieldCode.Label:
            {
                var timeSpan = FeatureTimeAccessor.GetTime(feature) as TimeSpan2;
                if (timeSpan == null)
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.LabelField);
                }

                return SingletonHolder023.GetBegin(timeSpan);
            }
            case FieldCode.Description:
            {
                var timeSpan = FeatureTimeAccessor.GetTime(feature) as TimeSpan2;
                if (timeSpan == null)
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.DescriptionField);
                }

                return SingletonHolder024.GetEnd(timeSpan);
            }
            // Category returns null, not a default, when there is no time stamp. This lets
            // GetStateValue supply a category from track geometry or its own default.
            case FieldCode.Category:
            {
                var timeStamp = FeatureTimeAccessor.GetTime(feature) as TimeStamp;
                if (timeStamp == null)
                {
                    return null;
                }

                return SingletonHolder025.GetWhen(timeStamp);
            }
            // A named field is looked up by name in three sources, in order of precedence. Direct
            // SimpleData comes first, then SchemaData, then plain extended data values. The first
            // source the feature has is the only one searched, even if it holds no match.
            case FieldCode.Named:
            {
                filter.ExpectedValue = field as NamedField;
                if (filter.ExpectedValue == null)
                {
                    return null;
                }

                // The ValueFilter instance carries the expected field, so the predicate methods
                // can compare each SimpleData name with it.
                if (SingletonHolder026.HasDirectData(feature))
                {
                    SimpleData match = System.Linq.Enumerable.FirstOrDefault<SimpleData>(SingletonHolder027.GetSimpleData(feature), new Func<SimpleData, bool>(filter.MatchesValue));
                    if (match == null)
                    {
                        return null;
                    }

                    return SingletonHolder028.GetValue(match);
                }

                if (SingletonHolder029.HasSchemaData(feature))
                {
                    var schemaDataEnumerator = PartEnumeratorFactory.GetEnumerator(PartListWrapper.GetSchemaData(ExtendedDataAccessor.GetExtendedData(feature)));
                    try
                    {
                        while (PartMoveNext.MoveNext(ref schemaDataEnumerator))
                        {
                            List<SimpleData> simpleData = SingletonHolder030.GetSimpleData(PartCursor.GetCurrent(ref schemaDataEnumerator));
                            SimpleData match;
                            if (simpleData == null)
                            {
                                match = null;
                            }
                            else
                            {
                                // The predicate is stored on the filter so it is built once per
                                // lookup, not once per SchemaData element.
                                Func<SimpleData, bool> predicate = filter.ValuePredicate;
                                if (predicate == null)
                                {
                                    predicate = new Func<SimpleData, bool>(filter.MatchesValueAlt);
                                    filter.ValuePredicate = predicate;
                                }

                                match = System.Linq.Enumerable.FirstOrDefault<SimpleData>(simpleData, predicate);
                            }

                            if (match != null)
                            {
                                return SingletonHolder028.GetValue(match);
                            }
                        }
                    }
                    finally
                    {
                        schemaDataEnumerator.Dispose();
                    }

                    return null;
                }

                // Without extended data there is nothing left to search and the value stays null.
                if (!SingletonHolder031.HasExtendedData(feature))
                {
                    return null;
                }

                NamedValue2 namedValue = System.Linq.Enumerable.FirstOrDefault<NamedValue2>(ExtendedDataItemsAccessor.GetItems(ExtendedDataAccessor.GetExtendedData(feature)), new Func<NamedValue2, bool>(filter.MatchesField));
                if (namedValue != null)
                {
                    return SingletonHolder032.ooy(namedValue);
                }

                return null;
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Reads values that geometry processing stored in the state's dictionary, keyed by field code.
    /// For category, sort order, altitude mode and flag, a missing entry gives the field's default
    /// value. A named field gives null when missing.
    /// </summary>
    private static object GetStateValue(this GeometryState state, AttributeField field)
    {
        Dictionary<FieldCode, object> values = SingletonHolder033.GetValues(state);
        object value;
        switch (FieldCodeAccessor.GetCode(field))
        {
            case FieldCode.Category:
                if (!SingletonHolder034.TryGetValue(values, FieldCode.Category, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.CategoryField);
                }

                return value;
            case FieldCode.SortOrder:
                if (!SingletonHolder034.TryGetValue(values, FieldCode.SortOrder, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.SortOrderField);
                }

                return value;
            case FieldCode.AltitudeMode:
                if (!SingletonHolder034.TryGetValue(values, FieldCode.AltitudeMode, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.AltitudeModeField);
                }

                // The stored altitude mode is converted to the XTools.KML.AltitudeMode enum before
                // it is returned. The value written is then the enum, whatever form it was stored
                // in.
                return EnumValueConverter.ToEnum(TypeHandleResolver.Resolve(typeof(SoldeVik.KML.AltitudeMode).TypeHandle), value);
            case FieldCode.Flag:
                if (!SingletonHolder034.TryGetValue(values, FieldCode.Flag, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.FlagField);
                }

                return value;
            case FieldCode.Named:
            {
                var namedField = field as NamedField;
                if (namedField == null)
                {
                    return null;
                }

                // Named entries live under one FieldCode.Named key. That key holds a
                // Dictionary<string, object> keyed by field name, and the cast assumes that shape.
                if (!SingletonHolder034.TryGetValue(values, FieldCode.Named, out value))
                {
                    return null;
                }

                object namedValue;
                if (!SingletonHolder035.TryGetValue((Dictionary<string, object>)value, NamedFieldNameAccessor.GetName(namedField), out namedValue))
                {
                    return null;
                }

                return namedValue;
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Note and Title come only from the caller's cached values. A missing key gives the field's
    /// default, and every other code gives null.
    /// </summary>
    private static object GetCachedValue(Dictionary<FieldCode, object> cachedValues, AttributeField field)
    {
        object value;
        switch (FieldCodeAccessor.GetCode(field))
        {
            case FieldCode.Note:
                if (!SingletonHolder034.TryGetValue(cachedValues, FieldCode.Note, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.NoteField);
                }

                return value;
            case FieldCode.Title:
                if (!SingletonHolder034.TryGetValue(cachedValues, FieldCode.Title, out value))
                {
                    return SingletonHolder022.GetDefaultValue(AttributeField.TitleField);
                }

                return value;
            default:
                return null;
        }
    }

    /// <summary>
    /// Supplies the three fields that CollectFields and AddFeatureFields add for every ground
    /// overlay. Altitude mode is returned as the AltitudeMode enum, in the same form GetStateValue
    /// uses.
    /// </summary>
    private static object GetOverlayValue(this GroundOverlay overlay, AttributeField field)
    {
        switch (FieldCodeAccessor.GetCode(field))
        {
            case FieldCode.AltitudeMode:
                return EnumValueConverter.ToEnum(TypeHandleResolver.Resolve(typeof(SoldeVik.KML.AltitudeMode).TypeHandle), SingletonHolder036.GetAltitudeMode(overlay));
            case FieldCode.Count:
                return SingletonHolder037.GetCount(overlay);
            case FieldCode.Index:
                return SingletonHolder038.GetIndex(overlay);
            default:
                return null;
        }
    }

    /// <summary>
    /// Only String fields holding string values are cut, and values of other types pass through
    /// unchanged. Example: a 300-character description becomes its first 255 characters, while a
    /// 255-character one is kept whole.
    /// </summary>
    private static object TruncateValue(object value, AttributeField field)
    {
        if (SingletonHolder039.GetFieldType(field) == FieldType.String)
        {
            int maxLength = 255;
            string text = value as string;
            if (text != null && LengthProvider.ngv(text) > maxLength)
            {
                value = ahl.njt(text, 0, maxLength);
            }
        }

        return value;
    }

    /// <summary>
    /// Fills the type map once, before first use of the class. Unsigned and signed integers of the
    /// same size share a field type.
    /// </summary>
    static FieldMapping()
    {
        Dictionary<Type, FieldType> map = SingletonHolder040.CreateTypeMap();
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(string).TypeHandle), FieldType.String);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(int).TypeHandle), FieldType.Integer);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(uint).TypeHandle), FieldType.Integer);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(short).TypeHandle), FieldType.SmallInteger);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(ushort).TypeHandle), FieldType.SmallInteger);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(float).TypeHandle), FieldType.Single);
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(double).TypeHandle), FieldType.Double);
        // Booleans are stored as SmallInteger because the mapped field types include no boolean
        // type.
        SingletonHolder041.Add(map, TypeHandleResolver.Resolve(typeof(bool).TypeHandle), FieldType.SmallInteger);
        TypeFieldTypes = map;
    }

    /// <summary>
    /// Holds the two lazily created extended data selectors that CollectFields and AddFeatureFields
    /// share. Both build the same kind of String NamedField from a value's name.
    /// </summary>
    [Serializable]
    internal sealed class CachedDelegates
    {
        public static Func<NamedValue2, NamedField> FieldTextSelector;
        public static Func<NamedValue2, NamedField> RowTextSelector;
        public static readonly CachedDelegates Instance = SingletonHolder042.CreateInstance();

        public CachedDelegates()
        {
        }
    }

    /// <summary>
    /// Carries the named field being searched for, so the lambdas in GetFeatureValue can reach it.
    /// A new instance is made for each lookup, which keeps ExpectedValue and the cached predicate
    /// local to that call.
    /// </summary>
    internal sealed class ValueFilter
    {
        public NamedField ExpectedValue;
        public Func<SimpleData, bool> ValuePredicate;

        public ValueFilter()
        {
        }

        /// <summary>
        /// MatchesValue and MatchesValueAlt make the same name comparison. One serves direct
        /// SimpleData and the other serves SchemaData children.
        /// </summary>
        internal bool MatchesValue(SimpleData data)
        {
            return TextEqualityChecker.AreEqual(SingletonHolder044.GetName(data), NamedFieldNameAccessor.GetName(this.ExpectedValue));
        }

        internal bool MatchesValueAlt(SimpleData data)
        {
            return TextEqualityChecker.AreEqual(SingletonHolder044.GetName(data), NamedFieldNameAccessor.GetName(this.ExpectedValue));
        }

        internal bool MatchesField(NamedValue2 value)
        {
            return TextEqualityChecker.AreEqual(SingletonHolder043.GetName(value), NamedFieldNameAccessor.GetName(this.ExpectedValue));
        }
    }

    /// <summary>
    /// Carries the schema name parsed from a "#name" reference into the FirstOrDefault predicate in
    /// FindSchema.
    /// </summary>
    internal sealed class NameFilter
    {
        public string TargetName;

        public NameFilter()
        {
        }

        internal bool MatchesName(Schema schema)
        {
            return StringEqualityChecker.ngt(SingletonHolder045.GetName(schema), this.TargetName);
        }
    }

    /// <summary>
    /// Caches the SimpleField converter used by GetSchemaFields. It is created on first call and
    /// reused afterwards.
    /// </summary>
    private static class ConverterHolder
    {
        public static Func<SimpleField, NamedField> ConvertValue;
    }
}
