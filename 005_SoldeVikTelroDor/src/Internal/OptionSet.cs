/*
 * Holds option flags with two shared instances, Default with Enabled false and Strict with Enabled
 * true, both made once in the static constructor. Enabled can be set on either shared instance, so
 * a change there reaches every caller that reads it. SpatialReference always returns null.
 */
using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

public sealed class OptionSet
{
    public static OptionSet Default;
    public static OptionSet Strict;

    #region Fields

    /// <summary>
    /// Set only by the public constructor. It stays null on Default and Strict, which use the
    /// private constructor.
    /// </summary>
    readonly Dictionary<string, string> dict;
    bool enabled;

    #endregion

    private OptionSet() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="OptionSet" /> class.
    /// </summary>
    public OptionSet(Dictionary<string, string> dict)
    {
        this.dict = dict;
    }

    public bool Enabled { get => enabled; set => enabled = value; }

    public SpatialReference SpatialReference => null;

    static OptionSet()
    {
        var defaultSet = new OptionSet();
        defaultSet.Enabled = false;
        Default = defaultSet;
        var strictSet = new OptionSet();
        strictSet.Enabled = true;
        Strict = strictSet;
    }
}
