using SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;

using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Core.Customization_old; 

/// <summary>
/// Provides methods for customizing tools and their properties.
/// </summary>
public sealed class ToolCustomizer {
	#region Constants

	/// <summary>
	/// The name of the customize tool.
	/// </summary>
	public const string CustomizeToolName = "Customize";

	/// <summary>
	/// The version of TelroDor.
	/// </summary>
	private static readonly string Version = $"{25}.{1}";
	/// <summary>
	/// The path of the TelroDor registry.
	/// </summary>
	private const string SoldeVikRegistryPath = @"Software\SoldeVik\TelroDor";
	/// <summary>
	/// The path of the general settings registry.
	/// </summary>
	public const string GeneralRegistryPath = @"Software\SoldeVik\TelroDor\\General";
	/// <summary>
	/// The format of the tool settings registry path.
	/// </summary>
	private const string ToolRegistryPathFormat = @"Software\SoldeVik\TelroDor\{0}\{1}\{2}";
	/// <summary>
	/// The resource key suffix for the display name of the property / group / tool.
	/// </summary>
	private const string DisplayNameResourceKeySuffix = "DisplayName";
	/// <summary>
	/// The resource key suffix for the description of the property / group / tool.
	/// </summary>
	private const string DescriptionResourceKeySuffix = "Description";

	#endregion

	private static List<ToolCustomizer>? _customizers;

	/// <summary>
	/// Gets or sets the ArcGIS component of the tool if any.
	/// </summary>
	public IDisplayable? Component { get; set; }

	/// <summary>
	/// Gets or sets the type of the tool.
	/// </summary>
	public Type? ToolType { get; set; }

	/// <summary>
	/// Gets or sets the category of the tool.
	/// </summary>
	public string? Category { get; set; }

	/// <summary>
	/// Gets or sets the name of the group of the tool if any.
	/// </summary>
	public string? GroupName { get; set; }

	/// <summary>
	/// Gets or sets the customization group of the tool.
	/// </summary>
	public CustomizableAttribute.CustomizationGroup Group { get; set; }

	/// <summary>
	/// Gets or sets the display name of the tool.
	/// </summary>
	public string? DisplayName { get; set; }

	/// <summary>
	/// Gets or sets whether the tool is hidden to the customizer.
	/// </summary>
	public bool IsHidden { get; set; }

	/// <summary>
	/// Gets or sets whether the tool should display group descriptions.
	/// </summary>
	public bool ShowGroupDescriptions { get; set; }

	/// <summary>
	/// Gets or sets the list of the properties of the tool.
	/// </summary>
	public ObservableCollection<PropertyCustomizer>? Properties { get; set; }

	/// <summary>
	/// Updates the value of the specified property if it exists.
	/// </summary>
	/// <param name="propertyName">
	/// The name of the property to update.
	/// The property name is the final key name in the path with '.' delimiter.
	/// </param>
	/// <param name="value">
	/// The new value.
	/// </param>
	public void UpdatePropertyValue(string propertyName, object? value) {
		var keys = propertyName.Trim().Split('.');
		var properties = Properties;
		PropertyCustomizer? property = null;
		foreach (var key in keys) {
			if (properties == null) {
				return;
			}
			property = properties.FirstOrDefault(p => p.PropertyName == key);
			if (property == null) {
				return;
			}
			properties = property.Properties;
		}
		if (property == null) {
			return;
		}
		property.Value = value;
	}

	/// <summary>
	/// Initialize the customizable classes.
	/// </summary>
	/// <param name="assembly">
	/// The assembly to search for the customizable classes.
	/// </param>
	public static void Init(Assembly? assembly = null) {
		if (_customizers is not null) {
			return;
		}
		// Main assembly types loading
		Type?[]? types;
		try {
			types = (assembly ?? Assembly.GetExecutingAssembly()).GetTypes();
		}
		catch (ReflectionTypeLoadException ex) {
			types = ex.Types;
			if (ex.LoaderExceptions != null) {
				var exceptions = ex.LoaderExceptions.Where(e => e is not null);
				foreach (var exception in exceptions) {
					Debug.WriteLine(exception, default!);
				}
			}
		}
		var customizers = Enumerable.Empty<ToolCustomizer>();
		if (types != null) {
			customizers = types.Where(type => type?.GetCustomAttribute<CustomizableAttribute>(false) is not null)
								.Select(GetByComponentType!)
								.Where(customizer => customizer is not null && customizer.Properties!.Any())!;
		}
		_customizers = customizers.ToList();
	}

