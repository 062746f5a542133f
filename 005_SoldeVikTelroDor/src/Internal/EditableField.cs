/*
 * Exposes one attribute of an ArcGIS Inspector record as a field description with an editable
 * value. The constructor caches the field's domain and scale, logging instead of throwing if that
 * lookup fails. The Value setter compares the new value with the current one and, when they
 * differ, applies it on a background task; subtype fields go through the inspector's
 * ChangeSubtype. GetDisplayTextAsync turns the current value into text by checking null, geometry,
 * blob, raster, subtype, coded domain, date and time in that order before an async lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Editing.Attributes;
using Attribute = ArcGIS.Desktop.Editing.Attributes.Attribute;

namespace SoldeVik.TelroDor.Internal;

internal sealed class EditableField : IFieldInfo, IInfoItem
{
	private readonly IFeatureRecord record;

	private readonly Inspector inspector;

	private readonly Attribute attribute;

	private readonly FieldDomain domain;

	private readonly int scale;

	private bool isIncluded;

	internal EditableField(IFeatureRecord record, Inspector inspector, Attribute attribute)
	{
		this.record = record;
		this.inspector = inspector;
		this.attribute = attribute;
		try
		{
			ArcGIS.Core.Data.Field field = this.attribute.GetField();
			domain = field.GetDomain(null).ToDomainDescription();
			scale = field.Scale;
		}
		catch (Exception ex)
		{
			// On failure, domain stays null and scale stays 0, so Scale reports 0 and Domain
			// depends only on the attribute's own domain.
			SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 58239));
		}
	}

	public string Alias => attribute.FieldAlias;

	public string Name => attribute.FieldName;

	public SoldeVik.TelroDor.Objects.Data.FieldType Type => FieldTypeConverter.drsi(attribute.FieldType);

	public int Length => attribute.Length;

	public int Precision => attribute.Precision;

	public int Scale => scale;

	public bool IsEditable
	{
		get
		{
			if (!record.IsEditable || !attribute.IsEditable)
			{
				return false;
			}
			// Blob, raster and geometry fields are read-only here even when both the record and
			// the attribute allow editing.
			return attribute.FieldType != ArcGIS.Core.Data.FieldType.Blob
				&& attribute.FieldType != ArcGIS.Core.Data.FieldType.Raster
				&& attribute.FieldType != ArcGIS.Core.Data.FieldType.Geometry;
		}
	}

	public bool IsNullable => attribute.IsNullable;

	public bool IsHidden
	{
		get
		{
			return isIncluded;
		}
		set
		{
			isIncluded = value;
		}
	}

	/// <summary>
	/// True if either the attribute reports a domain or the constructor cached one.
	/// </summary>
	public bool HasDomain => attribute.HasDomain || domain != null;

	public FieldDomain Domain
	{
		get
		{
			ArcGIS.Core.Data.Domain attributeDomain = attribute.Domain;
			// The attribute's current domain is preferred, and the cached domain from construction
			// is only the fallback.
			if (attributeDomain == null)
			{
				return domain;
			}
			return attributeDomain.ToDomainDescription();
		}
	}

	public bool IsSubtype => attribute.IsSubtype;

	public IReadOnlyList<FieldSubtype> Subtypes
	{
		get
		{
			return attribute.Subtypes.Select((ArcGIS.Core.Data.Subtype a) => new FieldSubtype(a.GetCode(), a.GetName())).ToArray<FieldSubtype>();
		}
	}

	public object Value
	{
		get
		{
			return attribute.CurrentValue;
		}
		set
		{
			// Two null-like values count as equal. Otherwise object.Equals compares boxed values
			// by type, so setting int 5 over a stored long 5 is treated as a change.
			bool unchanged = SingletonHolder4236.IsNull(value)
				? SingletonHolder4236.IsNull(attribute.CurrentValue)
				: object.Equals(value, attribute.CurrentValue);
			if (unchanged)
			{
				return;
			}
			// The write runs on a thread-pool task, so the setter returns before the value is
			// applied, and TryApply's bool result is not checked here.
			SingletonHolder2127.Forget(Task.Run(() => TryApply(value)));
		}
	}

	private bool TryApply(object value)
	{
		if (IsSubtype && !SingletonHolder4236.IsNull(value))
		{
			// A non-null subtype value is converted to int and applied through ChangeSubtype,
			// reporting true. A null value falls through to SetValue.
			inspector.ChangeSubtype(Convert.ToInt32(value), true);
			return true;
		}
		return attribute.SetValue(value);
	}

	public string GetDisplayText()
	{
		return null;
	}

	public async Task<string> GetDisplayTextAsync()
	{
		object value = Value;
		if (SingletonHolder4236.IsNull(value))
		{
			return StringResourceDecoder.Decrypt("", 59105);
		}
		SoldeVik.TelroDor.Objects.Data.FieldType fieldType = Type;
		if (fieldType == SoldeVik.TelroDor.Objects.Data.FieldType.Geometry)
		{
			return ((ArcGIS.Core.Geometry.Geometry)value).ToJson();
		}
		if (fieldType == SoldeVik.TelroDor.Objects.Data.FieldType.Blob)
		{
			return StringResourceDecoder.Decrypt("", 63363);
		}
		if (fieldType == SoldeVik.TelroDor.Objects.Data.FieldType.Raster)
		{
			return StringResourceDecoder.Decrypt("", 60818);
		}
		if (IsSubtype)
		{
			// The value is converted to int and matched against subtype codes. With no match, the
			// raw value is formatted as text instead.
			FieldSubtype subtype = Subtypes.FirstOrDefault((FieldSubtype a) => a.Code.Equals(Convert.ToInt32(value)));
			return (subtype != null) ? subtype.Name : SingletonHolder1745.ToText(value);
		}
		// Applies only to a coded-value domain that holds the raw value as a key.
		if (Domain is CodedValueDomain3 codedValueDomain && codedValueDomain.CodedValues.TryGetValue(value, out string codedText))
		{
			return codedText;
		}
		if (fieldType == SoldeVik.TelroDor.Objects.Data.FieldType.DateOnly)
		{
			DateTime? date = value as DateTime?;
			return date.Value.ToShortDateString();
		}
		if (fieldType == SoldeVik.TelroDor.Objects.Data.FieldType.TimeOnly)
		{
			TimeOnly time = TimeOnly.FromDateTime((DateTime)value);
			return time.ToString();
		}
		string text = await SingletonHolder173.GetValueTextAsync(attribute);
		// The async lookup's text is used unless it returns null.
		return text ?? SingletonHolder1745.ToText(value);
	}

	public bool IsDirty => attribute.IsDirty;

	public bool IsVisible => attribute.IsVisible;

	public void ResetValue()
	{
		attribute.Reset();
	}
}
