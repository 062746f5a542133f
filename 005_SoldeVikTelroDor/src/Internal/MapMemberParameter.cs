/*
 * Keeps an ordered list of dataset items built from layers and standalone tables in the active
 * map, and keeps the parameter's text value in step with that list. Text input is split into
 * names. Items that are not named are dropped, and each new name is looked up in the map: first by
 * layer URI or name, then by a layer search, then among standalone tables. The first member that
 * passes the dataset-type and geometry-type filters is taken. The filters only restrict when they
 * hold values, and the methods that add or remove items rebuild the value text from item paths
 * after a change succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

public sealed partial class MapMemberParameter : ToolParameter2, IDatasetCollection, IParameter, IParameterEvents, IDisposable
{
	/// <summary>
	/// Upper bound for the filter: AllowDatasetTypes ignores any type that is not in this set.
	/// </summary>
	private readonly HashSet<XtDatasetType> supportedDatasetTypes;
	/// <summary>
	/// When empty, every dataset type is allowed; see IsDatasetTypeAllowed.
	/// </summary>
	private readonly HashSet<XtDatasetType> allowedDatasetTypes;
	private readonly HashSet<SoldeVik.TelroDor.Objects.Geometry.GeometryType> allowedGeometryTypes;
	/// <summary>
	/// Order matters: LoadFromPathAsync inserts at a requested position, and UpdateValueAsText
	/// joins paths in this order.
	/// </summary>
	private readonly List<IDatasetItem> items;
	/// <summary>
	/// Exposed through IDatasetCollection as UseSelection.
	/// </summary>
	private bool isEnabled;

	public MapMemberParameter(string name, string displayName)
		: base(name, displayName, ParameterType.Derived, ParameterDirection.Output)
	{
		HashSet<XtDatasetType> hashSet = new HashSet<XtDatasetType>();
		hashSet.Add(XtDatasetType.FeatureClass);
		hashSet.Add(XtDatasetType.Table);
		hashSet.Add(XtDatasetType.RasterDataset);
		hashSet.Add(XtDatasetType.RasterBand);
		supportedDatasetTypes = hashSet;
		allowedDatasetTypes = new HashSet<XtDatasetType>();
		allowedGeometryTypes = new HashSet<SoldeVik.TelroDor.Objects.Geometry.GeometryType>();
		items = new List<IDatasetItem>();
		isEnabled = true;
	}

	/// <summary>
	/// Items whose data element is not an ILayer, or whose unwrap yields null, are left out.
	/// </summary>
	public IEnumerable<MapMember> MapMembers => from a in items.Select(delegate(IDatasetItem a)
		{
			ILayer layer = a.DataElement as ILayer;
			return (layer == null) ? null : EnvelopeExtractor.Unwrap<MapMember>(layer);
		})
		where a != null
		select a;

	/// <summary>
	/// Sums selection counts rather than items; for example, two geometry layers with 3 and 5
	/// selected rows give 8. Items that match neither branch add nothing.
	/// </summary>
	public int FeatureCount
	{
		get
		{
			int num = 0;
			using IEnumerator<IDatasetItem> enumerator = Items.GetEnumerator();
			while (enumerator.MoveNext())
			{
				IDatasetItem item = enumerator.Current;
				IGeometryLayer geometryLayer = item.DataElement as IGeometryLayer;
				if (geometryLayer != null)
				{
					num += (int)EnvelopeExtractor.Unwrap<BasicFeatureLayer>(geometryLayer).SelectionCount;
					continue;
				}
				IRasterLayer tableLayer = item.DataElement as IRasterLayer;
				if (tableLayer != null)
				{
					num += (int)EnvelopeExtractor.Unwrap<StandaloneTable>(tableLayer).SelectionCount;
				}
			}
			return num;
		}
	}

	public override async Task SetAsText(string text)
	{
		// A blank value clears everything and leaves the value null rather than an empty string.
		if (string.IsNullOrWhiteSpace(text))
		{
			items.Clear();
			ValueAsText = null;
			return;
		}
		// Empty entries are dropped and surrounding single quotes are trimmed from each name.
		string[] parts = text.Split(new string[1] { "...obscured..." }, StringSplitOptions.RemoveEmptyEntries);
		List<string> names = parts.Select((string a) => a.Trim('\'')).ToList();
		// Walks backwards so each removal does not shift the indices still to be visited. An item
		// stays only if its dataset name or item path exactly matches a name.
		for (int i = items.Count - 1; i >= 0; i--)
		{
			IDatasetItem item = items[i];
			if (!names.Contains(item.DatasetName) && !names.Contains(item.ItemPath))
			{
				RemoveItemAt(i);
			}
		}
		foreach (string name in names)
		{
			// Names already matched by an item, ignoring case, are not loaded a second time.
			if (Items.Any((IDatasetItem a) => string.Equals(a.DatasetName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(a.ItemPath, name, StringComparison.OrdinalIgnoreCase)))
			{
				continue;
			}
			await LoadFromPathAsync(name);
		}
		// The value is rebuilt from the item paths, so it can differ from the raw text passed in.
		UpdateValueAsText();
	}

	public override bool IsEmpty2 => items.Count <= 0;

	public void AllowDatasetTypes(params XtDatasetType[] types)
	{
		// Calls add to the set, so allowed types build up across calls.
		EnumerableExtensions.AddRange<XtDatasetType>(allowedDatasetTypes, types.Where(new Func<XtDatasetType, bool>(supportedDatasetTypes.Contains)));
	}

	public bool IsDatasetTypeAllowed(XtDatasetType type)
	{
		// An empty set allows all types.
		if (allowedDatasetTypes.Count > 0)
		{
			return allowedDatasetTypes.Contains(type);
		}
		return true;
	}

	/// <summary>
	/// A null array is ignored. Types before an invalid one stay added when the exception is
	/// thrown.
	/// </summary>
	public void AllowGeometryTypes(params SoldeVik.TelroDor.Objects.Geometry.GeometryType[] types)
	{
		if (types == null)
		{
			return;
		}
		SoldeVik.TelroDor.Objects.Geometry.GeometryType[] array = types;
		for (int i = 0; i < array.Length; i++)
		{
			SoldeVik.TelroDor.Objects.Geometry.GeometryType geometryType = array[i];
			if (geometryType == default || geometryType == SoldeVik.TelroDor.Objects.Geometry.GeometryType.Null || geometryType == SoldeVik.TelroDor.Objects.Geometry.GeometryType.Bizzare)
			{
				throw new ArgumentException("Input geometry types cannot include null or bizzare");
			}
			allowedGeometryTypes.Add(geometryType);
		}
	}

	public bool IsGeometryTypeAllowed(SoldeVik.TelroDor.Objects.Geometry.GeometryType type)
	{
		if (allowedGeometryTypes.Count > 0)
		{
			return allowedGeometryTypes.Contains(type);
		}
		return true;
	}

	public int Count2 => items.Count;

	public IDatasetItem this[int i] => items[i];

	public IEnumerable<IDatasetItem> Items => items;

	/// <summary>
	/// Based on the selection count, so a list with items but no selection reports false; HasTables
	/// follows this.
	/// </summary>
	public bool IsPopulated => FeatureCount > 0;

	public bool IsEnabled
	{
		get
		{
			return isEnabled;
		}
		set
		{
			isEnabled = value;
		}
	}

	public string? Description2 => null;

	int IDatasetCollection.Count => Count2;

	IEnumerable<IDatasetItem> IDatasetCollection.Tables => Items;

	bool IDatasetCollection.HasTables => IsPopulated;

	bool IDatasetCollection.UseSelection { get => IsEnabled; set => IsEnabled = value; }

	string IDatasetCollection.CurrentName => Description2;

	/// <summary>
	/// Inserts at layerPosition, or appends when it is out of range.
	/// </summary>
	public async Task<IDatasetItem> OpenTableAsync(string path, int layerPosition = -1)
	{
		IDatasetItem item = await LoadFromPathAsync(path, layerPosition);
		if (item != null)
		{
			UpdateValueAsText();
		}
		return item;
	}

	public Task<bool> RemoveTableAsync(int index)
	{
		bool removed = RemoveItemAt(index);
		if (removed)
		{
			UpdateValueAsText();
		}
		return Task.FromResult(removed);
	}

	/// <summary>
	/// Replaces the item at index by removing it and loading path in the same slot. An out-of-range
	/// index returns null and loads nothing.
	/// </summary>
	public async Task<IDatasetItem> ReadTableAsync(int index, string path)
	{
		if (!RemoveItemAt(index))
		{
			return null;
		}
		IDatasetItem item = await LoadFromPathAsync(path, index);
		if (item != null)
		{
			UpdateValueAsText();
		}
		return item;
	}

	/// <summary>
	/// Checks run in order: direction, wildcard type, type filter, then the geometry filter, which
	/// applies to feature classes only. A feature-class source with no geometry subtype is
	/// rejected.
	/// </summary>
	public bool CanAcceptSource(DataSourceDescriptor source)
	{
		if (Direction == ParameterDirection.Output)
		{
			return true;
		}
		if (source.Type == XtDatasetType.Any)
		{
			return true;
		}
		if (!IsDatasetTypeAllowed(source.Type))
		{
			return false;
		}
		// Bitwise test, so any type that carries the feature-class flag goes on to the geometry
		// check.
		if ((source.Type & XtDatasetType.FeatureClass) == 0)
		{
			return true;
		}
		if (!source.Subtypes.TryGetValue(DataSourceSubtype.GeometryType, out object value))
		{
			return false;
		}
		if (!(value is SoldeVik.TelroDor.Objects.Geometry.GeometryType geometryType))
		{
			return false;
		}
		return IsGeometryTypeAllowed(geometryType);
	}

	/// <summary>
	/// Returns null without changing the list when the path is empty or no map view is active.
	/// Otherwise it always inserts an item, even when no member matched.
	/// </summary>
	protected async Task<IDatasetItem> LoadFromPathAsync(string path, int layerPosition = -1)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		MapView mapView = MapView.Active;
		Map map = (mapView == null) ? null : mapView.Map;
		if (map == null)
		{
			return null;
		}
		IsBusy = true;
		IsBusy = false;
		// This query is lazy: it is evaluated member by member inside FindFirstMemberAsync.
		IEnumerable<Layer> layers = map.GetLayersAsFlattenedList().Where((Layer a) => string.Equals(path, a.URI, StringComparison.InvariantCultureIgnoreCase) || string.Equals(path, a.Name, StringComparison.InvariantCultureIgnoreCase));
		MapMember mapMember = await FindFirstMemberAsync(layers);
		if (mapMember == null)
		{
			layers = map.FindLayers(path, true);
			mapMember = await FindFirstMemberAsync(layers);
		}
		if (mapMember == null)
		{
			IEnumerable<StandaloneTable> tables = map.FindStandaloneTables(path);
			mapMember = await FindFirstMemberAsync(tables);
		}
		// The data source lookup runs on QueuedTask. With no match, the input path is also used as
		// the resolved path.
		string resolvedPath = (mapMember == null) ? path : await QueuedTask.Run(() => DatasetUtilities.GetDatasourcePath(mapMember));
		IDatasetItem item = await CreateItemForMember(path, resolvedPath, mapMember);
		// Clamps the position; for example, a position of 5 with 3 items, or -1, both append at
		// index 3.
		int num = (layerPosition < 0 || layerPosition > items.Count) ? items.Count : layerPosition;
		items.Insert(num, item);
		return item;
	}

	/// <summary>
	/// Whether the member's kind (and a feature layer's geometry type) is one the parameter takes.
	/// </summary>
	private Task<bool> CanAddMemberAsync(MapMember member) => QueuedTask.Run(() => member switch
	{
		FeatureLayer featureLayer => IsDatasetTypeAllowed(XtDatasetType.FeatureClass) && IsGeometryTypeAllowed(GeometryTypeExtensions.ToGeometryType(featureLayer.ShapeType)),
		StandaloneTable => IsDatasetTypeAllowed(XtDatasetType.Table),
		BasicRasterLayer => IsDatasetTypeAllowed(XtDatasetType.RasterDataset),
		_ => false,
	});

	private bool IsBusy { get; set; }

	/// <summary>
	/// Tests members one at a time, with one QueuedTask per check, and stops at the first accepted
	/// one.
	/// </summary>
	private async Task<MapMember> FindFirstMemberAsync(IEnumerable<MapMember> members)
	{
		foreach (MapMember member in members)
		{
			if (await CanAddMemberAsync(member))
			{
				return member;
			}
		}
		return null;
	}

	/// <summary>
	/// Does not touch the value text; callers call UpdateValueAsText themselves.
	/// </summary>
	protected bool RemoveItemAt(int index)
	{
		if (index < 0 || index >= items.Count)
		{
			return false;
		}
		items.RemoveAt(index);
		return true;
	}

	protected void UpdateValueAsText()
	{
		// An empty list yields an empty string.
		ValueAsText = string.Join(" ", items.Select((IDatasetItem a) => a.ItemPath));
	}

	/// <summary>
	/// Removes the member from its own map on QueuedTask. Members that are neither tables nor
	/// layers are left alone, and failures are logged, not rethrown.
	/// </summary>
	protected Task ApplyMapMemberChangeAsync(MapMember layer)
	{
		return QueuedTask.Run(() =>
		{
			try
			{
				Map map = layer.Map;
				if (layer is StandaloneTable table)
				{
					map.RemoveStandaloneTable(table);
				}
				else if (layer is Layer mapLayer)
				{
					map.RemoveLayer(mapLayer);
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "Failed to remove " + Name + " from map!");
			}
		});
	}

	/// <summary>
	/// Picks the item wrapper by member kind. A null or unrecognised member gets a
	/// FeatureClassDataSource2 with no layer, which keeps the path as a placeholder entry.
	/// </summary>
	protected Task<IDatasetItem> CreateItemForMember(string path, string resolvedPath, MapMember? member)
	{
		IDatasetItem result;
		if (member is FeatureLayer)
		{
			IFeatureDataLayer featureLayer = MapMemberExtensions.ToLayer<IFeatureDataLayer>(member);
			result = new FeatureClassDataSource2(featureLayer, path, resolvedPath, new MapLayerInfo(featureLayer));
		}
		else if (member is StandaloneTable)
		{
			IRasterLayer table = MapMemberExtensions.ToLayer<IRasterLayer>(member);
			result = new DatasetAdapter(table, path, resolvedPath, new MapLayerInfo(table));
		}
		else if (member is BasicRasterLayer)
		{
			RasterDataset2 raster = MapMemberExtensions.ToLayer<RasterDataset2>(member);
			result = new RasterDataSource2(raster, path, resolvedPath, new MapLayerInfo(raster));
		}
		else
		{
			result = new FeatureClassDataSource2(null, path, resolvedPath);
		}
		return Task.FromResult<IDatasetItem>(result);
	}
}
