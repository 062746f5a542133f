using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Properties;

#nullable enable

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>Finds features with more than one part, optionally writes their part count to a field, selects them and zooms to them.</summary>
	internal sealed class LayerSelector
	{
		private FeatureSource sourceLayer;
		private bool clearExisting;
		private Envelope? searchExtent;
		private bool appendSelection;
		private bool zoomToResult;
		private string fieldName;
		private int processedCount;
		private int matchCount;
		private const int UnsetValue = -1;

		/// <summary>Gets or sets the source whose features are searched.</summary>
		/// <value>The source.</value>
		public FeatureSource SourceLayer
		{
			get
			{
				return sourceLayer;
			}
			set
			{
				sourceLayer = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether only the features selected in the layer are searched.</summary>
		/// <value><c>true</c> to search the layer selection; otherwise, <c>false</c>.</value>
		public bool ClearExisting
		{
			get
			{
				return clearExisting;
			}
			set
			{
				clearExisting = value;
			}
		}

		/// <summary>Gets or sets the extent that limits the search.</summary>
		/// <value>The search extent.</value>
		public Envelope? SearchExtent
		{
			get
			{
				return searchExtent;
			}
			set
			{
				searchExtent = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether the map zooms to the found features.</summary>
		/// <value>
		///   <c>true</c> to zoom to the found features; otherwise, <c>false</c>.
		/// </value>
		public bool AppendSelection
		{
			get
			{
				return appendSelection;
			}
			set
			{
				appendSelection = value;
			}
		}

		/// <summary>Gets or sets a value indicating whether the found features are selected in the layer.</summary>
		/// <value>
		///   <c>true</c> to select the found features; otherwise, <c>false</c>.
		/// </value>
		public bool ZoomToResult
		{
			get
			{
				return zoomToResult;
			}
			set
			{
				zoomToResult = value;
			}
		}

		/// <summary>Gets or sets the name of the field that receives the part count.</summary>
		/// <value>The name of the field.</value>
		public string FieldName
		{
			get
			{
				return fieldName;
			}
			set
			{
				fieldName = value;
			}
		}

		/// <summary>Searches the features asynchronously.</summary>
		/// <param name="tracker">The tracker.</param>
		/// <returns>The number of features with more than one part.</returns>
		public async Task<int> SelectAsync(ICancelTracker tracker)
		{
			FeatureSource layer = SourceLayer;

			if (layer == null)
			{
				throw new InvalidOperationException("Map must be set");
			}

			FeatureClass featureClass = await QueuedTask.Run(() => layer.GetFeatureClass(), TaskCreationOptions.None);

			tracker.SetMessage(Resources.StatusPreparing);

			bool hadEdits = Project.Current.HasEdits;
			bool setFieldValues = !string.IsNullOrEmpty(FieldName);

			if (setFieldValues)
			{
				await QueuedTask.Run(() => PrepareFieldAsync(featureClass, tracker), TaskCreationOptions.None);
			}

			tracker.SetMessage(Resources.StatusSearching);

			long[]? selectedIds = null;
			Envelope? extent = null;

			try
			{
				if (setFieldValues)
				{
					EditOperation editOperation = new EditOperation
					{
						Name = "Number blocks",
						ShowProgressor = false,
						EditOperationType = EditOperationType.Short,
						ProgressMessage = null,
						CancelMessage = null,
						SelectModifiedFeatures = false
					};

					editOperation.Callback(context =>
					{
						context.Invalidate(featureClass);
						CollectFeatures(tracker, out selectedIds, out extent);
						context.Invalidate(featureClass);
					}, featureClass);

					// Execute the operation (asynchronously).
					await editOperation.ExecuteAsync();

					if (!editOperation.IsSucceeded)
					{
						throw new Exception(editOperation.ErrorMessage);
					}
				}
				else
				{
					await QueuedTask.Run(() => CollectFeatures(tracker, out selectedIds, out extent), TaskCreationOptions.None);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Error updating features");
				throw;
			}

			MapView mapView = MapView.Active;
			var map = mapView == null
				? null
				: mapView.Map;

			if (map != null)
			{
				if (AppendSelection && extent != null && !extent.IsEmpty)
				{
					await QueuedTask.Run(() => ZoomToExtent(map, extent, 1.2), TaskCreationOptions.None);
				}

				FeatureLayer? targetLayer = layer.FeatureLayer;

				if (ZoomToResult && targetLayer != null && selectedIds != null)
				{
					long[] ids = selectedIds;
					await QueuedTask.Run(() => SelectFeatures(targetLayer, ids), TaskCreationOptions.None);
				}
			}

			if (!hadEdits && Project.Current.HasEdits)
			{
				tracker.SetMessage("Saving edits");
				await Project.Current.SaveEditsAsync();
			}

			return matchCount;
		}

		/// <summary>Adds the field if it is missing and resets its values.</summary>
		/// <param name="featureClass">The feature class.</param>
		/// <param name="tracker">The tracker.</param>
		private async Task PrepareFieldAsync(FeatureClass featureClass, ICancelTracker tracker)
		{
			tracker.SetMessage(Resources.StatusAddingField);

			string name = FieldName;
			int fieldIndex = featureClass.GetDefinition().FindField(name);

			if (fieldIndex < 0)
			{
				IGPResult addResult = await GeoprocessingHelpers.AddField(featureClass, name, FieldType.Integer, 9, 0, 255, string.Empty, true, false, string.Empty, null);
				GeoprocessingHelpers.LogResult(addResult, GeoprocessingHelpers.ToolNames.AddField);

				if (!addResult.IsFailed)
				{
					fieldIndex = featureClass.GetDefinition().FindField(name);
				}
			}

			IGPResult calculateResult = await GeoprocessingHelpers.CalculateFieldAsync(featureClass, name, UnsetValue, null, false, null, GPExecuteToolFlags.None);

			if (calculateResult.IsFailed)
			{
				Logger.Error("Unexpected error");
			}

			if (fieldIndex <= 0)
			{
				FieldName = string.Empty;
			}
		}

		/// <summary>Goes through the features to search and the remaining features.</summary>
		/// <param name="tracker">The tracker.</param>
		/// <param name="selectedIds">The object ids of the features with more than one part.</param>
		/// <param name="extent">The extent of the features with more than one part.</param>
		private void CollectFeatures(ICancelTracker tracker, out long[]? selectedIds, out Envelope? extent)
		{
			selectedIds = null;
			extent = null;
			processedCount = 0;

			FeatureSource source = SourceLayer;
			Envelope? foundExtent = new EnvelopeBuilderEx(source.SpatialReference).ToGeometry();
			List<long>? foundIds = new List<long>();
			Selection featureSelection;
			Selection controlSelection;
			FeatureLayer? layer = source.FeatureLayer;
			FeatureClass featureClass = source.GetFeatureClass();

			if (layer != null)
			{
				GetLayerSelections(layer, featureClass, ClearExisting, SearchExtent, !string.IsNullOrEmpty(FieldName), out featureSelection, out controlSelection);
			}
			else
			{
				GetClassSelections(featureClass, SearchExtent, out featureSelection, out controlSelection);
			}

			matchCount = 0;
			long total = featureSelection.GetCount() + controlSelection.GetCount();

			using (RowCursor cursor = featureSelection.Search(null, false))
			{
				if (cursor == null)
				{
					throw new Exception("Unable to get row cursor");
				}

				tracker.InitCancelTracker(0L, total, 1L);

				ProcessFeatures(cursor, AppendSelection, ref foundExtent, ZoomToResult, ref foundIds, tracker, feature =>
				{
					Geometry shape = feature.GetShape();

					if (shape is Multipart multipart)
					{
						return multipart.PartCount;
					}

					if (shape is Multipoint multipoint)
					{
						return multipoint.PointCount;
					}

					return 0;
				});
			}

			using (RowCursor cursor = controlSelection.Search(null, false))
			{
				if (cursor == null)
				{
					throw new Exception("Unable to get control row");
				}

				Envelope? noExtent = null;
				List<long>? noIds = null;

				ProcessFeatures(cursor, false, ref noExtent, false, ref noIds, tracker, feature => UnsetValue);
			}

			extent = foundExtent;
			selectedIds = foundIds!.ToArray();
		}

		/// <summary>Writes the field values and collects the features with more than one part.</summary>
		/// <param name="cursor">The cursor.</param>
		/// <param name="collectExtent">if set to <c>true</c> [collect the extent].</param>
		/// <param name="extent">The extent to enlarge.</param>
		/// <param name="collectIds">if set to <c>true</c> [collect the object ids].</param>
		/// <param name="ids">The collected object ids.</param>
		/// <param name="tracker">The tracker.</param>
		/// <param name="getValue">Gets the value of a feature.</param>
		private void ProcessFeatures(RowCursor cursor, bool collectExtent, ref Envelope? extent, bool collectIds, ref List<long>? ids, ICancelTracker tracker, Func<Feature, int> getValue)
		{
			string name = FieldName;
			bool setFieldValues = !string.IsNullOrEmpty(name);

			if (!setFieldValues && !collectExtent && !collectIds)
			{
				return;
			}

			List<long> foundIds = new List<long>();
			DateTime lastUpdate = DateTime.Now;

			foreach (Feature feature in cursor.AsFeatures())
			{
				using (feature)
				{
					int value = getValue(feature);

					if (setFieldValues)
					{
						feature[name] = value;
						feature.Store();
					}

					if (value > 1)
					{
						if (collectExtent && extent != null)
						{
							Envelope featureExtent = feature.GetShape().Extent;
							extent = extent.Union(featureExtent);
						}

						if (collectIds)
						{
							foundIds.Add(feature.GetObjectID());
						}

						matchCount++;
					}

					processedCount++;

					TimeSpan elapsed = DateTime.Now - lastUpdate;

					if (elapsed.TotalMilliseconds > 250d)
					{
						lastUpdate = DateTime.Now;
						tracker.SetPosition(processedCount);
						tracker.SetMessage(string.Format(Resources.StatusProcessedFormat, processedCount, tracker.MaxRange));
					}

					tracker.ThrowIfCancellationRequested();
				}
			}

			if (collectIds && foundIds.Count > 0)
			{
				ids = foundIds;
			}
		}

		/// <summary>Selects the specified features in the layer.</summary>
		/// <param name="layer">The layer.</param>
		/// <param name="ids">The object ids.</param>
		/// <returns><c>true</c> if features were selected; otherwise, <c>false</c>.</returns>
		private static bool SelectFeatures(FeatureLayer layer, long[] ids)
		{
			try
			{
				layer.ClearSelection();

				if (ids.Length == 0)
				{
					return false;
				}

				Selection selection = layer.GetSelection();
				selection.Add(ids);
				layer.SetSelection(selection);

				return true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Error code 81627");
				return false;
			}
		}

		/// <summary>Zooms the active map view to the extent.</summary>
		/// <param name="map">The map.</param>
		/// <param name="extent">The extent.</param>
		/// <param name="factor">The expansion factor.</param>
		/// <returns><c>true</c> if it succeeds, <c>false</c> if it fails.</returns>
		private static bool ZoomToExtent(Map map, Envelope extent, double factor)
		{
			try
			{
				SpatialReference spatialReference = map.SpatialReference;

				if (spatialReference != null)
				{
					extent = (Envelope)GeometryEngine.Instance.Project(extent, spatialReference);
				}

				if (extent.IsEmpty)
				{
					return false;
				}

				extent = extent.Expand(factor, factor, true);
				MapView.Active.ZoomTo(extent, TimeSpan.FromSeconds(3.0), false);

				return true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "Error connecting to map.");
				return false;
			}
		}

		/// <summary>Gets the selection sets for a feature layer.</summary>
		/// <param name="layer">The feature layer.</param>
		/// <param name="featureClass">The feature class.</param>
		/// <param name="useLayerSelection">if set to <c>true</c> [search the layer selection].</param>
		/// <param name="extent">The extent.</param>
		/// <param name="useDefinitionQuery">if set to <c>true</c> [apply the layer's definition query].</param>
		/// <param name="featureSelection">The features to search.</param>
		/// <param name="controlSelection">The remaining features.</param>
		private static void GetLayerSelections(FeatureLayer layer, FeatureClass featureClass, bool useLayerSelection, Envelope? extent, bool useDefinitionQuery, out Selection featureSelection, out Selection controlSelection)
		{
			Selection allFeatures = featureClass.Select(new QueryFilter(), SelectionType.ObjectID, SelectionOption.Normal);

			if (useLayerSelection)
			{
				Selection layerSelection = layer.GetSelection();

				if (extent != null && !extent.IsEmpty)
				{
					SpatialReference spatialReference = featureClass.GetDefinition().GetSpatialReference();
					Envelope projected = (Envelope)GeometryEngine.Instance.Project((Envelope)extent.Clone(), spatialReference);
					layerSelection = FilterByExtent(layerSelection, featureClass.GetDefinition().GetObjectIDField(), projected);
				}

				featureSelection = layerSelection;
			}
			else
			{
				if (useDefinitionQuery)
				{
					QueryFilter queryFilter = new QueryFilter();
					queryFilter.WhereClause = layer.DefinitionQuery;
					featureSelection = featureClass.Select(queryFilter, SelectionType.ObjectID, SelectionOption.Normal);
				}
				else
				{
					featureSelection = allFeatures;
				}

				if (extent != null && !extent.IsEmpty)
				{
					SpatialReference spatialReference = featureClass.GetDefinition().GetSpatialReference();
					Envelope projected = (Envelope)GeometryEngine.Instance.Project((Envelope)extent.Clone(), spatialReference);
					featureSelection = FilterByExtent(featureSelection, featureClass.GetDefinition().GetObjectIDField(), projected);
				}
			}

			controlSelection = allFeatures.Combine(featureSelection, SetOperation.Difference);
		}

		/// <summary>Gets the selection sets for a feature class.</summary>
		/// <param name="featureClass">The feature class.</param>
		/// <param name="extent">The extent.</param>
		/// <param name="featureSelection">The features to search.</param>
		/// <param name="controlSelection">The remaining features.</param>
		private static void GetClassSelections(FeatureClass featureClass, Envelope? extent, out Selection featureSelection, out Selection controlSelection)
		{
			Selection allFeatures = featureClass.Select(new QueryFilter(), SelectionType.ObjectID, SelectionOption.Normal);

			if (extent != null && !extent.IsEmpty)
			{
				SpatialReference spatialReference = featureClass.GetDefinition().GetSpatialReference();
				Envelope projected = (Envelope)GeometryEngine.Instance.Project((Envelope)extent.Clone(), spatialReference);
				featureSelection = FilterByExtent(allFeatures, featureClass.GetDefinition().GetObjectIDField(), projected);
				controlSelection = allFeatures.Combine(featureSelection, SetOperation.Difference);
				return;
			}

			featureSelection = allFeatures;
			controlSelection = featureClass.Select(new QueryFilter(), SelectionType.ObjectID, SelectionOption.Empty);
		}

		/// <summary>Subsets the selection.</summary>
		/// <param name="selection">The selection to be subset.</param>
		/// <param name="subFields">The fields to fetch.</param>
		/// <param name="extent">The extent.</param>
		/// <returns>Selection.</returns>
		private static Selection FilterByExtent(Selection selection, string subFields, Envelope extent)
		{
			SpatialQueryFilter filter = new SpatialQueryFilter();
			filter.FilterGeometry = extent;
			filter.SubFields = subFields;
			filter.SearchOrder = SearchOrder.Spatial;
			filter.SpatialRelationship = SpatialRelationship.Intersects;
			SpatialQueryFilter spatialFilter = filter;
			return selection.Select(spatialFilter, SelectionOption.Normal);
		}
	}
}
