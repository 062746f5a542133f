/*
 * Copies map-layer properties to the system clipboard under a private data format and pastes them
 * onto other layers, while tracking whether copy and paste are currently possible. The single
 * shared instance serializes chosen property handlers against an unwrapped map member into a list
 * of name-value dictionaries and writes that list to the clipboard. Reading rebuilds handlers by
 * matching each dictionary's Name entry against freshly created known handlers. State flags are
 * recomputed when the table-of-contents selection, the active map view or the clipboard changes,
 * but only while at least one StateChanged listener is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Clipboard = System.Windows.Clipboard;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PropertyClipboard
{
	/// <summary>
	/// HasData, WriteToClipboard and ReadFromClipboard repeat this text literally, so all of them
	/// must change together with it.
	/// </summary>
	private const string ClipboardFormat = "TelroDor_CopyProperties";
	private static PropertyClipboard instance;
	/// <summary>
	/// Null means no listeners; the StateChanged accessors use that to decide when to hook or
	/// unhook the event sources.
	/// </summary>
	private EventHandler stateChanged;
	private readonly ClipboardWatcher clipboardWatcher;
	private readonly IReadOnlyCollection<Type> propertyTypes;
	private bool canCopyProperties;
	private bool isLayerOrGroupSelected;
	private bool isMapSelectionSupported;
	private bool canPasteProperties;

	/// <summary>
	/// Map events and the clipboard watcher are subscribed when the first handler arrives and
	/// dropped when the last leaves. Subscribing does not recompute the flags, so they keep their
	/// old values until the next event.
	/// </summary>
	public event EventHandler? StateChanged
	{
		add
		{
			if (stateChanged == null)
			{
				TOCSelectionChangedEvent.Subscribe(OnTocSelectionChanged, false);
				ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged, false);
				clipboardWatcher.ClipboardChanged += OnClipboardChanged;
			}
			stateChanged = (EventHandler)Delegate.Combine(stateChanged, value);
		}
		remove
		{
			stateChanged = (EventHandler)Delegate.Remove(stateChanged, value);
			if (stateChanged == null)
			{
				TOCSelectionChangedEvent.Unsubscribe(OnTocSelectionChanged);
				ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapViewChanged);
				clipboardWatcher.ClipboardChanged -= OnClipboardChanged;
			}
		}
	}

	private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs a)
	{
		UpdateState();
	}

	private void OnTocSelectionChanged(MapViewEventArgs a)
	{
		UpdateState();
	}

	private void OnClipboardChanged(object? a, EventArgs b)
	{
		UpdateState();
	}

	/// <summary>
	/// Copying to a local means a removal between the null check and the call cannot leave a null
	/// delegate to invoke.
	/// </summary>
	private void OnStateChanged()
	{
		var handler = stateChanged;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}

	private PropertyClipboard()
	{
		// The watcher is bound to the application's main window, so the first access to Instance
		// depends on that window.
		clipboardWatcher = new ClipboardWatcher(Application.Current.MainWindow);
		List<Type> list = new List<Type>();
		list.Add(typeof(NamedSetting));
		list.Add(typeof(SymbologyTemplate));
		list.Add(typeof(RasterLayerSymbology));
		list.Add(typeof(MosaicSymbologyHandler));
		list.Add(typeof(LabelingTool));
		list.Add(typeof(DefinitionQueryFilter));
		list.Add(typeof(SelectableLayerOption));
		list.Add(typeof(EditableLayerFilter));
		list.Add(typeof(TransparencyLayerOption));
		list.Add(typeof(VisibilityLayerOption));
		list.Add(typeof(FieldAliasSettings));
		list.Add(typeof(FieldNumberFormatSettings));
		list.Add(typeof(TableFieldVisibility));
		list.Add(typeof(TableFieldOrder));
		list.Add(typeof(ElevationSettingsAction));
		list.Add(typeof(LayerTimeEditor));
		list.Add(typeof(ScaleRangeOption));
		list.Add(typeof(ScaleSymbolOption));
		list.Add(typeof(RefreshRateSetting));
		list.Add(typeof(ContrastAdjustmentTool));
		list.Add(typeof(BrightnessAdjustmentTool));
		list.Add(typeof(ResamplingTypeOption));
		list.Add(typeof(ShowMapPopupsOption));
		list.Add(typeof(PopupInfoSetting));
		list.Add(typeof(ShowMapTipsOption));
		// This order is the order KnownProperties yields and CopyKnownProperties serializes in.
		propertyTypes = list;
	}

	public static PropertyClipboard Instance => instance ?? (instance = new PropertyClipboard());

	/// <summary>
	/// Every enumeration creates new instances, so each type needs a parameterless constructor.
	/// ReadFromClipboard relies on this because CopyFrom mutates the handlers it gets.
	/// </summary>
	public IEnumerable<MapPropertyBase> KnownProperties => propertyTypes.Select((Type a) => Activator.CreateInstance(a) as MapPropertyBase);

	/// <summary>
	/// Clipboard access errors are reported and treated as no data rather than thrown.
	/// </summary>
	public bool HasData
	{
		get
		{
			try
			{
				var num = Clipboard.ContainsData("TelroDor_CopyProperties");
				return num;
			}
			catch (Exception ex)
			{
				ex.Report("Error checking data in clipboard.");
				return false;
			}
		}
	}

	/// <summary>
	/// Each read parses the clipboard again and returns new handlers, or null.
	/// </summary>
	public ItemCollection3 ReadProperties => ReadFromClipboard();

	/// <summary>
	/// Each property-layer pair lands in exactly one of the two dictionaries. With layers L1 and L2
	/// and a property p that applies only to L1, applicable is {p: [L1]} and notApplicable is {p:
	/// [L2]}.
	/// </summary>
	public void CheckProperties(IEnumerable<ILayer> layers, ItemCollection3 properties, out Dictionary<MapPropertyBase, List<ILayer>> applicable, out Dictionary<MapPropertyBase, List<ILayer>> notApplicable)
	{
		applicable = GroupByProperty(layers, properties, (MapPropertyBase h, MapMember n) => h.CanApplyTo(n));
		notApplicable = GroupByProperty(layers, properties, (MapPropertyBase p, MapMember r) => !p.CanApplyTo(r));
	}

	/// <summary>
	/// Each layer is unwrapped once. Matching pairs are grouped by property instance, and each list
	/// keeps the original ILayer objects in input order. A property that matches no layer gets no
	/// key.
	/// </summary>
	private static Dictionary<MapPropertyBase, List<ILayer>> GroupByProperty(IEnumerable<ILayer> layers, IEnumerable<MapPropertyBase> properties, Func<MapPropertyBase, MapMember, bool> predicate)
	{
		return (from g in layers
			select new
			{
				Source = g,
				Target = EnvelopeExtractor.Unwrap<MapMember>(g)
			}).SelectMany(pair => from property in properties
			where predicate(property, pair.Target)
			select new
			{
				Property = property,
				pair.Source
			}).GroupBy(item => item.Property).ToDictionary(group => group.Key, group => group.Select(item => item.Source).ToList());
	}

	public async Task<bool> PasteProperties(IEnumerable<ILayer> layers, ItemCollection3 properties)
	{
		// With no active map view, nothing happens and false is returned.
		OperationManager operationManager = MapView.Active?.Map.OperationManager;
		if (operationManager == null)
		{
			return false;
		}
		PropertyPasteOperation pasteOperation = new PropertyPasteOperation(layers, properties);
		await Task.Factory.StartNew(() => operationManager.CreateCompositeOperation(async () =>
		{
			// The marker is pushed onto the undo stack before the paste runs.
			EmptyOperation marker = new EmptyOperation();
			operationManager.AddUndoOperation(marker);
			try
			{
				await operationManager.DoAsync(pasteOperation);
			}
			finally
			{
				// Even if the paste throws, every undo entry above the nearest EmptyOperation is
				// popped, then the marker itself.
				while (operationManager.PeekUndo("") != null && !(operationManager.PeekUndo("") is EmptyOperation))
				{
					operationManager.RemoveUndoOperation(operationManager.PeekUndo(""));
				}
				operationManager.RemoveUndoOperation(marker);
			}
		}, pasteOperation.Name), TaskCreationOptions.None);
		return true;
	}

	/// <summary>
	/// The flags are set from the current selection, and StateChanged is raised once per call
	/// whether or not anything changed.
	/// </summary>
	private void UpdateState()
	{
		MapMember[] array = null;
		MapView mapView = MapView.Active;
		if (mapView != null)
		{
			IEnumerable<MapMember> layers = mapView.GetSelectedLayers().OfType<MapMember>();
			array = layers.Concat(MapView.Active?.GetSelectedStandaloneTables()).ToArray();
		}
		// The copy-related flags need exactly one selected layer or standalone table; zero or
		// several selections clear all three.
		if (array == null || array.Length != 1)
		{
			CanCopyProperties = false;
			IsLayerOrGroupSelected = false;
			IsMapSelectionSupported = false;
		}
		else
		{
			MapMember mapMember = array.FirstOrDefault();
			CanCopyProperties = mapMember.IsSupportedLayer() || mapMember is GroupLayer;
			IsLayerOrGroupSelected = (mapMember as Layer).IsSupportedLayer() && mapMember.ConnectionStatus == ConnectionStatus.Broken;
			IsMapSelectionSupported = mapMember is FeatureLayer && mapMember.ConnectionStatus == ConnectionStatus.Broken;
		}
		// Only one selected item needs to be a supported layer or a group layer. With three
		// selected layers where one qualifies, this holds if the clipboard has data. HasData is
		// checked only after the selection qualifies.
		CanPasteProperties = array != null && array.Any(delegate(MapMember a)
		{
			return a.IsSupportedLayer() || a is GroupLayer;
		}) && HasData;
		OnStateChanged();
	}

	/// <summary>
	/// These setters store the value only; notification happens solely in UpdateState.
	/// </summary>
	public bool CanCopyProperties
	{
		get
		{
			return canCopyProperties;
		}
		set
		{
			canCopyProperties = value;
		}
	}

	public bool IsLayerOrGroupSelected
	{
		get
		{
			return isLayerOrGroupSelected;
		}
		set
		{
			isLayerOrGroupSelected = value;
		}
	}

	public bool IsMapSelectionSupported
	{
		get
		{
			return isMapSelectionSupported;
		}
		set
		{
			isMapSelectionSupported = value;
		}
	}

	public bool CanPasteProperties
	{
		get
		{
			return canPasteProperties;
		}
		set
		{
			canPasteProperties = value;
		}
	}

	/// <summary>
	/// One symbology handler is picked by layer kind, and later checks override earlier ones, so a
	/// mosaic layer ends up with MosaicSymbologyHandler. For other kinds the list stays empty, but
	/// it is still written and replaces the clipboard contents.
	/// </summary>
	public async Task CopyLayerProperties(ILayer layer)
	{
		if (layer == null)
		{
			throw new ArgumentNullException("layer");
		}
		Layer target = EnvelopeExtractor.Unwrap<Layer>(layer);
		List<IReadOnlyDictionary<string, object>> list = new List<IReadOnlyDictionary<string, object>>();
		await Task.Factory.StartNew(() =>
		{
			ConnectedLayerOption property = target is FeatureLayer ? new SymbologyTemplate() : null;
			if (target is BasicRasterLayer)
			{
				property = new RasterLayerSymbology();
			}
			if (target is MosaicLayer)
			{
				property = new MosaicSymbologyHandler();
			}
			if (property == null)
			{
				return;
			}
			IReadOnlyDictionary<string, object> item = property.Serialize(target);
			list.Add(item);
		}, TaskCreationOptions.None);
		WriteToClipboard(list);
	}

	/// <summary>
	/// LabelingTool is used for every layer kind, and its result is added without a null check.
	/// </summary>
	public async Task CopyLabelProperties(ILayer layer)
	{
		if (layer == null)
		{
			throw new ArgumentNullException(nameof(layer));
		}
		Layer target = EnvelopeExtractor.Unwrap<Layer>(layer);
		List<IReadOnlyDictionary<string, object>> list = new List<IReadOnlyDictionary<string, object>>();
		await Task.Factory.StartNew(() =>
		{
			IReadOnlyDictionary<string, object> item = new LabelingTool().Serialize(target);
			list.Add(item);
		}, TaskCreationOptions.None);
		WriteToClipboard(list);
	}

	public Task CopyKnownProperties(ILayer layer)
	{
		return CopyProperties(KnownProperties, layer);
	}

	/// <summary>
	/// Only handlers whose CanCopyFrom accepts the unwrapped member are kept, as a new array in
	/// input order.
	/// </summary>
	public IList<MapPropertyBase> GetProperties(IEnumerable<MapPropertyBase> properties, ILayer source)
	{
		if (properties == null)
		{
			throw new ArgumentNullException(nameof(properties));
		}
		if (source == null)
		{
			throw new ArgumentNullException(nameof(source));
		}
		MapMember member = EnvelopeExtractor.Unwrap<MapMember>(source);
		return properties.Where(a => a.CanCopyFrom(member)).ToArray();
	}

	/// <summary>
	/// Serialization runs in a background task. Handlers that return null are skipped, and the list
	/// is written to the clipboard even when it is empty.
	/// </summary>
	public async Task CopyProperties(IEnumerable<MapPropertyBase> properties, ILayer source)
	{
		if (properties == null)
		{
			throw new ArgumentNullException("collection");
		}
		if (source == null)
		{
			throw new ArgumentNullException("source");
		}
		MapMember member = EnvelopeExtractor.Unwrap<MapMember>(source);
		List<IReadOnlyDictionary<string, object>> list = new List<IReadOnlyDictionary<string, object>>();
		await Task.Factory.StartNew(() =>
		{
			foreach (MapPropertyBase property in properties)
			{
				IReadOnlyDictionary<string, object> item = property.Serialize(member);
				if (item != null)
				{
					list.Add(item);
				}
			}
		}, TaskCreationOptions.None);
		WriteToClipboard(list);
	}

	/// <summary>
	/// This clears the whole system clipboard, not just this format.
	/// </summary>
	public void Clear()
	{
		try
		{
			Clipboard.Clear();
		}
		catch (Exception ex)
		{
			ex.Report("Error clearing data from clipboard.");
		}
	}

	/// <summary>
	/// The clipboard is cleared first and the list is stored as one data object. Failures are
	/// reported, not thrown.
	/// </summary>
	private static void WriteToClipboard(List<IReadOnlyDictionary<string, object>> a)
	{
		try
		{
			Clipboard.Clear();
			var dataObject = new DataObject();
			dataObject.SetData("TelroDor_CopyProperties", a);
			Clipboard.SetDataObject(dataObject);
		}
		catch (Exception ex)
		{
			ex.Report("Error copying to clipboard.");
		}
	}

	/// <summary>
	/// Returns null when the format is absent, when the payload is not the expected list, or on any
	/// exception. Otherwise it returns a collection, which can be empty.
	/// </summary>
	private ItemCollection3 ReadFromClipboard()
	{
		MapPropertyBase value;
		List<IReadOnlyDictionary<string, object>> list;
		try
		{
			if (!Clipboard.ContainsData("TelroDor_CopyProperties"))
			{
				return null;
			}
			list = Clipboard.GetData("TelroDor_CopyProperties") as List<IReadOnlyDictionary<string, object>>;
			if (list == null)
			{
				return null;
			}
			// Duplicate handler names would make ToDictionary throw; the catch below then reports
			// the error and returns null.
			var dictionary = KnownProperties.ToDictionary((MapPropertyBase a) => a.Name);
			var collection = new ItemCollection3();
			foreach (IReadOnlyDictionary<string, object> item in list)
			{
				// An item is skipped if its Name is missing, not a string, or unknown. If two
				// items share a Name, the same handler instance gets CopyFrom twice and is added
				// twice.
				if (item != null && item.TryGetValue("Name", out var value2) && value2 is string key && dictionary.TryGetValue(key, out value))
				{
					value.CopyFrom(item);
					collection.Add(value);
				}
			}
			return collection;
		}
		catch (Exception ex)
		{
			ex.Report("Error reading data from clipboard.");
		}
		return null;
	}
}
