/*
 * Builds System.ComponentModel descriptor trees that expose configuration objects as editable
 * properties. CreateProxy builds a new instance of the item's runtime type from its Owner, passes
 * it to EnsureLicensed, and wraps it with its filtered descriptors. GetFilteredProperties skips
 * names reported by GetResourceNames, expands List<> properties into one nested descriptor per
 * ConfigDescriptorBase element, and sends every other property to CreateTypedDescriptor, which
 * picks a descriptor by property type. Nested ConfigDescriptorBase values call back into
 * GetFilteredProperties, so the descriptor tree follows the object graph down to its leaves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class PropertyDescriptorFactory
	{
		public static WrappedObjectDescriptor<ConfigItemBase> CreateProxy(ConfigItemBase item)
		{
			// The binding flags include NonPublic, so the runtime type needs an instance
			// constructor taking the owner, public or not; only item.Owner is passed as its
			// argument.
			ConfigItemBase copy = (ConfigItemBase)Activator.CreateInstance(item.GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { item.Owner }, CultureInfo.InvariantCulture);
			GlobalLicenseStoreHelper.EnsureLicensed(copy);
			return new WrappedObjectDescriptor<ConfigItemBase>(copy, new PropertyDescriptorCollection(GetFilteredProperties(copy).ToArray()));
		}

		public static List<PropertyDescriptor> GetFilteredProperties(ConfigDescriptorBase owner)
		{
			// A property is skipped only when its name equals one of these entries exactly, using
			// ordinal, case-sensitive string equality.
			var nonCustomizableProperties = owner.GetResourceNames();
			PropertyDescriptorCollection baseProperties = TypeDescriptor.GetProperties(owner);
			List<PropertyDescriptor> customProperties = new List<PropertyDescriptor>(baseProperties.Count);
			foreach (PropertyDescriptor item in baseProperties)
			{
				if (!nonCustomizableProperties.Any((s) => s == item.Name))
				{
					// Only a closed List<T> matches here; other collection types fall through to
					// CreateTypedDescriptor, which throws for them unless they are the Dictionary
					// case.
					if (item.PropertyType.IsGenericType && item.PropertyType.GetGenericTypeDefinition() == typeof(List<>))
					{
						// A null list adds nothing, and OfType drops elements that are not
						// ConfigDescriptorBase. Every element is given the list property itself as
						// its template, so several descriptors can share the list's name.
						if (item.GetValue(owner) is IList list)
						{
							customProperties.AddRange(list.OfType<ConfigDescriptorBase>().Select((s) => CreateSimpleScaffoldPropertyDescriptor(s, item)));
						}
						// Without this continue the list property would reach
						// CreateTypedDescriptor, which has no List case and would throw.
						continue;
					}

					PropertyDescriptor? realItem = CreateTypedDescriptor(owner, item);
					if (realItem != null)
					{
						customProperties.Add(realItem);
					}
				}
			}
			return customProperties;
		}

		/// <summary>
		/// Checks run in order, so bool, enum and string are handled before the class test. Bitmap
		/// returns null so the caller omits it, the Dictionary type is returned unchanged, and any
		/// other type throws.
		/// </summary>
		public static PropertyDescriptor? CreateTypedDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			Type nestedBaseType = typeof(ConfigDescriptorBase);
			if (property.PropertyType == typeof(Bitmap))
			{
				return null;
			}
			if (property.PropertyType == typeof(bool))
			{
				return CreateSimpleBoolScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType.IsEnum)
			{
				return CreateEnumScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(string))
			{
				return CreateSimpleStringScaffoldPropertyDescriptor(owner, property);
			}
			// IsClass rules out interfaces, so only properties declared as a class deriving from
			// ConfigDescriptorBase recurse.
			if (property.PropertyType.IsClass && nestedBaseType.IsAssignableFrom(property.PropertyType))
			{
				return CreateSimpleScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(int))
			{
				return CreateSimpleIntScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(double))
			{
				return CreateSimpleDoubleScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(Color))
			{
				return CreateSimpleColorScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(CultureInfo))
			{
				return CreateSimpleCultureInfoScaffoldPropertyDescriptor(owner, property);
			}
			if (property.PropertyType == typeof(Dictionary<string, IList<string>>))
			{
				return property;
			}
			throw new Exception($"{nameof(CreateTypedDescriptor)}: failed on: {property.GetType().FullName}.");
		}

		/// <summary>
		/// A null current value is replaced by Scaffold.GetDefaultValue; the unboxing cast then
		/// throws if that default is also null or not a bool. The int, double and Color helpers
		/// below follow the same pattern.
		/// </summary>
		private static PropertyDescriptor CreateSimpleBoolScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			bool defVal = (bool)currentValue;
			return new ValueDescriptor<bool>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleStringScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			// Unlike the value-type helpers, this cast accepts null, so a string with no value and
			// no default yields a descriptor holding null.
			string defVal = (string)currentValue;
			return new ValueDescriptor<string>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleIntScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			int defVal = (int)currentValue;
			return new ValueDescriptor<int>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleDoubleScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			double defVal = (double)currentValue;
			return new ValueDescriptor<double>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleCultureInfoScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			System.Globalization.CultureInfo defVal = (System.Globalization.CultureInfo)currentValue;
			return new ValueDescriptor<System.Globalization.CultureInfo>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleColorScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			System.Drawing.Color defVal = (System.Drawing.Color)currentValue;
			return new ValueDescriptor<System.Drawing.Color>(property, defVal);
		}

		private static PropertyDescriptor CreateSimpleScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			// Nested objects get no default fallback: a null value or one that is not
			// ConfigDescriptorBase throws.
			object? currentValue = property.GetValue(owner);
			if (currentValue == null)
			{
				throw new Exception($"{nameof(CreateSimpleScaffoldPropertyDescriptor)}: failed on: {property.GetType().FullName}.");
			}
			ConfigDescriptorBase? scaffoldItem = currentValue as ConfigDescriptorBase;
			if (scaffoldItem == null)
			{
				throw new Exception($"{nameof(CreateSimpleScaffoldPropertyDescriptor)} failed");
			}
			// The wrapper is closed over the value's runtime type, while the outer descriptor
			// below uses the declared property type; for a list element the property is the List
			// property, so that type is the List<T> itself.
			object? instance = Activator.CreateInstance(typeof(WrappedObjectDescriptor<>).MakeGenericType(scaffoldItem.GetType()), new object[] { scaffoldItem, new PropertyDescriptorCollection(GetFilteredProperties(scaffoldItem).ToArray()) });
			return (PropertyDescriptor)Activator.CreateInstance(typeof(NestedObjectDescriptor<>).MakeGenericType(property.PropertyType), new object?[] { property, instance })!;
		}

		private static PropertyDescriptor CreateEnumScaffoldPropertyDescriptor(ConfigDescriptorBase owner, PropertyDescriptor property)
		{
			object? currentValue = property.GetValue(owner);
			if (currentValue == null) currentValue = Scaffold.GetDefaultValue(property);
			// Enums other than Units get an EnumValueDescriptor with no explicit value order.
			if (property.PropertyType != typeof(Units))
			{
				return (PropertyDescriptor)Activator.CreateInstance(typeof(EnumValueDescriptor<>).MakeGenericType(property.PropertyType), new object?[] { property, currentValue })!;
			}

			Type enumType = typeof(Units);
			// The comparer ignores case and follows the culture named in the registry settings, so
			// description order depends on that setting.
			StringComparer comparer = StringComparer.Create(CultureInfo.GetCultureInfo(AddInSettingsProvider.GetSettings().Registry.Culture.Name), true);
			var enumsWithDescriptions = Enum.GetValues(enumType).Cast<Units>()
				.Select((v) => new { Value = v, Name = Enum.GetName(enumType, v) })
				.Select((s) => new { Entry = s, FieldInfo = enumType.GetField(s.Name) })
				.Select((s) => new { Item = s, DescriptionAttribute = (DescriptionAttribute?)Attribute.GetCustomAttribute(s.FieldInfo, typeof(DescriptionAttribute)) })
				.Select((s) => new { Item = s, Description = s.DescriptionAttribute != null ? s.DescriptionAttribute.Description : s.Item.Entry.Name })
				.Select((s) => new { s.Item.Item.Entry.Value, s.Description })
				.ToArray();
			// Units.Unknown always sorts first and the rest sort by label. For example, labels
			// "beta" and "Alpha" order as Alpha, beta, because case is ignored.
			System.Array.Sort(enumsWithDescriptions, (a, b) =>
			{
				if (Comparer<Units>.Default.Compare(a.Value, b.Value) == 0)
				{
					return 0;
				}
				else if (Units.Unknown == a.Value)
				{
					return -1;
				}
				else if (Units.Unknown == b.Value)
				{
					return +1;
				}
				return comparer.Compare(a.Description, b.Description);
			});
			// The sorted values are passed as a read-only array, giving the order in which the
			// values are offered.
			return new EnumValueDescriptor<Units>(property, (Units)currentValue, System.Array.AsReadOnly<Units>(enumsWithDescriptions.Select((s) => s.Value).ToArray()));
		}
	}
}
