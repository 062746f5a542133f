/*
 * Holds export settings in plain mutable properties, each reading and writing a private field with
 * no validation or side effects, so any combination of values, including null references, can be
 * stored.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// There is no constructor, so a new instance starts with all flags false, references null and
/// FeatureType at its zero value.
/// </summary>
internal sealed class GpxExportOptions
{
    private FeatureSource source;

    private bool useSelection;

    private string documentName;

    private SoldeVik.GPX.GpxFeatureType featureType;

    /// <summary>
    /// The setter keeps the given reference as is, so changes made through a mutable object behind
    /// it stay visible here.
    /// </summary>
    private IReadOnlyDictionary<GPXAttributeTypes, string> attributeNames;

    private bool applyTimeZone;

    /// <summary>
    /// May be null even when ApplyTimeZone is true, since nothing here ties the two together.
    /// </summary>
    private TimeZoneInfo timeZone;

    private bool includeAllFeatures;

    public FeatureSource Source
    {
        get
        {
            return source;
        }
        set
        {
            source = value;
        }
    }

    public bool UseSelection
    {
        get
        {
            return useSelection;
        }
        set
        {
            useSelection = value;
        }
    }

    public string DocumentName
    {
        get
        {
            return documentName;
        }
        set
        {
            documentName = value;
        }
    }

    public SoldeVik.GPX.GpxFeatureType FeatureType
    {
        get
        {
            return featureType;
        }
        set
        {
            featureType = value;
        }
    }

    public IReadOnlyDictionary<GPXAttributeTypes, string> AttributeNames
    {
        get
        {
            return attributeNames;
        }
        set
        {
            attributeNames = value;
        }
    }

    public bool ApplyTimeZone
    {
        get
        {
            return applyTimeZone;
        }
        set
        {
            applyTimeZone = value;
        }
    }

    public TimeZoneInfo TimeZone
    {
        get
        {
            return timeZone;
        }
        set
        {
            timeZone = value;
        }
    }

    /// <summary>
    /// Independent of UseSelection, and nothing here settles the case where both are true.
    /// </summary>
    public bool IncludeAllFeatures
    {
        get
        {
            return includeAllFeatures;
        }
        set
        {
            includeAllFeatures = value;
        }
    }
}