	/// <summary>
	/// Gets the default value of the specified property if any.
	/// </summary>
	/// <param name="propertyName">
	/// The name of the property to get the default value from.
	/// The property name is the final key name in the path with '.' delimiter.
	/// </param>
	/// <returns>
	/// The default value if the property exists and the initialization works, otherwise, <c>null</c>.
	/// </returns>
	public object? GetPropertyDefaultValue(string propertyName) {
		var keys = propertyName.Trim().Split('.');
		var properties = Properties;
		PropertyCustomizer? property = null;
		foreach (var key in keys) {
			if (properties == null) {
				return null;
			}
			property = properties.FirstOrDefault(p => p.PropertyName == key);
			if (property == null) {
				return null;
			}
			properties = property.Properties;
		}
		if (property == null) {
			return null;
		}
		return property.DefaultValue;
	}

	/// <summary>
	/// Gets the customizable tool corresponding to the specified component type.
	/// </summary>
	/// <param name="componentType">
	/// The type of the customizable class.
	/// </param>
	/// <returns>
	/// The customizable tool associated with the component of the specified type, or <c>null</c> if the type is not valid.
	/// </returns>
	public static ToolCustomizer? GetByComponentType(Type componentType) {
		try {
			if (componentType == null) {
				return null;
			}
			var instanceProperty = typeof(XtSingleton<>).MakeGenericType(componentType).GetProperty("Instance");
			if (instanceProperty is null) {
				return null;
			}
			var component = instanceProperty?.GetValue(null) as IDisplayable;
			return component is not null ? Get(component) : null;
		}
		catch {
			return null;
		}
	}

	/// <summary>
	/// Saves the values of the properties of the tool associated with the specified 
	/// customizable component.
	/// </summary>
	/// <param name="component">
	/// The component whose tool is to save.
	/// </param>
	public static void Save(IDisplayable component) {
		var customizer = Get(component);
		if (customizer is null) {
			return;
		}
		foreach (var property in customizer.Properties!) {
			property.Save(component);
		}
	}

	/// <summary>
	/// Applies the values of the properties of the tool associated with the specified 
	/// customizable component.
	/// </summary>
	/// <param name="component">
	/// The component whose tool is to apply.
	/// </param>
	public static void Apply(IDisplayable component) {
		try {
			var customizer = Get(component);
			if (customizer == null) {
				return;
			}
			customizer.Load();
			foreach (var property in customizer.Properties!) {
				try {
					property.Apply(component);
				}
				catch (Exception ex) {
					Debug.WriteLine(ex, $"An unexpected exception occured when applying {property.PropertyName}.");
				}
			}
		}
		catch (Exception ex) {
			Debug.WriteLine(ex, "An unexpected exception occured.");
		}
	}

	/// <summary>
	/// Gets all the customizable tools built-in in an assembly.
	/// </summary>
	public static IEnumerable<ToolCustomizer> GetAll(Assembly assembly) {
		Init(assembly);
		return _customizers!;
	}

	/// <summary>
	/// Determines whether the component is editable by the customizer.
	/// </summary>
	/// <param name="component">
	/// The component.
	/// </param>
	/// <returns>
	/// <c>true</c> if the tool is customizable, otherwise, <c>false</c>.
	/// </returns>
	public static bool IsCustomizable(IDisplayable component) {
		var customizer = Get(component);
		return customizer?.IsHidden == false && ContainsVisibleProperties(customizer.Properties!);
	}

	/// <summary>
	/// Determines whether a collection of PropertyCustomizer objects contains visible properties.
	/// </summary>
	/// <param name="propertyCustomizers">
	/// The collection of PropertyCustomizer objects to check.
	/// </param>
	/// <returns>
	/// A boolean value indicating whether the collection contains visible properties.
	/// </returns>
	private static bool ContainsVisibleProperties(IEnumerable<PropertyCustomizer>? propertyCustomizers) {
		if (propertyCustomizers is null) {
			return false;
		}
		return propertyCustomizers.Any(c => !c.IsHidden 
			&& (c.Properties is null || !c.Properties.Any()
				|| ContainsVisibleProperties(c.Properties)));
	}

