using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace SoldeVik.TelroDor.Internal;

/// <summary>Loads and saves configuration items in the registry.</summary>
internal sealed class RegistrySettingsStore : IReportRegistry
{
	private static readonly string ProductVersion = XToolsGlobals.VersionInfo.Version;

	public void Register(ConfigItemBase item) => Load(item);

	public void Unregister(ConfigItemBase item) => Save(item);

	/// <summary>Reads the configuration values from the registry, falling back to the defaults.</summary>
	/// <param name="configItem">The configuration item to populate.</param>
	public void Load(ConfigItemBase configItem)
	{
		string key = GetKeyName(configItem);
		IEnumerable<ConfigPropertyEntry> entries = configItem.CollectProperties();
		using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
		{
			foreach (ConfigPropertyEntry entry in entries)
			{
				string name = entry.Name;
				object value = null;
				if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(name))
					value = GetConfigValue(regKey, name, entry.Property.PropertyType);

				if (value is null)
					value = entry.DefaultValue;

				if (value is not null)
				{
					if (value is IConvertible)
					{
						Type underlyingType = Nullable.GetUnderlyingType(entry.Property.PropertyType);
						Type targetType = entry.Property.PropertyType.IsGenericType && underlyingType != null ? underlyingType : entry.Property.PropertyType;
						value = Convert.ChangeType(value, targetType);
					}
					entry.Property.SetValue(entry.Value3, value, null);
				}
			}
		}
	}

	/// <summary>Writes the changed configuration values to the HKCU.</summary>
	/// <param name="configItem">The configuration item to save.</param>
	public void Save(ConfigItemBase configItem)
	{
		string key = GetKeyName(configItem);
		if (string.IsNullOrEmpty(key))
			return;

		foreach (ConfigPropertyEntry entry in configItem.CollectProperties())
		{
			string name = entry.Name;
			if (string.IsNullOrEmpty(name))
				continue;

			object storedValue = GetConfigValue(key, name, entry.Property.PropertyType);
			object currentValue = entry.Property.GetValue(entry.Value3, null);
			if (Equals(currentValue, storedValue))
				continue;

			object defaultValue = entry.DefaultValue;
			if (storedValue is null && Equals(currentValue, defaultValue))
				continue;

			SaveConfigValue(key, name, entry.Property.PropertyType, currentValue);
		}
	}

	/// <summary>Returns the registry key for the configuration item, built from its group and its own key name.</summary>
	private string GetKeyName(ConfigItemBase configItem)
	{
		RegistryKeyNameAttribute itemKey = configItem.GetType().GetCustomAttributes().OfType<RegistryKeyNameAttribute>().FirstOrDefault();
		Configurator.ConfigGroup group = configItem.Group;
		if (itemKey is null)
			throw new InvalidOperationException("The configuration item has no registry key name.");

		RegistryKeyNameAttribute groupKey = typeof(Configurator.ConfigGroup).GetMember(group.ToString())[0]
			.GetCustomAttributes(typeof(RegistryKeyNameAttribute), false)
			.OfType<RegistryKeyNameAttribute>()
			.FirstOrDefault();
		if (groupKey is null)
			throw new InvalidOperationException();

		return string.Format(@"{0}\{1}\{2}", ProductVersion, groupKey.KeyName, itemKey.KeyName);
	}

	/// <summary>Writes the config value to the HKCU.</summary>
	private void SaveConfigValue(string key, string propertyName, Type type, object value)
	{
		if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(propertyName) || type == null)
			return;

		IRegistryValueConverter converter = RegistryValueCodecFactory.CreateConverter(type);
		try
		{
			key = Path.Combine(Registry.CurrentUser.ToString(), key);
			if (converter is not null)
			{
				RegistryValueEntry entry = converter.Encode(value);
				if (entry is not null)
					Registry.SetValue(key, propertyName, entry.Value, entry.Kind);
			}
			else if (value is not null)
				Registry.SetValue(key, propertyName, value);
		}
		catch (ArgumentException) { }
		catch (ObjectDisposedException) { }
		catch (UnauthorizedAccessException) { }
		catch (System.Security.SecurityException) { }
		catch (IOException) { }
	}

	///<summary>Look up the configuration value in the HKCU key. If not found, then look it up in the HKLM key.</summary>
	///<param name="key">The registry key name.</param>
	///<param name="propertyName">The value name.</param> 
	///<param name="type">The property type.</param> 
	///<returns>The property value.</returns>
	private object GetConfigValue(string key, string propertyName, Type type)
	{
		if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(propertyName) || type == null)
			return null;

		//try to get the value from the HKCU
		RegistryValueEntry entry = null;
		try
		{
			using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
				entry = GetKeyValue(regKey, propertyName);

			if (entry is null)
			{
				using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
					entry = GetKeyValue(regKey, propertyName);
			}
		}
		catch (ArgumentException) { }
		catch (ObjectDisposedException) { }
		catch (System.Security.SecurityException) { }

		//a config value was not found
		if (entry is null)
			return null;

		IRegistryValueConverter converter = RegistryValueCodecFactory.CreateConverter(type);
		if (entry.Value is not null && converter is not null)
			return converter.Decode(entry);
		return entry.Value;
	}

	private object GetConfigValue(RegistryKey parentKey, string propertyName, Type type)
	{
		if (parentKey is null || string.IsNullOrEmpty(propertyName) || type == null)
			return null;

		RegistryValueEntry entry = null;
		try
		{
			entry = GetKeyValue(parentKey, propertyName);

			if (entry is null)
			{
				var parentName = parentKey.ToString();
				var key = parentName.Substring(parentName.IndexOf(Path.DirectorySeparatorChar) + 1);
				using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
					entry = GetKeyValue(regKey, propertyName);
			}
		}
		catch (ArgumentException) { }
		catch (ObjectDisposedException) { }
		catch (System.Security.SecurityException) { }

		//a config value was not found
		if (entry is null)
			return null;

		IRegistryValueConverter converter = RegistryValueCodecFactory.CreateConverter(type);
		if (entry.Value is not null && converter is not null)
			return converter.Decode(entry);
		return entry.Value;
	}

	/// <summary>Returns the value and value kind for the specified key.</summary>
	/// <param name="parentKey">The registry key.</param>
	/// <param name="propertyName">The value name.</param>
	/// <returns>The value and its kind, or null.</returns>
	private RegistryValueEntry GetKeyValue(RegistryKey parentKey, string propertyName)
	{
		if (parentKey is null || string.IsNullOrEmpty(propertyName))
			return null;

		try
		{
			var value = parentKey.GetValue(propertyName);
			if (value is not null)
			{
				RegistryValueEntry entry = new RegistryValueEntry();
				entry.Value = value;
				entry.Kind = parentKey.GetValueKind(propertyName);
				return entry;
			}
		}
		catch (ArgumentException) { }
		catch (IOException) { }
		catch (System.Security.SecurityException) { }
		catch (ObjectDisposedException) { }
		catch (UnauthorizedAccessException) { }
		return null;
	}

	/// <summary>Creates the value converter for a property type.</summary>
	internal class RegistryValueCodecFactory
	{
		internal static IRegistryValueConverter CreateConverter(Type type)
		{
			if (type == typeof(bool))
				return new BoolAdapter();
			if (type == typeof(int))
				return new Int32Adapter();
			if (type == typeof(double))
				return new DoubleAdapter();
			if (type == typeof(string))
				return new StringAdapter();
			if (type == typeof(System.Drawing.Color))
				return new ColorAdapter();
			if (type.IsEnum)
				return (IRegistryValueConverter)Activator.CreateInstance(typeof(EnumAdapter<>).MakeGenericType(type));
			if (type == typeof(CultureInfo))
				return new CultureInfoAdapter();

			return null;
		}
	}

	/// <summary>A configuration property together with its owner, value name and default.</summary>
	public class ConfigPropertyEntry
	{
		internal PropertyInfo Property { get; set; }
		internal object Value3 { get; set; }
		internal string Name { get; set; }
		internal string PropertyName { get; set; }
		internal object DefaultValue { get; set; }
	}

	/// <summary>A registry value and its kind.</summary>
	internal class RegistryValueEntry
	{
		internal RegistryValueKind Kind { get; set; }
		internal object Value { get; set; }
	}

	internal interface IRegistryValueConverter
	{
		///<summary>Create the registry value from the instance value.</summary>
		RegistryValueEntry Encode(object value);
		///<summary>Retrieve the instance value from the registry value.</summary>
		object Decode(RegistryValueEntry entry);
	}
}

