/*
 * Holds five address fields and converts them to and from an XML element and a labelled text form.
 * ToXml writes each non-empty field as a child element, and FromXml reads the same element names
 * back into the same properties, so an XML round trip keeps every non-empty value. ToString joins
 * labelled non-empty fields with a separator. Parse splits text into parts, splits each part into
 * a key and a value, and sets only the fields whose key it recognises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PostalAddress : IGpxSerializable, IGpxLink
{
	internal const string RootElementName = "Address";

	private string street;

	private string city;

	private string region;

	private string postalCode;

	private string country;

	public string Street
	{
		get
		{
			return street;
		}
		set
		{
			street = value;
		}
	}

	public string City
	{
		get
		{
			return city;
		}
		set
		{
			city = value;
		}
	}

	public string Region
	{
		get
		{
			return region;
		}
		set
		{
			region = value;
		}
	}

	public string PostalCode
	{
		get
		{
			return postalCode;
		}
		set
		{
			postalCode = value;
		}
	}

	public string Country
	{
		get
		{
			return country;
		}
		set
		{
			country = value;
		}
	}

	public XElement ToXml(XNamespace ns = null)
	{
		// A null namespace becomes XNamespace.None, so the child elements are written unqualified.
		ns = ns ?? XNamespace.None;
		// The element names map PostalCode to postal_code, Region to street_name, City to
		// street_number, Street to business_name and Country to business_prf, and FromXml uses the
		// same mapping.
		XElement val = new XElement(ns + "Address");
		if (!string.IsNullOrEmpty(PostalCode))
		{
			val.Add(new XElement(ns + "postal_code", PostalCode));
		}
		if (!string.IsNullOrEmpty(Region))
		{
			val.Add(new XElement(ns + "street_name", Region));
		}
		if (!string.IsNullOrEmpty(City))
		{
			val.Add(new XElement(ns + "street_number", City));
		}
		if (!string.IsNullOrEmpty(Street))
		{
			val.Add(new XElement(ns + "business_name", Street));
		}
		if (!string.IsNullOrEmpty(Country))
		{
			val.Add(new XElement(ns + "business_prf", Country));
		}
		return val;
	}

	public void FromXml(XElement element)
	{
		if (element != null)
		{
			// Children are looked up in the element's own default namespace. A missing child sets
			// its property to null, which replaces any earlier value. A null element leaves every
			// field unchanged.
			PostalCode = element.Element(element.GetDefaultNamespace() + "postal_code")?.Value;
			Region = element.Element(element.GetDefaultNamespace() + "street_name")?.Value;
			City = element.Element(element.GetDefaultNamespace() + "street_number")?.Value;
			Street = element.Element(element.GetDefaultNamespace() + "business_name")?.Value;
			Country = element.Element(element.GetDefaultNamespace() + "business_prf")?.Value;
		}
	}

	public override string ToString()
	{
		List<string> list = new List<string>();
		// Fields are emitted in the order Street, City, Region, PostalCode, Country, and empty
		// ones are skipped, so an address with no fields produces an empty string.
		if (!string.IsNullOrEmpty(Street))
		{
			list.Add(StringDecryptor.DecryptString("", 58842) + Street);
		}
		if (!string.IsNullOrEmpty(City))
		{
			list.Add(StringDecryptor.DecryptString("", 60135) + City);
		}
		if (!string.IsNullOrEmpty(Region))
		{
			list.Add(StringDecryptor.DecryptString("", 57664) + Region);
		}
		if (!string.IsNullOrEmpty(PostalCode))
		{
			list.Add(StringDecryptor.DecryptString("", 63699) + PostalCode);
		}
		if (!string.IsNullOrEmpty(Country))
		{
			list.Add(StringDecryptor.DecryptString("", 60567) + Country);
		}
		return string.Join(StringDecryptor.DecryptString("", 61707), list);
	}

	public void Parse(string text)
	{
		// Null or whitespace text returns early and leaves every field as it was.
		if (string.IsNullOrWhiteSpace(text))
		{
			return;
		}
		string[] source = text.Split(new string[1] { StringDecryptor.DecryptString("", 57523) }, StringSplitOptions.RemoveEmptyEntries);
		// pairs is a deferred query, so each FirstOrDefault below splits the parts again.
		IEnumerable<string[]> pairs = source.Select((string part) => part.Split(new string[1] { StringDecryptor.DecryptString("", 59970) }, StringSplitOptions.RemoveEmptyEntries));
		// When a key appears more than once, the first occurrence wins.
		string[] streetPair = pairs.FirstOrDefault((string[] pair) => pair[0].Equals(StringDecryptor.DecryptString("", 62394)));
		string[] cityPair = pairs.FirstOrDefault((string[] pair) => pair[0].Equals(StringDecryptor.DecryptString("", 62894)));
		string[] regionPair = pairs.FirstOrDefault((string[] pair) => pair[0].Equals(StringDecryptor.DecryptString("", 60422)));
		string[] postalCodePair = pairs.FirstOrDefault((string[] pair) => pair[0].Equals(StringDecryptor.DecryptString("", 60338)));
		string[] countryPair = pairs.FirstOrDefault((string[] pair) => pair[0].Equals(StringDecryptor.DecryptString("", 60782)));
		// Text that splits into parts but contains none of the five keys throws a plain Exception,
		// and no field is changed.
		if (streetPair == null && cityPair == null && regionPair == null && postalCodePair == null && countryPair == null)
		{
			throw new Exception();
		}
		if (streetPair != null)
		{
			// Only the second piece is used as the value, so anything after a further separator is
			// dropped. Fields whose key is absent keep their previous values.
			Street = streetPair[1];
		}
		if (cityPair != null)
		{
			City = cityPair[1];
		}
		if (regionPair != null)
		{
			Region = regionPair[1];
		}
		if (postalCodePair != null)
		{
			PostalCode = postalCodePair[1];
		}
		if (countryPair != null)
		{
			Country = countryPair[1];
		}
	}
}