	/// <summary>
	/// Gets an enumeration of resource keys for a given component.
	/// </summary>
	/// <param name="component">
	/// The component to get the resource keys for.
	/// </param>
	/// <returns>
	/// An enumeration of resource keys for the component.
	/// </returns>
	public static IEnumerable<string> GetResourceKeys(object component) {
		var path = component.GetType();
		if (path.GetCustomAttribute<CustomizableAttribute>() is null) {
			return Enumerable.Empty<string>();
		}
		var instanceProperty = path.GetProperty("Instance");
		if (instanceProperty is null) {
			return Enumerable.Empty<string>();
		}
		var componentName = instanceProperty.GetValue(component);
		return GetPropertiesResourceKeys(path).SelectMany(
			key => new[] { $"{key}_{DisplayNameResourceKeySuffix}", $"{key}_{DescriptionResourceKeySuffix}" })
			.Select(name => $"{componentName}.{name}");
	}

	/// <summary>
	/// Gets the resource keys of a component's properties.
	/// </summary>
	private static IEnumerable<string> GetPropertiesResourceKeys(Type type) => type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
		.Where(property => property.GetCustomAttribute<CustomizablePropertyAttribute>() is not null)
		.SelectMany(GetPropertyResourceKeys);

	/// <summary>
	/// Gets the resource keys of a property.
	/// </summary>
	private static IEnumerable<string> GetPropertyResourceKeys(PropertyInfo propertyInfo) => new[] { propertyInfo.Name }
		.Concat(GetPropertiesResourceKeys(propertyInfo.PropertyType)
			.Select(name => $"{propertyInfo.Name}.{name}"));

	/// <summary>
	/// Gets the customizer of the type associated with the specified component.
	/// </summary>
	/// <param name="component">
	/// The component.
	/// </param>
	/// <param name="useCache">
	/// If <see langword="false"/>, forces the new customizer to be added to the cache, otherwise, re-use the cached one if any.
	/// </param>
	/// <returns>
	/// The customizer associated with the object associated with the specified component.
	/// </returns>
	public static ToolCustomizer? Get(IDisplayable component, bool useCache = true) {
		var componentType = component.GetType();
		var customizer = _customizers?.FirstOrDefault(c => c.ToolType == componentType);
		if (customizer is not null && useCache) {
			return customizer;
		}
		var componentName = componentType.Name;
		var attribute = componentType.GetCustomAttribute<CustomizableAttribute>();
		if (attribute is null) {
			return null;
		}
		var group = attribute.Group;
		var attributedGroupName = attribute.RegistryKey;
		var groupName = $"{nameof(CustomizableAttribute)}+{nameof(CustomizableAttribute.CustomizationGroup)}.{group}.{(!string.IsNullOrWhiteSpace(attributedGroupName) ? attributedGroupName : componentName)}";
		var type = componentType.GetProperty("Instance");
		if (type is null) {
			throw new ArgumentException($"'{componentName}' customizable component does not contain a static property named Instance.", nameof(component));
		}
		var instance = type.GetValue(component);
		var descriptionProperty = componentType.GetProperty("Description");
		if (descriptionProperty is null) {
			throw new ArgumentException($"'{componentName}' customizable component does not contain a static property named Description.", nameof(component));
		}
		var description = descriptionProperty.GetValue(component);
		var customizerTmp = new ToolCustomizer();
		customizerTmp.Component = component;
		customizerTmp.IsHidden = attribute.IsHidden;
		customizerTmp.ToolType = componentType;
		customizerTmp.Category = GetCategory(ResourceSource.GetManager(), componentName);
		customizerTmp.GroupName = ResourceSource.GetManager().GetString($"{nameof(CustomizableAttribute.CustomizationGroup)}_{group}");
		customizerTmp.Group = group;
		customizerTmp.Properties = GetPropertiesCustomizers(component, groupName, description?.ToString() ?? string.Empty, componentType);
		customizerTmp.DisplayName = instance?.ToString() ?? $"Exc_{component.DisplayName}";
		if (useCache) {
			return customizerTmp;
		}
		_customizers!.Remove(customizer!);
		_customizers!.Add(customizerTmp);
		return customizerTmp;
	}

	private static ObservableCollection<PropertyCustomizer> GetPropertiesCustomizers(object component, string componentRegistryKey, string? prefix, Type type) {
		var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
		ObservableCollection<PropertyCustomizer> customizers = new ObservableCollection<PropertyCustomizer>();
		for (var i = 0; i < properties.Length; i++) {
			var propertyInfo = properties[i];
			var customizableAttribute = propertyInfo.GetCustomAttribute<CustomizablePropertyAttribute>();
			if (customizableAttribute is null) {
				continue;
			}
			customizers.Add(GetPropertyCustomizer(component, componentRegistryKey, prefix, propertyInfo, customizableAttribute));
		}
		return customizers;
	}

