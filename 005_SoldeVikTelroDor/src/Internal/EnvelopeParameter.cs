/*
 * Holds a tool parameter's envelope extent and keeps it in step with the text form "xmin ymin xmax
 * ymax". Parsing that text builds an envelope whose spatial reference comes from an optional fifth
 * token, otherwise the active map's, otherwise Web Mercator.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

public sealed class EnvelopeParameter(
    string name,
    string displayName,
    ParameterType parameterType = ParameterType.Required,
    ParameterDirection direction = ParameterDirection.Input
    ) : ToolParameter2(name, displayName, parameterType, direction) {
    private IEnvelope extent;

    public IEnvelope Extent {
        get { return extent; }
        set {
            // Reassigning the same reference skips the text rewrite and the change notification.
            if (extent == value) {
                return;
            }

            extent = value;
            // The text never carries the spatial reference, so parsing it back falls back to the
            // map's.
            ValueAsText = extent == null
                ? string.Empty
                : $"{extent.XMin} {extent.YMin} {extent.XMax} {extent.YMax}";
            RaisePropertyChanged(() => Extent);
        }
    }

    public override bool IsEmpty2 => Extent == null;

    public override Task SetAsText(string value) {
        // Text failing HasValue leaves Extent unchanged rather than clearing it.
        if (!value.HasValue()) {
            return Task.CompletedTask;
        }

        try {
            var mapView = MapView.Active;
            var mapSR = mapView?.Map?.SpatialReference;
            mapSR ??= SpatialReferences.WebMercator;

            var parts = value.Split(' ');
            if (parts.Length < 4) {
                return Task.CompletedTask;
            }

            // Only the first four tokens are used, so "1 2 3 4" gives 1, 2, 3, 4. A non-numeric
            // token throws into the outer catch, leaving Extent unchanged.
            var coords = parts.Take(4).Select(Convert.ToDouble).ToArray();
            SpatialReference sr = null;
            if (parts.Length > 4) {
                try {
                    // An unparsable fifth token is ignored, so the map's reference is used.
                    sr = SpatialReferenceBuilder.CreateSpatialReference(parts[4]);
                } catch (Exception) { }
            }

            var env = EnvelopeBuilderEx.CreateEnvelope(
                coords[0], coords[1], coords[2], coords[3],
                sr ?? mapSR
            );
            Extent = EnvelopeJsonSerializer.FromEnvelope(env);
        } catch (Exception) { }
        return Task.CompletedTask;
    }
}
