using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    // A placemark's values for the fields of its layer: its name, description, folder, style, altitude mode,
    // symbol names and extended data, each under the field that carries it.
    internal static class PlacemarkValues
    {
        internal static List<object> GetAttributeValues(this Placemark placemark, GeometryState state, Dictionary<SpecialField, object> specialValues, GPField[] fields)
        {
            Dictionary<string, object> data = new(StringComparer.OrdinalIgnoreCase);
            foreach (NamedValue2 item in placemark.ExtendedData?.Details ?? new List<NamedValue2>())
                data[item.Name] = item.Value;
            foreach (SimpleData item in placemark.ExtendedData?.Records?.SelectMany(r => r.SimpleDataItems ?? new List<SimpleData>()) ?? Enumerable.Empty<SimpleData>())
                data[item.Name] = item.Value;
            if (state.Attributes != null && state.Attributes.TryGetValue(FieldCode.ExtendedData, out object extended) && extended is Dictionary<string, object> trackData)
                foreach (KeyValuePair<string, object> pair in trackData)
                    data[pair.Key] = pair.Value;
            data[KMLTools.KMZ_FOLDERPATH] = placemark.Parent?.Name;
            data[KMLTools.KML_NAME] = placemark.Name;
            data[KMLTools.KML_DESCRIPTION] = placemark.Description;
            data[KMLTools.KML_STYLEURLFIELDNAME] = placemark.StyleUrl;
            if (state.Attributes != null && state.Attributes.TryGetValue(FieldCode.Altitude, out object altitude))
                data[KMLTools.KML_ALTITUDEMODEFIELDNAME] = altitude?.ToString();
            data[KMLTools.KML_CONTENTTYPE] = specialValues.GetValueOrDefault(SpecialField.Symbol);
            data[KMLTools.KML_LOOKATFIELDNAME] = specialValues.GetValueOrDefault(SpecialField.LabelSymbol);
            return (fields ?? Array.Empty<GPField>()).Select(field => data.GetValueOrDefault(field.Name)).ToList();
        }
    }
}
