/*
 * Keeps a key-to-text map of allowed choices next to a selected text value. That value is not held
 * in a field: it is read and written through the shared helpers. Each call that adds or clears
 * choices raises a single Values notification. Setting Value notifies first and then refreshes the
 * field value reader.
 */
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A parameter holding a textual value chosen from a list of values.
/// </summary>
public sealed class DictionaryParameter : ToolParameter2, ITextParameter, IParameter, IParameterEvents, IDisposable
{
	private Dictionary<string, string> _values = SingletonHolder1895.CreateDictionary();

	public DictionaryParameter(string name, string displayName, ParameterType parameterType = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
		: base(name, displayName, parameterType, direction)
	{
	}

	/// <inheritdoc />
	public string Value
	{
		get
		{
			return DescriptionProvider.GetValueText(this);
		}
		set
		{
			DatasetWriter.SetValueText(this, value);
			ChangeNotifier2.RaisePropertyChanged(this, DictionaryPropertyNames.Value);
			FieldValueReader.Refresh(this);
		}
	}

	/// <inheritdoc />
	public IDictionary<string, string> Values => _values;

	public void AddValues(IEnumerable<string> values)
	{
		foreach (string current in values)
		{
			// Each string is used as both the key and the shown text, so "Lakes" maps to "Lakes".
			// The Values notification is raised once after the loop, not once for each entry.
			InstanceHolder4766.SetEntry(_values, current, current);
		}

		ChangeNotifier2.RaisePropertyChanged(this, DictionaryPropertyNames.Values);
	}

	public void AddValue(string key, string value)
	{
		InstanceHolder4766.SetEntry(_values, key, value);
		ChangeNotifier2.RaisePropertyChanged(this, DictionaryPropertyNames.Values);
	}

	/// <summary>
	/// Clears the <see cref="P:XTools.TelroDor.Internal.DictionaryParameter.Values" /> and resets the <see cref="P:XTools.TelroDor.Internal.DictionaryParameter.Value" /> to the empty string.
	/// </summary>
	public void Clear()
	{
		// Value is reset before the map is cleared, so its notification and refresh run while the
		// old choices are still present.
		Value = string.Empty;
		_values.Clear();
		ChangeNotifier2.RaisePropertyChanged(this, DictionaryPropertyNames.Values);
	}

	/// <summary>
	/// The property names used for change notifications.
	/// </summary>
	public static class DictionaryPropertyNames
	{
		public static readonly string Value;

		public static readonly string Values;

		static DictionaryPropertyNames()
		{
			// Both names are built once, in the static constructor, from lambdas that select each
			// property.
			Value = ReflectionNameHelper.GetMemberNameWithArg<DictionaryParameter, string>(parameter => parameter.Value);
			Values = ReflectionNameHelper.GetMemberNameWithArg<DictionaryParameter, IDictionary<string, string>>(parameter => parameter.Values);
		}
	}
}
