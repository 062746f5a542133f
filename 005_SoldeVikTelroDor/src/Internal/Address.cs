/*
 * Holds five address fields and converts them to and from an XML element and a flat "key=value"
 * string. ToXml and FromXml use the XML element names Street, Country, Admin_State, Admin_City and
 * Zip, so State, City and PostalCode are stored under names that differ from their properties.
 * ToString joins the non-blank fields with ", ", and Parse reads that kind of string back by
 * splitting it into pairs and matching keys. Every path skips blank fields rather than writing
 * empty entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    sealed class Address : IXmlSerializable2, IStringSerializable
    {
        /// <summary>
        /// Root element name that ToXml gives the element it builds.
        /// </summary>
        internal const string Tag = "Address";

        private string _street;
        private string _city;
        private string _state;
        private string _country;
        private string _postalCode;

        /// <summary>
        /// The street value
        /// </summary>
        public string Street
        {
            get => _street;
            set => _street = value;
        }

        /// <summary>
        /// The city value
        /// </summary>
        public string City
        {
            get => _city;
            set => _city = value;
        }

        /// <summary>
        /// The state value
        /// </summary>
        public string State
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// The country value
        /// </summary>
        public string Country
        {
            get => _country;
            set => _country = value;
        }

        /// <summary>
        /// The postal code value
        /// </summary>
        public string PostalCode
        {
            get => _postalCode;
            set => _postalCode = value;
        }

        /// <summary>
        /// A null namespace becomes XNamespace.None, so the elements are unqualified. Children come
        /// out in the order Street, Admin_State, Country, Admin_City, Zip, and blank fields get no
        /// element at all.
        /// </summary>
        public XElement ToXml(XNamespace ns = null)
        {
            ns ??= XNamespace.None;
            var result = new XElement(ns + Tag);

            if (!string.IsNullOrWhiteSpace(Street))
                result.Add(new XElement(ns + "Street", Street));
            if (!string.IsNullOrWhiteSpace(State))
                result.Add(new XElement(ns + "Admin_State", State));
            if (!string.IsNullOrWhiteSpace(Country))
                result.Add(new XElement(ns + "Country", Country));
            if (!string.IsNullOrWhiteSpace(City))
                result.Add(new XElement(ns + "Admin_City", City));
            if (!string.IsNullOrWhiteSpace(PostalCode))
                result.Add(new XElement(ns + "Zip", PostalCode));

            return result;
        }

        /// <summary>
        /// A null element leaves every field unchanged. Otherwise all five fields are assigned, so
        /// a value already held is replaced by whatever GetStringValue yields for a child that is
        /// absent.
        /// </summary>
        public void FromXml(XElement xmlElement)
        {
            if (xmlElement is null)
                return;

            PostalCode = xmlElement.GetStringValue("Zip");
            Country = xmlElement.GetStringValue("Country");
            State = xmlElement.GetStringValue("Admin_State");
            City = xmlElement.GetStringValue("Admin_City");
            Street = xmlElement.GetStringValue("Street");
        }

        /// <summary>
        /// Pairs come out in the order City, Country, State, Street, postal code. For example, City
        /// "Oslo" and Street "Main 1" with the other fields blank give "City=Oslo, Street=Main 1".
        /// If every field is blank, the result is an empty string.
        /// </summary>
        public override string ToString()
        {
            var args = new List<string>();

            if (!string.IsNullOrWhiteSpace(City))
                args.Add($"City={City}");

            if (!string.IsNullOrWhiteSpace(Country))
                args.Add(StringResourceDecoder.Decrypt("", 58466) + Country);

            if (!string.IsNullOrWhiteSpace(State))
                args.Add(StringResourceDecoder.Decrypt("", 60612) + State);

            if (!string.IsNullOrWhiteSpace(Street))
                args.Add($"Street={Street}");

            if (!string.IsNullOrWhiteSpace(PostalCode))
                args.Add(StringResourceDecoder.Decrypt("", 59199) + PostalCode);

            return string.Join(", ", args);
        }

        /// <summary>
        /// Blank input returns at once with no change. The Select is deferred, so each
        /// FirstOrDefault below splits the string again. Keys are compared exactly, including case.
        /// Each value is the text between the first and second "="; any later "=" segments are
        /// dropped. A key with nothing after "=" leaves a one-element array, so reading [1] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void Parse(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return;

            var addressSplit = address.Split(new[] { StringResourceDecoder.Decrypt("", 58864) }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { "=" }, StringSplitOptions.RemoveEmptyEntries));
            var city = addressSplit.FirstOrDefault(p => p[0] == nameof(City));
            var state = addressSplit.FirstOrDefault(p => p[0] == nameof(State));
            var country = addressSplit.FirstOrDefault(p => p[0] == nameof(Country));
            var postalCode = addressSplit.FirstOrDefault(p => p[0] == StringResourceDecoder.Decrypt("", 58454));
            var street = addressSplit.FirstOrDefault(p => p[0] == nameof(Street));

            // Non-blank text with no recognised key is rejected, whereas blank text is ignored
            // silently.
            if (city is null && state is null && country is null && postalCode is null && street is null)
                throw new FormatException();

            // Only the keys that were found overwrite their fields; the other fields keep their
            // earlier values.
            if (city is not null)
                this.City = city[1];
            if (state is not null)
                this.State = state[1];
            if (country is not null)
                this.Country = country[1];
            if (postalCode is not null)
                this.PostalCode = postalCode[1];
            if (street is not null)
                this.Street = street[1];
        }
    }
}