	private static PropertyCustomizer GetPropertyCustomizer(object component, string componentRegistryKey, string? prefix, PropertyInfo propertyInfo, CustomizablePropertyAttribute customizableAttribute) {
		var name = propertyInfo.Name;
		var propertyType = propertyInfo.PropertyType;
		var componentType = component.GetType();
		PropertyCustomizer property = new PropertyCustomizer();
		property.PropertyName = name;
		property.PropertyType = propertyType;
		try {
			var defaultValueAttribute = propertyInfo.GetCustomAttribute<DefaultValueAttribute>();
			property.DefaultValue = defaultValueAttribute is not null ? defaultValueAttribute.Value : ProcessValue(propertyType, customizableAttribute.DefaultValue ?? GetDefaultTypeValue(propertyType));
			var defaultDynamicValueMethodName = customizableAttribute.DefaultValueGetterName;
			if (!string.IsNullOrWhiteSpace(defaultDynamicValueMethodName)) {
				var defaultDynamicValueMethod = componentType.GetMethod(
					defaultDynamicValueMethodName, BindingFlags.NonPublic | BindingFlags.Static);
				if (defaultDynamicValueMethod is not null) {
					property.DefaultValue = defaultDynamicValueMethod.Invoke(component, null);
				}
			}
			property.Min = ProcessValue(propertyType, customizableAttribute.Min);
			property.Max = ProcessValue(propertyType, customizableAttribute.Max);
			property.Values = customizableAttribute.Values;
			var valueMethodName = customizableAttribute.ValuesGetterName;
			if (!string.IsNullOrWhiteSpace(valueMethodName)) {
				var valueMethod = componentType.GetMethod(
					valueMethodName, BindingFlags.NonPublic | BindingFlags.Static);
				if (valueMethod is not null) {
					property.Values = (object[]?)valueMethod.Invoke(component, null);
				}
			}
			property.Values = ProcessValues(propertyType, property.Values);
			property.IsHidden = customizableAttribute.IsHidden;
		}
		catch {
		}
		if (propertyType.IsEnum) {
			try {
				var enumResourceManagers = FindResourceManagers(propertyType);
				IEnumerable<object> enumValues = Enum.GetValues(propertyType).Cast<object>();
				var valuesMethodName = customizableAttribute.ValuesGetterName;
				if (!string.IsNullOrWhiteSpace(valuesMethodName)) {
					var valuesMethod = componentType.GetMethod(valuesMethodName, BindingFlags.NonPublic | BindingFlags.Static);
					if (valuesMethod is not null) {
						enumValues = (object[])valuesMethod.Invoke(component, null)!;
					}
				}
				if (propertyType == typeof(Units)) {
					enumValues = enumValues.Where(u => (int)(Units)u <= 12);
				}
				var values = enumValues.Select(v => Tuple.Create(v, GetEnumString(enumResourceManagers, propertyType, v)))
					.Where(kv => (property.Values is null || !property.Values.Any() || property.Values.Contains(kv.Item1)) && !string.IsNullOrWhiteSpace(kv.Item2));
				property.Domain = customizableAttribute.DontSortValues ? values : values.OrderBy(t => t.Item2);
			}
			catch {
			}
		}
		if (propertyType == typeof(CultureInfo)) {
			IEnumerable<CultureInfo> cultures;
			if (property.Values is null || !property.Values.Any()) {
				cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
			}
			else {
				cultures = property.Values.Select(v => CultureInfo.GetCultureInfo(v.ToString()!));
			}
			property.Domain = cultures.Select(c => Tuple.Create((object)c, GetCultureString(ResourceSource.GetManager(), c)));
		}
		property.SpecialCustomizableProperty = customizableAttribute.SpecialCustomizableProperty;
		property.DisplayName = GetDisplayName(ResourceSource.GetManager(), prefix, name) ?? $"Exc_{name}";
		property.Description = GetDescription(ResourceSource.GetManager(), prefix, name) ?? $"Exc_{name}";
		var key = customizableAttribute.RegistryKey;
		property.RegistryKey = (!string.IsNullOrWhiteSpace(key)) ? key : GetRegistryKey(prefix!, name);
		var path = customizableAttribute.RegistryPath;
		property.ToolRegistryKey = !string.IsNullOrWhiteSpace(path) ? path : componentRegistryKey;
		property.Properties = GetPropertiesCustomizers(component, componentRegistryKey, $"{prefix}_{name}", propertyType);
		return property;
	}

