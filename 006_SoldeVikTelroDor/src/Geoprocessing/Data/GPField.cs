/*
 * Holds a field's name, type string, alias, domain and precision for output, plus an internal
 * field type resolved from the type string.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Data
{
    /// <summary>
    /// A minimal Field implementation suitable for outputting to the XDT table.
    /// </summary>
    public class GPField
    {
        public GPField(string name, string type, string alias = null, string domain = null, int precision = 0)
        {
            Name = name;
            Type = type;
            Alias = alias;
            Domain = domain;
            Precision = precision;
            // Resolved only here, so assigning Type later leaves ObjectFieldType unchanged.
            ObjectFieldType = SingletonHolder0572.rtt(type);
        }

        public string Name { get; set; }
        public string Type { get; set; }
        public string Alias { get; set; }
        public string Domain { get; set; }
        public int Precision { get; set; }
        public string Format { get; set; }
        internal Objects.Data.FieldType ObjectFieldType { get; set; }
    }
}