///<summary>Replacement for <see cref="CategoryAttribute"/> bound to a resource string.</summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class LocalizedCategoryAttribute : CategoryAttribute
{
	private readonly Type _resourceType;

	public LocalizedCategoryAttribute(Type type, string resourceName) : base(resourceName)
	{
		_resourceType = type;
	}

	protected override string GetLocalizedString(string value)
	{
		return DescriptionHelper.GetLocalizedName(_resourceType, value);
	}
}

///<summary>Identifies a registry key name.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
internal sealed class RegistryKeyNameAttribute : Attribute
{
	private string _keyName = "";
	public string KeyName
	{
		get { return _keyName; }
		set { _keyName = value; }
	}
	public RegistryKeyNameAttribute(string name)
	{
		KeyName = name;
	}
}

///<summary>Identifies the registry value name of a property.</summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class RegistryValueNameAttribute : Attribute
{
	private string _valueName = "";
	public string ValueName
	{
		get { return _valueName; }
		set { _valueName = value; }
	}
	public RegistryValueNameAttribute(string name)
	{
		ValueName = name;
	}
}

/// <summary>
/// Property attribute that accepts a resource type and name. Use this in place of
/// <see cref="DefaultValueAttribute"/>.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class LocalizedDefaultValueAttribute(Type type, string resourceName) : DefaultValueAttribute(DescriptionHelper.GetLocalizedName(type, resourceName))
{
}

