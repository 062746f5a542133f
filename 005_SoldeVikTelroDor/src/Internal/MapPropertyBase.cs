using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// One property of a layer or table that can be copied from one map member and pasted onto others (name, symbology,
/// labels, definition query, scale range...). A property reads its values from a member (<see cref="Serialize"/>) or from
/// the copied set (<see cref="CopyFrom"/>); pasting keeps the target's own values first (<see cref="Prepare"/>), writes the
/// held values (<see cref="Paste"/>) and can put the kept values back (<see cref="Restore"/>).
/// </summary>
internal abstract class MapPropertyBase : ICloneable
{
    /// <summary>Key of the property's name in its copied values.</summary>
    public const string NameKey = "Name";

    /// <summary>How a property writes the host's cartographic definitions it copies (JSON).</summary>
    protected static readonly ArcGIS.Core.CIM.JsonSerializationSettings serializationSettings = new();

    private readonly string name;
    private bool prepared;

    protected MapPropertyBase(string name)
    {
        this.name = name ?? throw new ArgumentNullException(nameof(name));
    }

    public string Name => name;

    public abstract string Caption { get; }

    /// <summary>Whether no target's own values are kept yet (nothing to restore).</summary>
    public bool IsInstant => !prepared;

    /// <summary>Whether the values can be read from the member.</summary>
    public virtual bool CanSelect(MapMember mapMember) => mapMember.IsSupportedLayer();

    /// <summary>Whether the values can be written to the member.</summary>
    public virtual bool CanHandle_ChangeSet(MapMember mapMember) => mapMember.IsSupportedLayer();

    /// <summary>Whether the member's kept values can be put back.</summary>
    public virtual bool CanDelete(MapMember mapMember) => !IsInstant && mapMember.IsSupportedLayer();

    /// <summary>Writes the held values to the member; false when nothing was written.</summary>
    protected abstract bool IsSupported(MapMember mapMember);

    /// <summary>Keeps the member's own values, to restore them.</summary>
    protected abstract void Detach(MapMember mapMember);

    /// <summary>Writes the kept values back to the member.</summary>
    protected abstract void RestorePreviousState(MapMember mapMember);

    /// <summary>Reads the member's values into the held state and into <paramref name="values"/>.</summary>
    protected abstract bool ReadValues(MapMember mapMember, Dictionary<string, object> values);

    /// <summary>Reads the held state from copied values.</summary>
    protected abstract bool ApplyValues(IReadOnlyDictionary<string, object> values);

    protected virtual void ClearState()
    {
        prepared = false;
    }

    public bool CanCopyFrom(MapMember mapMember) => CanSelect(mapMember);

    public bool CanApplyTo(MapMember mapMember) => CanHandle_ChangeSet(mapMember);

    public bool IsApplicable(MapMember mapMember) => CanHandle_ChangeSet(mapMember);

    public bool IsRestorable(MapMember mapMember) => CanDelete(mapMember);

    /// <summary>The member's values with the property's name; null when they can't be read.</summary>
    public IReadOnlyDictionary<string, object> Serialize(MapMember mapMember)
    {
        ClearState();
        if (!CanSelect(mapMember))
            return null;
        var values = new Dictionary<string, object> { { NameKey, Name } };
        return ReadValues(mapMember, values) ? values : null;
    }

    /// <summary>Takes the held state from values that <see cref="Serialize"/> gave for this property.</summary>
    public void CopyFrom(IReadOnlyDictionary<string, object> values)
    {
        if (values == null)
            throw new ArgumentNullException(nameof(values));
        if (!values.TryGetValue(NameKey, out object value) || !Equals(value, Name))
            throw new ArgumentException("The values don't belong to this property.", nameof(values));
        ApplyValues(values);
    }

    public void Prepare(MapMember mapMember)
    {
        Detach(mapMember);
        prepared = true;
    }

    public bool Paste(MapMember mapMember) => IsSupported(mapMember);

    public void Restore(MapMember mapMember) => RestorePreviousState(mapMember);

    public object Clone() => MemberwiseClone();

    protected static T CreateDefault<T>() => default;

    protected static bool AddToPropertyset(Dictionary<string, object> values, string key, object value)
    {
        values[key] = value;
        return true;
    }
}

internal static class MapPropertyMemberExtensions
{
    /// <summary>Whether the member is a layer or table whose properties can be copied.</summary>
    public static bool IsSupportedLayer(this MapMember mapMember) =>
        mapMember is BasicFeatureLayer or BasicRasterLayer or MosaicLayer or StandaloneTable;
}
