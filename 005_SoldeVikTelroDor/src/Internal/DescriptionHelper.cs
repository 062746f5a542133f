/*
 * Reads display names, descriptions and setting identifiers from attributes on fields, mostly enum
 * members. When an attribute is missing or blank, it falls back to the field name. The enum
 * helpers turn a value into its member name with Enum.GetName, fetch that FieldInfo, and hand it
 * to GetName, GetDescription or GetCategory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Res = global::SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.Internal;

internal sealed class DescriptionHelper
{
	/// <summary>
	/// Takes the first static ResourceManager property found on the type and looks up displayName
	/// as a key under Res.Culture. If there is no such property, or the result is blank,
	/// displayName comes back unchanged.
	/// </summary>
	internal static string GetLocalizedName(Type type, string displayName)
	{
		PropertyInfo[] properties = type.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		for (int i = 0; i < properties.Length; i++)
		{
			PropertyInfo propertyInfo = properties[i];
			if (!(propertyInfo.PropertyType != typeof(global::System.Resources.ResourceManager)))
			{
				string text = ((global::System.Resources.ResourceManager)propertyInfo.GetValue(null, null)).GetString(displayName, Res.Culture);
				return string.IsNullOrWhiteSpace(text) ? displayName : text;
			}
		}
		return displayName;
	}

	/// <summary>
	/// When the provider lacks the attribute, this returns an empty array rather than null, so
	/// callers can iterate the result directly.
	/// </summary>
	public static TAttribute[] GetAttributes<TAttribute>(ICustomAttributeProvider attributeProvider, bool inherit = false) where TAttribute : Attribute
	{
		ICustomAttributeProvider customAttributeProvider = attributeProvider;
		if (customAttributeProvider == null)
		{
			throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58947));
		}
		if (attributeProvider.IsDefined(typeof(TAttribute), inherit))
		{
			object[] array = attributeProvider.GetCustomAttributes(typeof(TAttribute), inherit);
			if (array != null && array.Length != 0)
			{
				return (TAttribute[])array;
			}
		}
		return new TAttribute[0];
	}

	/// <summary>
	/// Prefers LocalizedDisplayNameAttribute over DisplayNameAttribute. Returns an empty string
	/// when neither is found.
	/// </summary>
	public static string GetName(FieldInfo field)
	{
		Attribute attribute = Attribute.GetCustomAttribute(field, typeof(LocalizedDisplayNameAttribute));
		if (attribute == null)
		{
			attribute = Attribute.GetCustomAttribute(field, typeof(DisplayNameAttribute));
		}
		if (attribute is DisplayNameAttribute displayNameAttribute)
		{
			return displayNameAttribute.DisplayName;
		}
		return string.Empty;
	}

	/// <summary>
	/// Same precedence as GetName, with the localized description first and then
	/// DescriptionAttribute.
	/// </summary>
	public static string GetDescription(FieldInfo field)
	{
		Attribute attribute = Attribute.GetCustomAttribute(field, typeof(LocalizedDescriptionAttribute));
		if (attribute == null)
		{
			attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
		}
		if (attribute is DescriptionAttribute descriptionAttribute)
		{
			return descriptionAttribute.Description;
		}
		return string.Empty;
	}

	/// <summary>
	/// Yields one entry per public field of the type, using the field name wherever the description
	/// is blank. The work is deferred until the result is enumerated.
	/// </summary>
	public static IEnumerable<string> GetDescriptions(Type type)
	{
		IEnumerable<FieldInfo> field = type.GetFields();
		return field.Select(delegate(FieldInfo c)
		{
			string description = GetDescription(c);
			return string.IsNullOrWhiteSpace(description) ? c.Name : description;
		});
	}

	/// <summary>
	/// Walks Enum.GetNames, so only named members are included, never other fields of the enum
	/// type.
	/// </summary>
	public static IEnumerable<string> GetEnumDescriptions(Type type)
	{
		return Enum.GetNames(type).Select(delegate(string name)
		{
			FieldInfo field = type.GetField(name);
			string description = GetDescription(field);
			return string.IsNullOrWhiteSpace(description) ? field.Name : description;
		});
	}

	/// <summary>
	/// Because this is an iterator, the non-enum check only throws once enumeration starts. If two
	/// members share a number, for example A = 1 and B = 1, Enum.GetName returns one name for both
	/// values, so both pairs carry the same label.
	/// </summary>
	public static IEnumerable<KeyValuePair<TEnum, string>> GetEnumDescriptions<TEnum>()
	{
		Type type = typeof(TEnum);
		if (!type.IsEnum)
		{
			throw new NotSupportedException(string.Format(StringResourceDecoder.Decrypt("", 59175), type));
		}
		foreach (object value in Enum.GetValues(type))
		{
			string name = Enum.GetName(type, value);
			FieldInfo fieldInfo = type.GetField(name);
			string description = GetDescription(fieldInfo);
			yield return new KeyValuePair<TEnum, string>((TEnum)value, (!string.IsNullOrWhiteSpace(description)) ? description : fieldInfo.Name);
		}
	}

	/// <summary>
	/// Throws ArgumentException for a non-enum type. A value with no named member makes
	/// Enum.GetName return null, and GetField then throws.
	/// </summary>
	public static string GetEnumDescription(Type type, object value)
	{
		bool isEnum = type.IsEnum;
		if (!isEnum)
		{
			throw new ArgumentException(string.Format(StringResourceDecoder.Decrypt("", 63662), type), StringResourceDecoder.Decrypt("", 59931));
		}
		string name = Enum.GetName(type, value);
		FieldInfo field = type.GetField(name);
		string description = GetDescription(field);
		return string.IsNullOrWhiteSpace(description) ? field.Name : description;
	}

	public static string GetEnumDescription<TEnum>(TEnum value)
	{
		return GetEnumDescription(typeof(TEnum), value);
	}

	/// <summary>
	/// Returns the member's SettingIdentifierAttribute identifier, not its description.
	/// </summary>
	public static string GetValueDescription<T0>(T0 value)
	{
		return GetEnumValueDescription(typeof(T0), value);
	}

	public static string GetEnumValueDescription(Type type, object value)
	{
		bool isEnum = type.IsEnum;
		if (!isEnum)
		{
			throw new ArgumentException(string.Format(StringResourceDecoder.Decrypt("", 63352), type), StringResourceDecoder.Decrypt("", 59508));
		}
		string name = Enum.GetName(type, value);
		return GetCategory(type.GetField(name));
	}

	/// <summary>
	/// Returns an empty string when the field has no SettingIdentifierAttribute.
	/// </summary>
	public static string GetCategory(FieldInfo field)
	{
		if (Attribute.GetCustomAttribute(field, typeof(SettingIdentifierAttribute)) is SettingIdentifierAttribute settingIdentifierAttribute)
		{
			return settingIdentifierAttribute.identifier;
		}
		return string.Empty;
	}

	/// <summary>
	/// Same lookup as GetEnumDescription, but uses display-name attributes through GetName.
	/// </summary>
	public static string GetEnumLabel(Type type, object value)
	{
		bool isEnum = type.IsEnum;
		if (!isEnum)
		{
			throw new ArgumentException(string.Format(StringResourceDecoder.Decrypt("", 58437), type), StringResourceDecoder.Decrypt("", 62112));
		}
		string name = Enum.GetName(type, value);
		FieldInfo field = type.GetField(name);
		string description = GetName(field);
		return string.IsNullOrWhiteSpace(description) ? field.Name : description;
	}

	public static string GetEnumLabelOf<T0>(T0 value)
	{
		return GetEnumLabel(typeof(T0), value);
	}
}