	/// <summary>
	/// Loads the values of the tool properties from their registry or the default values.
	/// </summary>
	public void Load() {
		foreach (var property in Properties!) {
			property.Load(Component!);
		}
	}

	/// <summary>
	/// Finds the resource managers for a given type and assembly.
	/// </summary>
	/// <param name="type">
	/// The type for which to find the resource managers.
	/// </param>
	/// <returns>
	/// The enumeration of resource managers for the specified type and assembly.
	/// </returns>
	public static IEnumerable<ResourceManager> FindResourceManagers(Type type) {
		var assembly = type.Assembly;
		return new[] { ResourceManagerProvider2.GetManager() }.Concat(assembly.GetManifestResourceNames().Select(name => new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(name.Replace(".g.resources", ""), assembly)));
	}

	private static object? GetDefaultTypeValue(Type type) {
		if (type.IsGenericType) {
			return Activator.CreateInstance(type);
		}
		return null;
	}

	private static object? ProcessValue(Type type, object? value) {
		if (value is null) {
			return null;
		}
		var valueType = value.GetType();
		if (type != valueType) {
			var converter = TypeDescriptor.GetConverter(valueType);
			if (converter.CanConvertTo(type)) {
				return converter.ConvertTo(value, type);
			}
			converter = TypeDescriptor.GetConverter(type);
			if (converter.CanConvertFrom(valueType)) {
				return converter.ConvertFrom(value);
			}
			throw new ArgumentException("Unsupported process converter.", nameof(value));
		}
		if (type.IsEnum) {
			return Enum.ToObject(type, value);
		}
		if (type == typeof(CultureInfo)) {
			return CultureInfo.GetCultureInfo(value.ToString()!);
		}
		return value;
	}

	/// <summary>
	/// Processes the values of a specific type in an enumerable collection.
	/// </summary>
	/// <param name="type">
	/// The type of values to process.
	/// </param>
	/// <param name="values">
	/// The enumerable collection of values.
	/// </param>
	/// <returns>
	/// Returns an enumerable collection of the processed values.
	/// </returns>
	private static IEnumerable<object?>? ProcessValues(Type type, IEnumerable<object?>? values) => values?.Select(v => ProcessValue(type, v));

	/// <summary>
	/// Retrieves the value of a resource string from the resource manager.
	/// </summary>
	/// <param name="resourceManager">
	/// The resource manager from which to retrieve the resource value.
	/// </param>
	/// <param name="prefix">
	/// The prefix to be added before the property name. Null if no prefix is required.
	/// </param>
	/// <param name="propertyName">
	/// The name of the property for which to retrieve the resource value.
	/// </param>
	/// <param name="suffix">
	/// The suffix to be added after the property name.
	/// </param>
	/// <returns>
	/// The value of the resource string, or <see langword="null"/> if it is not found.
	/// </returns>
	private static string? GetResourceValue(ResourceManager resourceManager, string? prefix, string propertyName, string suffix) {
		var formatString = (!string.IsNullOrWhiteSpace(prefix)) ? "{0}_{1}_{2}" : "{1}_{2}";
		return resourceManager.GetString(string.Format(formatString, prefix, propertyName, suffix));
	}

	/// <summary>
	/// Retrieves the display name for a given resource manager, prefix, and property name.
	/// </summary>
	/// <param name="resourceManager">
	/// The resource manager used to retrieve the string value.
	/// </param>
	/// <param name="prefix">
	/// The prefix used to construct the resource key.
	/// </param>
	/// <param name="propertyName">
	/// The name of the property.
	/// </param>
	/// <returns>
	/// The display name for the specified resource manager, prefix, and property name, or <see langword="null"/> if the display name could not be retrieved.
	/// </returns>
	private static string? GetDisplayName(ResourceManager resourceManager, string? prefix, string propertyName) => GetPropertyString(resourceManager, prefix, propertyName, DisplayNameResourceKeySuffix);

