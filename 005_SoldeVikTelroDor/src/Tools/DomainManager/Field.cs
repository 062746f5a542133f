/*
 * Pairs a field's name with the name of its domain.
 */
using ArcGIS.Core.Data.DDL;


namespace SoldeVik.TelroDor.Tools.DomainManager
{
    public sealed class Field
    {
        public string Name { get; set; }
        public string DomainName { get; set; }
    }
}
