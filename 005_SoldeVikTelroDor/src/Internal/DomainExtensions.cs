/*
 * Converts geodatabase domains into FieldDomain descriptions, and moves DomainDefinition lists to
 * and from XML text. Two converters do the same mapping, one from the core data Domain and one
 * from the CIM Domain. A coded value domain becomes a CodedValueDomain3 with a code-to-name
 * dictionary, a range domain becomes a FeatureLayer2 with its bounds, and then name, description
 * and field type are copied. XmlSerialize writes each domain as a Domain element with its codes or
 * bounds as invariant text. DeserializeDomains reads that shape back, parsing each value by field
 * type before handing it to the domain.
 */
using ADLC = ArcGIS.Core.Data;
using ANOTHER_CIM = ArcGIS.Core.Internal.CIM;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DomainExtensions
    {
        public static FieldDomain ToDomainDescription(this ADLC.Domain domain)
        {
            if (domain == null)
                return null;

            FieldDomain result = null;
            if (domain is ADLC.CodedValueDomain codedValueDomain)
            {
                var coded = new CodedValueDomain3();
                // ToDictionary throws if two pairs share a code, so a domain with a repeated code
                // fails the whole conversion.
                coded.CodedValues = codedValueDomain.GetCodedValuePairs().ToDictionary(a => a.Key, a => a.Value);
                result = coded;
            }
            else if (domain is ADLC.RangeDomain rangeDomain)
            {
                var range = new FeatureLayer2();
                // The bounds are stored as GetMinValue and GetMaxValue return them, with no
                // conversion to the field type.
                range.MinValue = rangeDomain.GetMinValue();
                range.MaxValue = rangeDomain.GetMaxValue();
                result = range;
            }

            // Any other kind of domain has no description here and returns null before the shared
            // properties are copied.
            if (result == null)
                return null;

            result.Name = domain.GetName();
            result.Description = domain.GetDescription();
            result.FieldType = FieldTypeConverter.drsi(domain.GetFieldType());

            return result;
        }

        public static FieldDomain ToCimDomainDescription(this ANOTHER_CIM.Domain domain)
        {
            if (domain == null)
                return null;

            FieldDomain result = null;
            if (domain is ANOTHER_CIM.CodedValueDomain codedValueDomain)
            {
                var coded = new CodedValueDomain3();
                coded.CodedValues = codedValueDomain.CodedValues.ToDictionary(a => a.Code, a => a.Name);
                result = coded;
            }
            else if (domain is ANOTHER_CIM.RangeDomain rangeDomain)
            {
                var range = new FeatureLayer2();
                range.MinValue = rangeDomain.MinValue;
                range.MaxValue = rangeDomain.MaxValue;
                result = range;
            }

            if (result == null)
                return null;

            result.Name = domain.DomainName;
            result.Description = domain.Description;
            // Unlike the core version, the CIM field type is cast by its numeric value instead of
            // going through FieldTypeConverter.drsi.
            result.FieldType = (FieldType)domain.FieldType;

            return result;
        }
            /// <summary>The domains as the XML the domain manager puts on the clipboard.</summary>
        public static string XmlSerialize(this IEnumerable<DomainDefinition> domains) => new XElement("Domains", domains.Select(domain =>
        {
            // Null names and descriptions are written as empty attributes, so DeserializeDomains
            // reads them back as empty strings, not null.
            var element = new XElement("Domain", new XAttribute("Name", domain.Name ?? string.Empty), new XAttribute("Description", domain.Description ?? string.Empty),
                new XAttribute("Type", domain.Type), new XAttribute("FieldType", domain.FieldType), new XAttribute("MergePolicy", domain.MergePolicy), new XAttribute("SplitPolicy", domain.SplitPolicy));
            // Only these two implementations get extra content; any other DomainDefinition is
            // written with its attributes alone.
            if (domain is RangeDomainImpl range)
                element.Add(new XAttribute("MinValue", WriteValue(range.MinValue)), new XAttribute("MaxValue", WriteValue(range.MaxValue)));
            else if (domain is CodedValueDomain2 coded)
                element.Add(Enumerable.Range(0, coded.Count).Select(i => new XElement("CodedValue",
                    new XAttribute("Code", WriteValue(coded.GetValue(i))), new XAttribute("Name", coded.GetName(i) ?? string.Empty))));
            return element;
        })).ToString();

        /// <summary>The domains of the XML that <see cref="XmlSerialize"/> writes, as new domains.</summary>
        public static IEnumerable<DomainDefinition> DeserializeDomains(string xml) => XElement.Parse(xml).Elements("Domain").Select(element =>
        {
            // Type, FieldType, MergePolicy and SplitPolicy must be present and hold enum member
            // names, as XmlSerialize writes them. Enum.Parse throws on a missing or unknown value,
            // and because of ToList that stops the whole list.
            DomainDefinition domain = Enum.Parse<DomainType>((string)element.Attribute("Type")) == DomainType.Range ? new RangeDomainImpl() : new CodedValueDomain2();
            domain.Name = (string)element.Attribute("Name");
            domain.Description = (string)element.Attribute("Description");
            domain.FieldType = Enum.Parse<DomainFieldType>((string)element.Attribute("FieldType"));
            domain.MergePolicy = Enum.Parse<DomainMergePolicy>((string)element.Attribute("MergePolicy"));
            domain.SplitPolicy = Enum.Parse<DomainSplitPolicy>((string)element.Attribute("SplitPolicy"));
            // Both bounds must convert for either to be set; if TryConvertValue rejects one, the
            // range keeps the bounds it was created with.
            if (domain is RangeDomainImpl range && range.TryConvertValue(ReadValue(domain.FieldType, (string)element.Attribute("MinValue")), out object min)
                && range.TryConvertValue(ReadValue(domain.FieldType, (string)element.Attribute("MaxValue")), out object max))
                (range.MinValue, range.MaxValue) = (min, max);
            else if (domain is CodedValueDomain2 coded)
                foreach (XElement codedValue in element.Elements("CodedValue"))
                    coded.AddEntry(ReadValue(domain.FieldType, (string)codedValue.Attribute("Code")), (string)codedValue.Attribute("Name"));
            return domain;
        }).ToList();

        // A value as invariant text (a time with its seconds).
        private static string WriteValue(object value) =>
            value is TimeOnly time ? time.ToString("T", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

        // A value as XmlSerialize writes it, read in the invariant culture for the domain to convert: a date, a whole or a decimal number, else the text.
        private static object ReadValue(DomainFieldType type, string text) => type switch
        {
            DomainFieldType.String => text,
            DomainFieldType.Date or DomainFieldType.DateOnly or DomainFieldType.TimeOnly
                => DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : text,
            _ => long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole) ? whole
                : double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : text,
        };
    }
}
