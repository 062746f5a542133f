/*
 * Checks whether feature layers can be measured in a projected spatial reference before a tool
 * uses them. The caller passes the spatial reference source and a skip flag, and gets back an
 * error message, a list of usable layers, or both. A null message with the input sequence means
 * every layer passes. A message with a null list means the whole set fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Common.Enums;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

internal static class LayerValidator
{
    /// <summary>
    /// When skipCache is true, the ActiveMap and Layer checks are bypassed and the input is
    /// returned unchanged; the Custom check runs regardless of the flag.
    /// </summary>
    internal static async Task<(string? ErrorMessage, IEnumerable<FeatureLayer>? FeatureLayers)> ValidateLayersAsync(IEnumerable<FeatureLayer> layers, bool skipCache, SpatialReferenceSource sourceType, ISpatialReference? spatialReference)
    {
        switch (sourceType)
        {
            case SpatialReferenceSource.ActiveMap:
            {
                if (skipCache)
                    break;

                var mapView = MapView.Active;
                var activeSpatialReference = mapView is not null ? mapView.Map.SpatialReference : null;
                // A missing active view, or a map reference that is geographic or unknown, fails
                // the whole set at once, so no layer list is returned.
                if (activeSpatialReference is null || activeSpatialReference.IsGeographic || activeSpatialReference.IsUnknown)
                    return (InstanceHolder1752.GetText(), null);

                break;
            }
            case SpatialReferenceSource.Layer:
            {
                if (skipCache)
                    break;

                var layerNames = new List<string>();
                var matchingLayers = new List<FeatureLayer>();
                // Layer spatial references are read inside QueuedTask.Run, the ArcGIS Pro worker
                // thread for these calls. Each layer lands either in the rejected names or in the
                // usable list.
                await QueuedTask.Run(() =>
                {
                    foreach (var layer in layers)
                    {
                        var layerSpatialReference = layer.GetSpatialReference();
                        if (layerSpatialReference.IsGeographic || layerSpatialReference.IsUnknown)
                            layerNames.Add(layer.Name);
                        else
                            matchingLayers.Add(layer);
                    }
                });

                // If no layer was rejected, control falls through and the original sequence is
                // returned rather than the copied list.
                if (layerNames.Count <= 0)
                    break;

                // Example: projected layer A and geographic layer B give the header line followed
                // by "B", with only A returned as usable. If every layer is rejected, the usable
                // list is empty, not null.
                layerNames.Insert(0, "Setting the Spatial Reference is required for the following layer(s), since the geometries are not defined in a projected Spatial Reference:");
                var message = string.Join(Environment.NewLine, layerNames);
                return (message, matchingLayers);
            }
            case SpatialReferenceSource.Custom:
            {
                string? errorMessage = null;
                // The custom reference is resolved through GetOrigin. A null input or null origin
                // gets its own message, separate from a geographic or unknown origin.
                var customSpatialReference = spatialReference is not null ? spatialReference.GetOrigin() : null;
                if (customSpatialReference is null)
                    errorMessage = "The 'Custom' Spatial Reference is null.";
                else if (customSpatialReference.IsGeographic || customSpatialReference.IsUnknown)
                    errorMessage = InstanceHolder1802.GetText();

                if (errorMessage is not null)
                    return (errorMessage, null);

                break;
            }
        }

        return (null, layers);
    }
}
