/*
 * Keeps map overlays for the features of one layer that lie in the current view. UpdateSelection
 * gathers the object IDs visible in the view extent and disposes overlays of features no longer in
 * that set. RefreshAsync then reads the shapes for those IDs and creates or updates one overlay
 * per feature and registered entry. Overlays are stored under an (object ID, entry key) pair, so
 * UpdateSelection must run before RefreshAsync for anything to be drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

#nullable enable
namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FeatureOverlayManager
  {
    /// <summary>
    /// Field names are read once here so later queries can limit their subfields to them.
    /// </summary>
    public FeatureOverlayManager(MapView mapView, FeatureLayer layer)
    {
      this.layer = layer;
      FeatureClass featureClass = layer.GetFeatureClass();
      this.objectIdField = featureClass.GetDefinition().GetObjectIDField();
      this.shapeField = featureClass.GetDefinition().GetShapeField();
      this.mapView = mapView;
    }

    public FeatureLayer Layer => this.layer;

    public MapView MapView
    {
      get => this.mapView;
    }

    public bool HasEntries
    {
      get => this.entries.Count > 0;
    }

    public void AddEntry(IMapOverlay overlay)
    {
      // Dictionary.Add throws if an entry with the same key is already registered.
      this.entries.Add(overlay.Key, overlay);
    }

    public bool ContainsEntry(IMapOverlay overlay)
    {
      return this.entries.ContainsKey(overlay.Key);
    }

    public void UpdateSelection(CancellationToken cancellationToken)
    {
      // A fresh set each call, so a hidden or out-of-scale layer leaves it empty, and the loop
      // below then removes every overlay.
      this.visibleIds = new HashSet<long>();
      FeatureLayer layer = this.Layer;
      if (layer.IsVisible)
      {
        MapView mapView = this.MapView;
        double scale = mapView.Camera.Scale;
        // Zero limits mean no limit. Example: MinScale 50000, MaxScale 1000 and view scale 20000
        // pass, while scale 80000 fails the MinScale test.
        if ((layer.MinScale <= 0.0 || layer.MinScale >= scale) && layer.MaxScale <= scale)
        {
          SpatialQueryFilter filter = new SpatialQueryFilter
          {
            FilterGeometry = mapView.Extent,
            SpatialRelationship = SpatialRelationship.EnvelopeIntersects,
            WhereClause = layer.DefinitionQuery,
            SubFields = this.objectIdField,
            SearchOrder = SearchOrder.Attribute
          };
          using (RowCursor cursor = this.Search(filter))
          {
            foreach (Feature feature in ReadFeatures(cursor))
            {
              using (feature)
              {
                // Checked per row, so a cancelled update stops midway with visibleIds only partly
                // filled.
                cancellationToken.ThrowIfCancellationRequested();
                this.visibleIds.Add(feature.GetObjectID());
              }
            }
          }
        }
      }
      // Keys are copied first because RemoveOverlay changes the dictionary being walked.
      foreach ((long, string) key in this.overlays.Keys.ToList())
      {
        if (!this.visibleIds.Contains(key.Item1))
          this.RemoveOverlay(key);
      }
    }

    public async Task RefreshAsync(CancellationToken cancellationToken, bool replaceExisting = false)
    {
      // Nothing is queried when UpdateSelection found no features.
      if (this.visibleIds.Count == 0)
        return;
      this.gate.CancelPending();
      SpatialQueryFilter filter = new SpatialQueryFilter
      {
        ObjectIDs = this.visibleIds.ToList(),
        SubFields = this.objectIdField + StringResourceDecoder.Decode("\uE7EA\uE7E6", 59140) + this.shapeField
      };
      using (RowCursor cursor = this.Layer.Search(filter))
      {
        // Every entry gets the layer before any feature is highlighted.
        foreach (IMapOverlay overlay in this.entries.Values)
          overlay.AttachLayer(this.Layer);
        foreach (Feature feature in ReadFeatures(cursor))
        {
          using (feature)
            await this.HighlightFeatureAsync(feature, replaceExisting, cancellationToken);
        }
      }
    }

    private RowCursor Search(QueryFilter filter)
    {
      FeatureLayer featureLayer = this.Layer;
      // The second argument to the feature class search asks for a recycling cursor, so only the
      // object ID is read from each row before moving on.
      return featureLayer.UsesDirectSearch() ? featureLayer.GetFeatureClass().Search(filter, true) : featureLayer.Search(filter);
    }

    private static IEnumerable<Feature> ReadFeatures(RowCursor cursor)
    {
      while (cursor.MoveNext())
        yield return (Feature) cursor.Current;
    }

    private async Task HighlightFeatureAsync(Feature feature, bool replaceExisting, CancellationToken cancellationToken)
    {
      Geometry geometry = feature.GetShape();
      if (geometry.IsEmpty)
        return;
      MapView mapView = this.MapView;
      long objectId = feature.GetObjectID();
      // A copy of the keys, because entries may be removed while an overlay is being created; the
      // keys are rechecked before and after the await.
      List<string> keys = this.entries.Keys.ToList();
      foreach (string key in keys)
      {
        cancellationToken.ThrowIfCancellationRequested();
        if (this.gate.Token.IsCancellationRequested)
          return;
        if (!this.entries.ContainsKey(key))
          continue;
        IMapOverlay overlay = this.entries[key];
        // An existing overlay is redrawn only when replaceExisting is set; otherwise it stays as
        // it is.
        if (this.overlays.TryGetValue((objectId, key), out IDisposable? handle))
        {
          if (replaceExisting)
            overlay.Update(mapView, handle, geometry);
        }
        else
        {
          this.overlays[(objectId, key)] = await overlay.CreateOverlayAsync(mapView, geometry);
        }
        // If the entry was removed during the await, the overlay just created is disposed at once.
        if (!this.entries.ContainsKey(key))
          this.RemoveOverlay((objectId, key));
      }
    }

    public void ResetGate()
    {
      this.gate.CancelPending();
    }

    /// <summary>
    /// With no argument every entry and overlay is cleared; otherwise only that entry and the
    /// overlays under its key are.
    /// </summary>
    public void RemoveEntry(IMapOverlay? overlay = null)
    {
      bool flag = overlay == null;
      if (flag)
      {
        this.ClearAll();
      }
      else
      {
        this.RemoveEntryOverlays(overlay!);
      }
    }

    private void RemoveEntryOverlays(IMapOverlay overlay)
    {
      string key = overlay.Key;
      this.entries.Remove(key);
      List<(long, string)> list = this.overlays.Keys.Where(k => k.Item2 == key).ToList();
      foreach ((long, string) overlayKey in list)
        this.RemoveOverlay(overlayKey);
    }

    private void ClearAll()
    {
      this.entries.Clear();
      foreach (IDisposable disposable in this.overlays.Values)
      {
        bool flag = disposable == null;
        if (!flag)
          disposable!.Dispose();
      }
      this.overlays.Clear();
    }

    private void RemoveOverlay((long, string) key)
    {
      // Callers pass only keys taken from this dictionary, so the indexer finds them.
      IDisposable disposable = this.overlays[key];
      bool flag = disposable == null;
      if (!flag)
        disposable!.Dispose();
      this.overlays.Remove(key);
    }

    private readonly string objectIdField;

    private readonly string shapeField;

    private readonly FeatureLayer layer;

    private readonly MapView mapView;

    private readonly Dictionary<string, IMapOverlay> entries = new Dictionary<string, IMapOverlay>();

    private HashSet<long> visibleIds = new HashSet<long>();

    /// <summary>
    /// The key pairs a feature's object ID with an entry key; each value is the handle that removes
    /// that overlay when disposed.
    /// </summary>
    private readonly Dictionary<(long, string), IDisposable> overlays = new Dictionary<(long, string), IDisposable>();

    private readonly CancellationHolder gate = new CancellationHolder();
  }
}
