/*
 * Holds two lists read from an XML element: schema-typed records and named values. ReadXml
 * rebuilds both lists from child elements and drops entries that carry no usable content. ToXml
 * writes the kept entries back as child elements, all records first and then all details. ReadXml
 * replaces both lists, so it discards any earlier contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ExtendedDataContainer
	{
		internal const string ElementName = "ExtendedData";

		private List<SchemaData> records;

		private List<NamedValue2> details;

		public List<SchemaData> Records
		{
			get
			{
				return this.records;
			}
			set
			{
				this.records = value;
			}
		}

		public List<NamedValue2> Details
		{
			get
			{
				return this.details;
			}
			set
			{
				this.details = value;
			}
		}

		/// <summary>
		/// Throws on a null element. Otherwise it assigns new lists even when no matching children
		/// exist, leaving them empty rather than null.
		/// </summary>
		protected internal void ReadXml(XElement b)
		{
			bool flag = b == null;
			if (flag)
			{
				throw ExceptionFactory.Create(StringDecoder.Decode("", 58794));
			}
			List<XElement> list = b.Elements(StringDecoder.Decode("", 58839)).ToList<XElement>();
			this.Records = new List<SchemaData>(list.Count);
			foreach (XElement p in list)
			{
				SchemaData record = new SchemaData();
				record.LoadFromXml(p);
				// A record is kept only if it has a schema URL and at least one simple data or
				// simple array item; a record with a URL, zero data items and two array items is
				// kept.
				bool flag2 = SpatialReferenceStringChecker.IsNullOrEmpty(record.SchemaUrl);
				if (!flag2)
				{
					bool flag3 = record.SimpleDataItems == null || record.SimpleDataItems.Count <= 0;
					if (flag3)
					{
						bool flag4 = record.SimpleArrayItems == null || record.SimpleArrayItems.Count <= 0;
						if (flag4)
						{
							continue;
						}
					}
					this.Records.Add(record);
				}
			}
			List<XElement> list2 = b.Elements(StringDecoder.Decode("", 58229)).ToList<XElement>();
			this.Details = new List<NamedValue2>(list2.Count);
			foreach (XElement p in list2)
			{
				NamedValue2 detail = new NamedValue2();
				detail.ReadXml(p);
				// Details with a null or empty name are dropped.
				bool flag5 = SpatialReferenceStringChecker.IsNullOrEmpty(detail.Name);
				if (!flag5)
				{
					this.Details.Add(detail);
				}
			}
		}

		protected internal XElement ToXml()
		{
			XElement xelement = new XElement(StringDecoder.Decode("", 62406));
			// Null lists are skipped, so a container with neither list set yields an empty
			// element.
			bool flag = this.Records != null;
			if (flag)
			{
				foreach (SchemaData record in this.Records)
				{
					xelement.Add(record.ToXml());
				}
			}
			bool flag2 = this.Details != null;
			if (flag2)
			{
				foreach (NamedValue2 t in this.Details)
				{
					xelement.Add(t.WriteXml());
				}
			}
			return xelement;
		}
	}
}
