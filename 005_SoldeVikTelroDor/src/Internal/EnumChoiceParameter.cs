/*
 * Holds a tool-parameter choice of enum values, each mapped to a field name, and keeps that
 * mapping in sync with the parameter's text form. The DisplayNames setter is the single path that
 * writes ValueAsText and raises the Values change. Values, Keys and SetAsText all end by assigning
 * DisplayNames. DefaultFieldNames, built in the constructor, supplies the field name whenever a
 * key has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ArcGIS.Desktop.GeoProcessing;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

public sealed class EnumChoiceParameter<T> : ToolParameter2, IParameterSet<T>, IParameter, IParameterEvents, IDisposable, IParameterNameList
  where T : struct
{
  /// <summary>
  /// Literal tokens that RemoveNames strips from every parsed value before it is trimmed.
  /// </summary>
  private readonly string[] names = ["Choice0", "Choice1", "Choice2", "Choice3", "Choice4"];
  private IReadOnlyDictionary<T, string> choiceNamesByValue = new Dictionary<T, string>();
  private IEnumerable<T> choices = Array.Empty<T>();
  private IDictionary<T, ParameterDescription> descriptions;
  private IEnumerable<string> constraintNames = Enumerable.Empty<string>();
  private IDictionary<T, string> defaultFieldNames;

  public EnumChoiceParameter(
    string name,
    string displayName,
    ParameterType valueType,
    IDictionary<T, ParameterDescription> paramDescriptions,
    IEnumerable<T> selectedChoices = null)
    : base(name, displayName, valueType, ParameterDirection.Input)
  {
    this.descriptions = paramDescriptions;
    // Only enum types have display-name and description metadata to read, so any other T keeps its
    // descriptions exactly as passed.
    if (typeof (T).IsEnum)
    {
      foreach (KeyValuePair<T, ParameterDescription> paramDescription in paramDescriptions)
      {
        T key = paramDescription.Key;
        ParameterDescription details = paramDescription.Value;
        if (!details.DisplayName.HasValue())
          details.DisplayName = ReflectionNameHelper.GetEnumDisplayName<T>(key);
        if (!details.Description.HasValue())
          details.Description = ReflectionNameHelper.GetEnumDescription<T>(key);
      }
    }
    // Maps each described key to its default field name; Keys, GetFieldName and SetAsText read
    // this map for blank or missing names.
    this.DefaultFieldNames = paramDescriptions.ToDictionary<KeyValuePair<T, ParameterDescription>, T, string>((Func<KeyValuePair<T, ParameterDescription>, T>) (o => o.Key), (Func<KeyValuePair<T, ParameterDescription>, string>) (p => p.Value.DefaultFieldName));
  }

  public IEnumerable<T> Values
  {
    get => this.choices;
    set
    {
      // An equal sequence is a no-op, so no change events are raised.
      if (this.choices.SequenceEqual<T>(value))
        return;
      this.choices = value;
      this.RaisePropertyChanged(IParameterSet<T>.FieldNames.Names);
      // Prunes DisplayNames to the new choices. Because that goes through the DisplayNames setter,
      // the Names event fires first and the Values event second.
      HashSet<T> selectedKeys = this.choices.ToHashSet<T>();
      this.DisplayNames = this.DisplayNames.Where<KeyValuePair<T, string>>((Func<KeyValuePair<T, string>, bool>) (a => selectedKeys.Contains(a.Key))).ToDictionary<KeyValuePair<T, string>, T, string>((Func<KeyValuePair<T, string>, T>) (a => a.Key), (Func<KeyValuePair<T, string>, string>) (a => a.Value));
    }
  }

  public IDictionary<T, ParameterDescription> Descriptions
  {
    get => this.descriptions;
    set
    {
      this.descriptions = value;
      this.RaisePropertyChanged(IParameterSet<T>.FieldNames.Descriptions);
    }
  }

  public IReadOnlyDictionary<T, string> DisplayNames
  {
    get => this.choiceNamesByValue;
    set
    {
      this.choiceNamesByValue = value;
      // Serialises entries as Key "Value" joined by semicolons. For example, A→Road and B→Rail
      // becomes A "Road";B "Rail", and an empty map becomes null text.
      string text = this.choiceNamesByValue.Count != 0
        ? string.Join(";", this.choiceNamesByValue.Select<KeyValuePair<T, string>, string>((Func<KeyValuePair<T, string>, string>) (a => $"{a.Key} \"{a.Value}\"")))
        : null;
      this.ValueAsText = text;
      this.RaisePropertyChanged(IParameterSet<T>.FieldNames.Values);
    }
  }

  public IEnumerable<string> AdditionalNames
  {
    get => this.constraintNames;
    set => this.constraintNames = value;
  }

  IEnumerable<T> IParameterSet<T>.Items => Values;

  IReadOnlyDictionary<T, string> IParameterSet<T>.Lookup { get => DisplayNames; set => DisplayNames = value; }

  IEnumerable<string> IParameterSet<T>.Labels { get => AdditionalNames; set => AdditionalNames = value; }

  public IDictionary<T, string> DefaultFieldNames
  {
    get => this.defaultFieldNames;
    set => this.defaultFieldNames = value;
  }

  public IEnumerable<T> Keys
  {
    get => this.DisplayNames.Keys;
    set
    {
      // Each key gets its default field name, and a null sequence becomes an empty map.
      Dictionary<T, string> displayNames = value?.ToDictionary<T, T, string>((Func<T, T>) (a => a), new Func<T, string>(this.GetFieldName));
      if (displayNames == null)
        displayNames = new Dictionary<T, string>();
      this.DisplayNames = (IReadOnlyDictionary<T, string>) displayNames;
    }
  }

  public string[] ParameterNames
  {
    get
    {
      return this.Values.Select<T, string>((Func<T, string>) (a => Enum.GetName(typeof (T), (object) a))).ToArray<string>();
    }
  }

  public override bool IsEmpty2
  {
    // True only when the map exists and has no entries.
    get => this.choiceNamesByValue is not null && !this.choiceNamesByValue.Any<KeyValuePair<T, string>>();
  }

  public override Task SetAsText(string value)
  {
    Dictionary<T, string> choiceNamesByValue = new Dictionary<T, string>();
    // Blank text clears the selection through the same setter, which also resets ValueAsText to
    // null.
    if (!value.HasValue())
    {
      this.DisplayNames = (IReadOnlyDictionary<T, string>) choiceNamesByValue;
      return Task.CompletedTask;
    }
    string[] strArray1 = value.Split(';');
    for (int index = 0; index < strArray1.Length; ++index)
    {
      string str = strArray1[index];
      // Splits only at the first space, so a value may itself contain spaces.
      string[] strArray2 = str.Split(' ', 2);
      // A segment without a space is appended to the most recently added value.
      if (strArray2.Length < 2 && choiceNamesByValue.Count > 0)
      {
        T key = choiceNamesByValue.Keys.Last<T>();
        choiceNamesByValue[key] += str;
      }
      // Unparseable keys are skipped, and for a repeated key the first occurrence wins.
      if (strArray2.Length >= 2 && Enum.TryParse<T>(strArray2[0], out T parsed) && !choiceNamesByValue.ContainsKey(parsed))
        choiceNamesByValue.Add(parsed, strArray2[1]);
    }
    foreach (KeyValuePair<T, string> keyValuePair in choiceNamesByValue.ToList<KeyValuePair<T, string>>())
    {
      T key = keyValuePair.Key;
      string fieldName = this.RemoveNames(keyValuePair.Value);
      // A value that strips to nothing falls back to the default field name. For example, A ""
      // gives "" and then "", so A gets DefaultFieldNames[A].
      if (!fieldName.HasValue())
        fieldName = this.DefaultFieldNames[key];
      choiceNamesByValue[key] = fieldName;
    }
    this.DisplayNames = (IReadOnlyDictionary<T, string>) choiceNamesByValue;
    return Task.CompletedTask;
  }

  private string RemoveNames(string value)
  {
    StringBuilder builder = new StringBuilder(value);
    string[] removed = this.names;
    for (int index = 0; index < removed.Length; ++index)
      builder.Replace(removed[index], "");
    // Whitespace is trimmed before the quotes, so A "Road" yields Road.
    return builder.ToString().Trim().Trim('"');
  }

  private string GetFieldName(T value) => this.DefaultFieldNames[value];
}
