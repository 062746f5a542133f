/*
 * Builds a map from each requested field spec to a value, taking it first from the KML feature
 * itself and, when that yields null, from a second source: the record's Data dictionary for
 * placemarks, or overlay properties for ground overlays. Three private extension lookups each
 * switch on field.Kind and return null for kinds they do not handle, which is what lets the
 * fallback take over. A value can still be null after both lookups and is stored as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal;

internal static class AttributeValueBuilder
{
    internal static Dictionary<KmlFieldSpec, object> BuildValueMap(KmlPlacemark placemark, FeatureRecord record, IReadOnlyList<KmlFieldSpec> fields)
    {
        var dictionary = new Dictionary<KmlFieldSpec, object>();
        foreach (var field in fields)
        {
            object? obj = placemark.GetValue(field);
            if (obj == null)
                obj = record.GetValue(field);
            // The null-forgiving operator only silences the compiler; a null from both lookups is
            // still stored.
            var value = obj!;

            // The indexer is used rather than Add, so a spec repeated in fields overwrites its
            // earlier entry instead of throwing.
            dictionary[field] = value;
        }
        return dictionary;
    }

    internal static Dictionary<KmlFieldSpec, object> BuildValueMapFromList(GroundOverlay overlay, List<KmlFieldSpec> fields)
    {
        var dictionary = new Dictionary<KmlFieldSpec, object>();
        foreach (var field in fields)
        {
            // The cast makes the KmlFeature lookup run first; without it, overload resolution
            // would pick the GroundOverlay lookup for both calls.
            object? obj = ((KmlFeature)overlay).GetValue(field);
            if (obj == null)
                obj = overlay.GetValue(field);
            var value = obj!;

            dictionary[field] = value;
        }
        return dictionary;
    }

    /// <summary>
    /// Color and Width come from Point only when it is a KmlTimeSpan, otherwise from the spec
    /// defaults; Fill comes from a KmlTimeStamp's When, or null.
    /// </summary>
    private static object? GetValue(this KmlFeature feature, KmlFieldSpec field)
    {
        object? value = null;
        switch (field.Kind)
        {
            case KmlField.Name:
                value = feature.Name;
                break;
            case KmlField.Description:
                value = feature.Description;
                break;
            case KmlField.Visibility:
                value = feature.IsVisible;
                break;
            case KmlField.Open:
                value = feature.IsOpen;
                break;
            case KmlField.Color:
                var beginSpan = feature.Point as KmlTimeSpan;
                value = (beginSpan != null) ? beginSpan.Begin : KmlFieldSpec.ColorField.DefaultValue;
                break;
            case KmlField.Width:
                var endSpan = feature.Point as KmlTimeSpan;
                value = (endSpan != null) ? endSpan.End : KmlFieldSpec.WidthField.DefaultValue;
                break;
            case KmlField.Fill:
                var stamp = feature.Point as KmlTimeStamp;
                value = (stamp != null) ? stamp.When : null;
                break;
            case KmlField.Untagged:
                {
                    // Untagged kinds resolve only for SchemaField specs; any other spec yields
                    // null here.
                    if (field is not SchemaField schemaField)
                        break;

                    // The sources are tried in order and the first one present wins even without a
                    // match. For example, if HasTimeSpans is true but no entry has the name, the
                    // result is null, ExtendedData is never searched, and the record fallback
                    // decides.
                    if (feature.HasTimeSpans)
                    {
                        // string.Equals without a comparison argument is ordinal, so field names
                        // must match case exactly.
                        SimpleData? simpleData = feature.TimeSpans.FirstOrDefault(data => string.Equals(data.Name, schemaField.FieldName));
                        value = simpleData?.Value;
                        break;
                    }

                    if (feature.HasNumericData)
                    {
                        foreach (SchemaData schemaData in feature.ExtendedData.DataItems)
                        {
                            SimpleData? match = schemaData.SimpleDataItems?.FirstOrDefault(data => string.Equals(data.Name, schemaField.FieldName));
                            if (match != null)
                            {
                                value = match.Value;
                                // This break leaves only the foreach, so the first SchemaData
                                // holding the name wins.
                                break;
                            }
                        }
                        break;
                    }

                    if (feature.HasStringData)
                    {
                        DataItem? item = feature.ExtendedData.DataEntries.FirstOrDefault(data => string.Equals(data.Name, schemaField.FieldName));
                        value = item?.Value;
                    }
                    break;
                }
        }
        return value;
    }

    /// <summary>
    /// A missing key gives the spec's default for every handled kind except Untagged, which falls
    /// back to null. Fill is read from the Timestamp key and Label from the Extrude key.
    /// </summary>
    private static object? GetValue(this FeatureRecord record, KmlFieldSpec field)
    {
        Dictionary<KmlField, object> values = record.Data;
        object? obj = null;
        switch (field.Kind)
        {
            case KmlField.Fill:
                obj = values.TryGetValue(KmlField.Timestamp, out var when) ? when : KmlFieldSpec.FillField.DefaultValue;
                break;
            case KmlField.Label:
                obj = values.TryGetValue(KmlField.Extrude, out var extrude) ? extrude : KmlFieldSpec.LabelField.DefaultValue;
                break;
            case KmlField.AltitudeMode:
                // Enum.ToObject turns the stored number into an AltitudeMode and throws if the
                // stored object is not an integral or enum value.
                obj = values.TryGetValue(KmlField.AltitudeMode, out var altitudeMode)
                    ? Enum.ToObject(typeof(AltitudeMode), altitudeMode)
                    : KmlFieldSpec.AltitudeModeField.DefaultValue;
                break;
            case KmlField.Tessellate:
                obj = values.TryGetValue(KmlField.Tessellate, out var tessellate) ? tessellate : KmlFieldSpec.TessellateField.DefaultValue;
                break;
            case KmlField.Untagged:
                {
                    if (field is not SchemaField schemaField)
                        break;

                    if (!values.TryGetValue(KmlField.ExtendedData, out var extendedData))
                        break;

                    // The cast throws InvalidCastException if the ExtendedData entry is not a
                    // Dictionary<string, object>.
                    if (((Dictionary<string, object>)extendedData).TryGetValue(schemaField.FieldName, out var fieldValue))
                        obj = fieldValue;
                    break;
                }
        }
        return obj;
    }

    private static object? GetValue(this GroundOverlay overlay, KmlFieldSpec field)
    {
        object? value = null;
        switch (field.Kind)
        {
            case KmlField.AltitudeMode:
                value = Enum.ToObject(typeof(AltitudeMode), overlay.AltitudeMode);
                break;
            case KmlField.Altitude:
                value = overlay.Altitude;
                break;
            case KmlField.Extrude:
                // The Extrude kind is answered with the overlay's DrawOrder.
                value = overlay.DrawOrder;
                break;
        }
        return value;
    }
}
