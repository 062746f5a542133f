/*
 * Holds one imported feature as WKB geometry bytes plus its attribute values.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    public class Feature
    {
        public byte[] WKB { get; set; }
        public object[] Attributes { get; set; }
    }
}
