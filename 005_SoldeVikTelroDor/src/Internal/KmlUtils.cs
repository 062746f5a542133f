using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The additional attributes (the fields of the schemas its extended data follows) that a KML import keeps from a file.
/// </summary>
internal static class KmlUtils
{
    /// <summary>The fields of every schema of the file.</summary>
    internal static List<KmlFieldSpec> GetSchemaFields(string path)
    {
        IKmlDocument document = KmlDatasetFactory.Instance.Open(path);
        return ToFields(GetSchemas(document.Features)).ToList();
    }

    /// <summary>For each folder (by name), the fields of the schemas its placemarks' extended data follows: the layers a split import writes.</summary>
    internal static IDictionary<string, List<KmlFieldSpec>> GetNamedSequences(string path)
    {
        IKmlDocument document = KmlDatasetFactory.Instance.Open(path);
        List<KmlSchema> schemas = GetSchemas(document.Features).ToList();
        var result = new Dictionary<string, List<KmlFieldSpec>>();
        AddFolders(document.Features, schemas, result);
        return result;
    }

    /// <summary>The kinds and names of the fields kept, as the tool's statistics report them.</summary>
    internal static string EncodeFieldsConfig(IEnumerable<KmlFieldSpec> fields) =>
        string.Join(";", fields.Select(field => field.Kind + "=" + field.FieldName));

    private static IEnumerable<KmlSchema> GetSchemas(IEnumerable<KmlFeature> features)
    {
        foreach (KmlFeature feature in features ?? Enumerable.Empty<KmlFeature>())
        {
            if (feature is Document document && document.Parts != null)
                foreach (KmlSchema schema in document.Parts)
                    yield return schema;
            if (feature is NodeContainer container)
                foreach (KmlSchema schema in GetSchemas(container.Children))
                    yield return schema;
        }
    }

    private static IEnumerable<KmlFieldSpec> ToFields(IEnumerable<KmlSchema> schemas) =>
        schemas.SelectMany(schema => schema.Fields).Select(GeometryConversion.CreateFieldDefinition).Where(field => field != null).Distinct();

    private static void AddFolders(IEnumerable<KmlFeature> features, List<KmlSchema> schemas, Dictionary<string, List<KmlFieldSpec>> result)
    {
        foreach (NodeContainer container in (features ?? Enumerable.Empty<KmlFeature>()).OfType<NodeContainer>())
        {
            IEnumerable<string> urls = (container.Children ?? new List<KmlFeature>()).OfType<KmlPlacemark>()
                .Where(placemark => placemark.ExtendedData?.DataItems != null)
                .SelectMany(placemark => placemark.ExtendedData.DataItems.Select(data => data.Url?.TrimStart('#')))
                .Distinct();
            List<KmlFieldSpec> fields = ToFields(schemas.Where(schema => urls.Contains(schema.Id))).ToList();
            if (!string.IsNullOrEmpty(container.Name) && !result.ContainsKey(container.Name))
                result.Add(container.Name, fields);
            AddFolders(container.Children, schemas, result);
        }
    }
}