	/// <summary>
	/// Gets the description for a specified resource manager, prefix, and property name.
	/// </summary>
	/// <param name="resourceManager">
	/// The resource manager used to retrieve the description.
	/// </param>
	/// <param name="prefix">
	/// The prefix used to retrieve the description.
	/// </param>
	/// <param name="propertyName">
	/// The name of the property.
	/// </param>
	/// <returns>
	/// The description of the specified resource manager, prefix, and property name.
	/// </returns>
	private static string? GetDescription(ResourceManager resourceManager, string? prefix, string propertyName) => GetPropertyString(resourceManager, prefix, propertyName, DescriptionResourceKeySuffix);

	/// <summary>
	/// Retrieves a property string from the resource manager based on the given prefix,
	/// property name, and suffix.
	/// </summary>
	/// <param name="resourceManager">
	/// The resource manager object.
	/// </param>
	/// <param name="prefix">
	/// The prefix of the property string.
	/// </param>
	/// <param name="propertyName">
	/// The name of the property.
	/// </param>
	/// <param name="suffix">
	/// The suffix of the property string.
	/// </param>
	/// <returns>
	/// The property string from the resource manager.
	/// </returns>
	private static string? GetPropertyString(ResourceManager resourceManager, string? prefix, string propertyName, string suffix) {
		string? value;
		while (string.IsNullOrWhiteSpace(value = GetResourceValue(resourceManager, prefix, propertyName, suffix))) {
			var separatorIndex = prefix!.LastIndexOf('_');
			if (separatorIndex < 0) {
				return GetResourceValue(resourceManager, null, propertyName, suffix);
			}
			prefix = prefix[(separatorIndex + 1)..];
		}
		return value;
	}

	/// <summary>
	/// Attempts to get the value of a resource string from a <see cref="ResourceManager"/>
	/// based on the specified key.
	/// </summary>
	/// <param name="resourceManager">
	/// The <see cref="ResourceManager"/> to use for retrieving the string.
	/// </param>
	/// <param name="key">
	/// The key of the resource string.
	/// </param>
	public static string? GetResourceString(ResourceManager resourceManager, string key) {
		try {
			return resourceManager.GetString(key, CustomizerResources.Culture) ?? resourceManager.GetString(key);
		}
		catch {
			return null;
		}
	}

	/// <summary>
	/// Retrieves the string representation of an enum value from the provided resource managers.
	/// </summary>
	/// <param name="resourceManagers">
	/// The resource managers to search for the enum string.
	/// </param>
	/// <param name="enumType">
	/// The type of the enum.
	/// </param>
	/// <param name="value">
	/// The value of the enum.
	/// </param>
	/// <returns>
	/// The string representation of the enum value if found in its attributes or in the resource managers, otherwise <see langword="null"/>.
	/// </returns>
	public static string? GetEnumString(IEnumerable<ResourceManager>? resourceManagers, Type enumType, object value) {
		var typeName = enumType.Name;
		var enumName = Enum.GetName(enumType, value);
		var field = enumType.GetField(enumName!);
		var enumString = field!.GetDescription();
		if (!string.IsNullOrWhiteSpace(enumString)) {
			return enumString;
		}
		var displayName = field!.GetDisplayName();
		if (!string.IsNullOrWhiteSpace(displayName)) {
			return displayName;
		}
		foreach (var resourceManager in resourceManagers!) {
			var resourceString = resourceManager.GetString($"{typeName}_{enumName}");
			if (string.IsNullOrWhiteSpace(resourceString)) {
				resourceString = resourceManager.GetString($"{typeName}_{enumName}_Key");
			}
			if (string.IsNullOrWhiteSpace(resourceString)) {
				resourceString = resourceManager.GetString($"{typeName}_{enumName}_Name");
			}
			if (!string.IsNullOrWhiteSpace(resourceString)) {
				return resourceString;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a string representation of the specified <see cref="CultureInfo"/> object from the given <see cref="ResourceManager"/>.
	/// </summary>
	/// <param name="resourceManager">
	/// The <see cref="ResourceManager"/> used to retrieve the string.
	/// </param>
	/// <param name="culture">
	/// The <see cref="CultureInfo"/> object to retrieve the string representation from.
	/// </param>
	private static string? GetCultureString(ResourceManager resourceManager, CultureInfo culture) => resourceManager.GetString($"E{nameof(CultureInfo)}_{culture.Name}");

	private static string? GetCategory(ResourceManager resourceManager, string componentName) => resourceManager.GetString($"{componentName}_{nameof(Category)}");

	private static string GetRegistryKey(string prefix, string propertyName) => string.Join(@"\", prefix.Split('_').Skip(1).Concat(new[] { propertyName }).ToArray());
}
