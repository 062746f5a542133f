using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Core.Geometry;

using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Value object for geoprocessing tool parameters that require a <see cref="ISpatialReference"/>.
/// </summary>
public sealed class SpatialReferenceParameter : ToolParameter2
{
    /// <summary>
    /// Provides the property names that the parameter raises when its values change.
    /// </summary>
    public static class PropertyNames2
    {
        /// <summary>
        /// The property name raised when <see cref="FallbackSpatialReference"/> changes.
        /// </summary>
        public static readonly string SourceProperty = ArgumentsResources.coxr();

        /// <summary>
        /// A property name raised when the effective spatial reference changes.
        /// </summary>
        public static readonly string SpatialReferenceProperty;

        /// <summary>
        /// A property name raised when the effective spatial reference changes.
        /// </summary>
        public static readonly string UsesFallbackProperty;
    }

    private ISpatialReference _spatialReference;

    private ISpatialReference _fallbackSpatialReference;

    /// <summary>
    /// Initializes a new SpatialReferenceParameter instance.
    /// </summary>
    /// <param name="toolName">
    /// The name of the geoprocessing tool the parameter is bound to.
    /// </param>
    /// <param name="paramName">
    /// The exact name of the parameter as it is defined in the API.
    /// </param>
    /// <param name="paramType">
    /// A constant value that represents how values are retrieved.
    /// </param>
    /// <param name="paramDirection">
    /// A constant value that indicates the direction of the parameter (input or output).
    /// </param>
    public SpatialReferenceParameter(string toolName, string paramName,
               ParameterType paramType = ParameterType.Required,
               ParameterDirection paramDirection = ParameterDirection.Input)
        : base(toolName, paramName, paramType, paramDirection) { }

    public override bool IsEmpty2 => akqj.evgj(this) == null;

    /// <summary>
    /// Gets a value indicating whether no spatial reference was set and the
    /// <see cref="FallbackSpatialReference"/> is used instead.
    /// </summary>
    public bool UsesFallbackSpatialReference => _spatialReference is null && FallbackSpatialReference is not null;

    /// <summary>
    /// Gets or sets the default or selected spatial reference for the geoprocessing tool parameter.
    /// </summary>
    /// <value>
    /// The default and selected spatial reference for the geoprocessing tool parameter.
    /// </value>
    public ISpatialReference SpatialReference
    {
        get => _spatialReference ?? FallbackSpatialReference;
        set
        {
            _spatialReference = value;

            DatasetWriter.evbx(this, value is null ? null : SpatialReferenceName.evgn(value));

            ChangeNotifier2.evbz(this, PropertyNames2.SpatialReferenceProperty);
            ChangeNotifier2.evbz(this, PropertyNames2.UsesFallbackProperty);
        }
    }

    /// <summary>
    /// Gets the available choices as pairs of key and value.
    /// </summary>
    public IDictionary<string, string> Choices
    {
        get
        {
            return akqj.evgj(this) != null
                 ? TupleSource.evdr(PropertySource.evdp(akqj.evgj(this)))
                                   .ToDictionary(a => a.Item1, a => a.Item2)
                 : new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// Gets or sets the spatial reference that is used when no spatial reference was set.
    /// </summary>
    public ISpatialReference FallbackSpatialReference
    {
        get => _fallbackSpatialReference;
        set
        {
            _fallbackSpatialReference = value;

            ChangeNotifier2.evbz(this, PropertyNames2.SourceProperty);

            if (_spatialReference is null)
            {
                ChangeNotifier2.evbz(this, PropertyNames2.SpatialReferenceProperty);
                ChangeNotifier2.evbz(this, PropertyNames2.UsesFallbackProperty);
            }
        }
    }

    /// <summary>
    /// Parses a string and initializes the spatial reference based on the specified string value.
    /// </summary>
    /// <param name="value">
    /// A well-known text (WKT) representation of the spatial reference. Single quotes are read as double quotes.
    /// </param>
    public override async Task SetAsText(string value)
    {
        if (Slot260.cpca(value))
        {
            SpatialReference = null;

            return;
        }

        value = value.Replace('\'', '"');

        var parsed = await QueuedTask.Run(() =>
        {
            SpatialReferenceBuilder builder = new(value);

            try
            {
                return builder.ToSpatialReference();
            }
            finally
            {
                (builder as IDisposable)?.Dispose();
            }
        });

        SpatialReference = SingletonHolder23412.dyag(parsed);
    }
}
