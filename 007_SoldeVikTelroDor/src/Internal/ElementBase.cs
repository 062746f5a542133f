/*
 * Extends a base GPX-style element with name, description, comment, source, an optional sort
 * order, a type and link hrefs, exposes them as a flat value array, and maps them to and from XML
 * through ElementFactory and the reader helpers. ToXml writes the four non-empty text fields, then
 * the base children, then the sort order and the type. ReadXml reads them back in that same order,
 * but only from an element whose name matches ElementName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal abstract class ElementBase : GpxElementBase
{
	public static class ElementNames
	{
		public static readonly string ValueAttributeName = "URLName";
	}

	/// <summary>
	/// Backs SortOrder; null means there is no sort order, and ToXml then writes nothing for it.
	/// </summary>
	private int? cyv;

	/// <summary>
	/// Backs Depth, which neither Values nor the XML methods read or write.
	/// </summary>
	private int cyw;

	public ElementBase(GpxWriteContext context)
		: base(context)
	{
	}

	public int? SortOrder
	{
		get
		{
			return cyv;
		}
		set
		{
			cyv = value;
		}
	}

	public override object[] Values
	{
		get
		{
			// Indexes 0 to 5 are Name, Description, Comment, Source, SortOrder and Type. One href
			// per link follows them, with a null link giving a null entry.
			List<object> list = new List<object>();
			list.Add(Name);
			list.Add(Description);
			list.Add(Comment);
			list.Add(Source);
			list.Add(SortOrder);
			list.Add(Type);
			IList<GpxLink> links = Extensions;
			if (links != null && links.Count > 0)
			{
				list.AddRange(links.Select(delegate(GpxLink link)
				{
					if (link == null)
					{
						return (string)null;
					}
					return link.Href;
				}));
			}
			return list.ToArray();
		}
		set
		{
			// The first three fields need at least PrimaryItems.Length entries, and the other
			// three need TotalCount entries. A null entry keeps the current value, and link
			// entries are never read back.
			int num = value.Length;
			int num2 = PrimaryItems.Length;
			if (num >= num2)
			{
				object obj = value[0];
				if (obj != null)
				{
					Name = Convert.ToString(obj);
				}
				obj = value[1];
				if (obj != null)
				{
					Description = Convert.ToString(obj);
				}
				obj = value[2];
				if (obj != null)
				{
					Comment = Convert.ToString(obj);
				}
			}
			if (value.Length < TotalCount)
			{
				return;
			}
			object obj2 = value[3];
			if (obj2 != null)
			{
				Source = Convert.ToString(obj2);
			}
			// A value that Convert.ToInt32 rejects, such as "abc" or one out of int range, is
			// ignored and SortOrder keeps its previous value.
			try
			{
				object obj3 = value[4];
				if (obj3 != null)
				{
					SortOrder = new int?(Convert.ToInt32(obj3));
				}
			}
			catch
			{
			}
			object obj4 = value[5];
			if (obj4 != null)
			{
				Type = Convert.ToString(obj4);
			}
		}
	}

	public override XElement ToXml(XNamespace awsEntryNameSpace = null)
	{
		XElement xElement = base.ToXml(awsEntryNameSpace);
		if (!string.IsNullOrEmpty(Name))
		{
			xElement.Add(ElementFactory.Create(awsEntryNameSpace, XmlNames.DefaultName, Name));
		}
		if (!string.IsNullOrEmpty(Comment))
		{
			xElement.Add(ElementFactory.Create(awsEntryNameSpace, XmlNames.TertiaryName, Comment));
		}
		if (!string.IsNullOrEmpty(Description))
		{
			xElement.Add(ElementFactory.Create(awsEntryNameSpace, XmlNames.SecondaryName, Description));
		}
		if (!string.IsNullOrEmpty(Source))
		{
			xElement.Add(ElementFactory.Create(awsEntryNameSpace, XmlNames.QuaternaryName, Source));
		}
		WriteChildren(xElement, awsEntryNameSpace);
		// The sort order is written only when set, under ElementNames.ValueAttributeName, after
		// the children.
		int? num = SortOrder;
		if (num.HasValue)
		{
			XElement xElement2 = xElement;
			XNamespace xNamespace = awsEntryNameSpace;
			string valueAttributeName = ElementNames.ValueAttributeName;
			num = SortOrder;
			xElement2.Add(ElementFactory.Create(xNamespace, valueAttributeName, num.Value));
		}
		if (!string.IsNullOrEmpty(Type))
		{
			xElement.Add(ElementFactory.Create(awsEntryNameSpace, XmlNames.QuinaryName, Type));
		}
		ReadValues(xElement);
		return xElement;
	}

	public override void ReadXml(XElement element)
	{
		// A null element or one with another name leaves every property unchanged.
		if (element == null)
		{
			return;
		}
		if (!ElementQuery.HasName(element, ElementName))
		{
			return;
		}
		base.ReadXml(element);
		Name = AttributeReader.ReadValue(element, XmlNames.DefaultName);
		Comment = AttributeReader.ReadValue(element, XmlNames.TertiaryName);
		Description = AttributeReader.ReadValue(element, XmlNames.SecondaryName);
		Source = AttributeReader.ReadValue(element, XmlNames.QuaternaryName);
		ReadChildren(element);
		SortOrder = NullableIntReader.Read(element, ElementNames.ValueAttributeName);
		Type = AttributeReader.ReadValue(element, XmlNames.QuinaryName);
		WriteValues(element);
	}

	public int Depth
	{
		get
		{
			return cyw;
		}
		set
		{
			cyw = value;
		}
	}
}