///<summary>Description that accepts either a string or a resource identifier.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property |
AttributeTargets.Field | AttributeTargets.Event)]
internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
{
	public LocalizedDescriptionAttribute(string description) : base(description)
	{
	}

	public LocalizedDescriptionAttribute(Type type, string resourceName)
		: base(DescriptionHelper.GetLocalizedName(type, resourceName))
	{
	}
}

///<summary>Display name that accepts either a string or a resource identifier.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property |
AttributeTargets.Field | AttributeTargets.Event)]
internal sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
{
	public LocalizedDisplayNameAttribute(string description) : base(description)
	{
	}

	public LocalizedDisplayNameAttribute(Type type, string resourceName)
		: base(DescriptionHelper.GetLocalizedName(type, resourceName))
	{
	}
}

///<summary>Identifies a setting.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
internal sealed class SettingIdentifierAttribute(string value) : Attribute
{
	public readonly string identifier = value;
}

/// <summary>Holds a cancellation source that can cancel pending work and start over.</summary>
internal sealed class CancellationHolder : IDisposable
{
	private CancellationTokenSource _source = new CancellationTokenSource();

	/// <summary>Cancels the pending work and replaces the cancellation source.</summary>
	public void CancelPending()
	{
		var source = _source;
		lock (source)
		{
			_source.Cancel();
			_source.Dispose();
			_source = new CancellationTokenSource();
		}
	}

	public CancellationToken Token
	{
		get
		{
			var source = _source;
			lock (source)
			{
				return _source.Token;
			}
		}
	}

	public void Dispose()
	{
		_source.Dispose();
	}
}
