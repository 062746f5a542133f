/*
 * Declares the shared contracts of the add-in: interfaces, enums, delegates, two classes of string
 * constants, a plain point struct and one native GDI import. Apart from those constants and the
 * import, it holds no executable code and no shared state. One group links together:
 * IStorageProvider hands out an IBinarySerializer and an ICipherService, and the cipher returns
 * decrypted content as an IByteReader. Another group covers WPF behaviour such as popups,
 * searchable combo boxes, dialogs and cancellable asynchronous commands. The rest describe
 * geoprocessing tools, their parameters and validation, and data access over ArcGIS Pro SDK types
 * such as Datastore, RowCursor and MapView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using SoldeVik.TelroDor.Internal;
using System.Windows.Markup;
using SoldeVik.TelroDor;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Each member carries an explicit Code number, running 0 through 13 in declaration order with
    /// no gaps or repeats. The decoders take raw byte arrays. StoreRecord, FindRecord and
    /// ListRecords take plain strings plus an index or amount instead.
    /// </summary>
    public interface IBinarySerializer
    {
        [Code(0)]
        DateTime DecodeDate(byte[] data);

        [Code(1)]
        IServiceHost DecodeHost(byte[] data);

        /// <summary>
        /// ReadInto and FillFrom return void, so anything they produce has to reach the caller
        /// through the ILicenseService argument rather than a return value. ReadInto also takes a
        /// StateKind, which FillFrom does not.
        /// </summary>
        [Code(2)]
        void ReadInto(byte[] data, ILicenseService service, StateKind state);

        [Code(3)]
        void FillFrom(byte[] data, ILicenseService service);

        [Code(4)]
        int GetVersion();

        [Code(5)]
        byte[] ReadBlock(string name, int index);

        [Code(6)]
        NameRecord DecodeName(byte[] data);

        /// <summary>
        /// StoreRecord takes four strings and a double and reports an int. FindRecord takes four
        /// strings in the same positions plus an index, and ListRecords takes only the first two
        /// strings plus an index.
        /// </summary>
        [Code(7)]
        int StoreRecord(string name, ILicenseService service, string value1, string value2, string value3, string value4, double amount);

        [Code(8)]
        ActivationResult FindRecord(string value1, string value2, string value3, string value4, int index);

        [Code(9)]
        LicenseInfo[] ListRecords(string value1, string value2, int index);

        [Code(10)]
        IStorage DecodeResult(byte[] data);

        [Code(11)]
        ILicenseService DecodeEnvelope(byte[] data);

        /// <summary>
        /// DecodeText is the only member here that maps a string to a string. SetValue is the only
        /// one that takes a name/value pair, and it returns nothing.
        /// </summary>
        [Code(12)]
        string DecodeText(string text);

        [Code(13)]
        void SetValue(string name, string value);
    }

    /// <summary>
    /// Provides typed reads over a byte source, numbered 0 through 8 in declaration order.
    /// GetLength returns an int and SetPosition takes one, so the addressable content is limited to
    /// int.MaxValue bytes.
    /// </summary>
    public interface IByteReader
    {
        [Code(0)]
        bool IsValid();

        [Code(1)]
        int GetLength();

        [Code(2)]
        void SetPosition(int position);

        [Code(3)]
        byte ReadByte();

        /// <summary>
        /// ReadInt32 and ReadUInt32 form a signed/unsigned pair of 32-bit reads, so the caller
        /// chooses how the same four bytes are interpreted.
        /// </summary>
        [Code(4)]
        int ReadInt32();

        [Code(5)]
        uint ReadUInt32();

        [Code(6)]
        double ReadDouble();

        [Code(7)]
        string ReadString();

        [Code(8)]
        byte[] ReadBytes(int count);
    }

    /// <summary>
    /// Most operations take a name, a data array and a key array. Combine and Xor take only two
    /// arrays and no name. CreateDecryptor takes the same three inputs as Decrypt, but it returns
    /// an IByteReader for typed reads instead of a whole byte array.
    /// </summary>
    public interface ICipherService
    {
        [Code(0)]
        byte[] GenerateKey();

        [Code(1)]
        BytePair OpenEntry(string name);

        [Code(2)]
        string GetAlgorithmName();

        [Code(3)]
        byte[] Encrypt(string name, byte[] data, byte[] key);

        [Code(4)]
        IByteReader CreateDecryptor(string name, byte[] data, byte[] key);

        [Code(5)]
        byte[] Combine(byte[] first, byte[] second);

        [Code(6)]
        byte[] Xor(byte[] first, byte[] second);

        [Code(7)]
        byte[] Decrypt(string name, byte[] data, byte[] key);

        [Code(8)]
        byte[] Sign(string name, byte[] data, byte[] key);
    }

    /// <summary>
    /// Values run 0 to 4 with no gaps, and IStorageProvider.GetMode returns this type.
    /// default(Level) is Value1. C# accepts a cast from any int, so casting 7 yields an unnamed
    /// value rather than an error.
    /// </summary>
    public enum Level
    {
        Value1 = 0,
        Value2 = 1,
        Value3 = 2,
        Value4 = 3,
        Value5 = 4,
    }

    /// <summary>
    /// This is the entry point for the serializer and cipher pair. Alloc returns an unmanaged
    /// IntPtr, and Free takes only that pointer, so nothing in these signatures carries the block
    /// size back. GetSize is a separate int query.
    /// </summary>
    public interface IStorageProvider
    {
        [Code(0)]
        IBinarySerializer GetSerializer();

        [Code(1)]
        ICipherService GetCipher();

        [Code(2)]
        IntPtr Alloc(int size);

        [Code(3)]
        void Free(IntPtr pointer);

        [Code(4)]
        Level GetMode();

        [Code(5)]
        int GetSize();
    }

    /// <summary>
    /// Show has a parameterless overload and one that takes a DialogChoice. Both report their
    /// outcome as a bool.
    /// </summary>
    internal interface IDialogPresenter
    {
        bool Show();
        bool Show(DialogChoice choice);
    }

    /// <summary>
    /// Values run 0 to 8 with no gaps, and default(DialogChoice) is Option1.
    /// </summary>
    public enum DialogChoice
    {
        Option1 = 0,
        Option2 = 1,
        Option3 = 2,
        Option4 = 3,
        Option5 = 4,
        Option6 = 5,
        Option7 = 6,
        Option8 = 7,
        Option9 = 8,
    }

    /// <summary>
    /// IsOpen is settable, so an implementer can open or close the window through the property.
    /// Opened and Closed are the matching notifications, and the interface also requires
    /// IDisposable.
    /// </summary>
    internal interface IOpenableWindow : IDisposable
    {
        bool IsOpen
        {
            get;
            set;
        }

        event EventHandler Opened;

        event EventHandler Closed;
    }

    /// <summary>
    /// SearchText is read-only here while FilteredItems is settable, so the filtered list is
    /// assigned from outside rather than computed through this interface. Selection is exposed
    /// three ways: SelectedItem, SelectedItems and GetSelectedItems.
    /// </summary>
    internal interface ISearchableComboBox
    {
        System.Collections.IEnumerable FilteredItems
        {
            get;
            set;
        }

        string SearchText
        {
            get;
        }

        bool IsDropDownOpen
        {
            get;
            set;
        }

        object SelectedItem
        {
            get;
            set;
        }

        IList SelectedItems
        {
            get;
            set;
        }

        /// <summary>
        /// OnPopulating returns a bool while OnPopulated returns void. Both receive the query
        /// string, so an implementer can match a completion to the request that started it.
        /// </summary>
        bool OnPopulating(string query);

        void OnPopulated(string query);

        void InitializeSelectedItemsCollectionIfRequired();

        IList GetSelectedItems();
    }

    /// <summary>
    /// Each predicate decides whether a popup closes on one kind of event: mouse down, mouse up, or
    /// a keyboard-focus change within an element, each given a UIElement. ShouldRecaptureMouse
    /// takes a DependencyObject instead.
    /// </summary>
    internal interface IPopupCloseRules
    {
        bool ShouldCloseOnMouseButtonDown(UIElement mouseButtonEventSource);

        bool ShouldCloseOnMouseButtonUp(UIElement mouseButtonEventSource);

        bool ShouldCloseOnKeyboardFocusWithinChanged(UIElement mouseButtonEventSource);

        bool ShouldRecaptureMouse(DependencyObject dependencyObject);
    }

    /// <summary>
    /// GetMinSize and GetMaxSize give the bounds as System.Windows.Size, whose Width and Height are
    /// doubles. Collapse and Expand take no arguments, so the target size comes from the
    /// implementer.
    /// </summary>
    internal interface IExpandable
    {
        Size GetMinSize();

        Size GetMaxSize();

        void Collapse();

        void Expand();
    }

    /// <summary>
    /// The Dispatcher has both a getter and a setter, so the thread affinity of an implementer can
    /// be assigned after construction.
    /// </summary>
    internal interface IDispatcherHost
    {
        Dispatcher Dispatcher
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pairs the WPF element to capture with a descriptor of type XtScreenshotDescriptor. Both are
    /// read-only.
    /// </summary>
    internal interface IScreenshotSource
    {
        System.Windows.FrameworkElement ScreenshotElement
        {
            get;
        }

        SoldeVik.TelroDor.UI.View.Screenshot.XtScreenshotDescriptor ScreenshotDescriptor
        {
            get;
        }
    }

    /// <summary>
    /// Combines IDisposable with a Closing event, letting holders react before cleanup through the
    /// event.
    /// </summary>
    internal interface IDisposableNotifier : IDisposable
    {
        event EventHandler Closing;
    }

    /// <summary>
    /// The delegate passed in itself receives an Action. The supplied code is therefore handed a
    /// callback by the handler, instead of returning a result.
    /// </summary>
    internal interface IDeferredActionHandler
    {
        void InvokeProgress(Action<Action> action);
    }

#pragma warning disable CS3015
    internal interface IHeaderProvider
    {
        string Header
        {
            get;
        }
    }
#pragma warning restore CS3015

    internal interface IIdentified
    {
        Guid Identifier
        {
            get;
        }
    }

#pragma warning disable CS3015
    /// <summary>
    /// The out modifier makes T covariant, so an IModelHolder of a derived type can be used where
    /// one of its base type is expected. T is constrained to ajm, and IIdentified supplies the
    /// Guid.
    /// </summary>
    internal interface IModelHolder<out T> : IIdentified where T : ajm
    {
        T Model
        {
            get;
        }
    }
#pragma warning restore CS3015

    internal interface IRefreshable
    {
        void Refresh();
    }

    /// <summary>
    /// The logger is supplied as an Action&lt;string&gt; sink rather than an interface, so any
    /// method that takes a string fits.
    /// </summary>
    internal interface IMessageLogger
    {
        void SetLogger(Action<string> logger);
    }

    /// <summary>
    /// Couples an awaitable RunAsync with Reset and two read-only flags, IsBusy and CanRun.
    /// StatusChanged and Completed report progress without polling.
    /// </summary>
    internal interface IRunnableTask
    {
        Task RunAsync();

        void Reset();

        bool IsBusy
        {
            get;
        }

        bool CanRun
        {
            get;
        }

        event EventHandler StatusChanged;

        event EventHandler Completed;
    }

    internal interface IFeatureVisitor
    {
        void Accept(IValidatable2 item);
    }

    /// <summary>
    /// Extends IAsyncCommand with three ways to run: an awaited ExecutionState, a plain Task, and a
    /// synchronous Run. CancelCommand is exposed as an IAsyncCommand, so cancelling can itself be
    /// bound as a command.
    /// </summary>
    internal interface IToolCommand : IAsyncCommand, ICancellableCommand, System.Windows.Input.ICommand, IValidatable2, INotifyPropertyChanged
    {
        /// <summary>
        /// Omitting timeout passes TimeSpan.Zero, which an implementer cannot tell apart from an
        /// explicit zero.
        /// </summary>
        Task<ExecutionState> ExecuteAsync(TimeSpan timeout = default);

        Task RunAsync(TimeSpan timeout = default);

        void Run(TimeSpan timeout = default);

        IAsyncCommand CancelCommand
        {
            get;
        }

        bool IsRunning
        {
            get;
        }

        bool CanCancel
        {
            get;
        }

        event EventHandler ProgressChanged;
    }

#pragma warning disable CS3015
    /// <summary>
    /// Three separate flags, IsStarted, IsActive and IsFinished, describe the lifecycle, and
    /// Started and Stopped bracket it. ResultReady carries its payload in ChangeEventArgs.
    /// </summary>
    public interface IAsyncCommand : ICancellableCommand, System.Windows.Input.ICommand, IValidatable2, INotifyPropertyChanged
    {
        bool IsStarted
        {
            get;
        }

        bool IsActive
        {
            get;
        }

        bool IsFinished
        {
            get;
        }

        event EventHandler Started;

        event EventHandler Stopped;

        event EventHandler<ChangeEventArgs> ResultReady;

        /// <summary>
        /// With no arguments, StartAsync receives a null parameter and force set to false.
        /// </summary>
        Task StartAsync(object parameter = null, bool force = false);
    }
#pragma warning restore CS3015

#pragma warning disable CS3015
    /// <summary>
    /// IsBusy here has a setter, unlike IRunnableTask.IsBusy, so outside code can mark the command
    /// busy. Error exposes the captured Exception, and Watch returns an IDisposable whose Dispose
    /// ends whatever it scopes.
    /// </summary>
    public interface ICancellableCommand : System.Windows.Input.ICommand
    {
        void Cancel();

        bool IsCancelable
        {
            get;
        }

        Exception Error
        {
            get;
        }

        bool IsBusy
        {
            get;
            set;
        }

        IDisposable Watch();
    }
#pragma warning restore CS3015

    /// <summary>
    /// default(ExecutionState) is Pending. CancellationRequested has the value 5, above Completed,
    /// Canceled and Faulted, so a numeric test such as state &gt;= Completed also matches it.
    /// </summary>
    internal enum ExecutionState
    {
        Pending = 0,
        Running = 1,
        Completed = 2,
        Canceled = 3,
        Faulted = 4,
        CancellationRequested = 5,
    }

    /// <summary>
    /// Clone defaults to a shallow copy when deep is omitted. Changed lets owners re-run hit tests
    /// after Clear or other changes.
    /// </summary>
    internal interface IHitTester
    {
        bool IsHit(object o, DependencyObject d);

        event EventHandler Changed;

        IHitTester Clone(bool deep = false);

        void Clear();
    }

    internal static class XamlTemplates
    {
        /// <summary>
        /// Meant for string.Format: {0} is the element name, used as both the opening and closing
        /// tag, and {1} is the inner content. The standard WPF presentation and XAML namespaces are
        /// declared on the root. For example, ("Grid", "&lt;Button/&gt;") produces a Grid element
        /// wrapping the Button. Braces inside the arguments are not treated as format items.
        /// </summary>
        public const string ElementTemplate = "<{0} xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\">{1}</{0}>";
    }

    /// <summary>
    /// Values run 0 to 7 with no gaps, and default(ActionKind) is Option1.
    /// </summary>
    internal enum ActionKind
    {
        Option1 = 0,
        Option2 = 1,
        Option3 = 2,
        Option4 = 3,
        Option5 = 4,
        Option6 = 5,
        Option7 = 6,
        Option8 = 7,
    }

    /// <summary>
    /// A two-valued choice, 0 and 1, with Option1 as the default.
    /// </summary>
    internal enum ActionChoice
    {
        Option1 = 0,
        Option2 = 1,
    }

    /// <summary>Represents a feature class.</summary>
    public interface IFeatureItem
    {
        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        string Name
        {
            get;
        }

        /// <summary>Gets the type of the shape.</summary>
        /// <value>The type of the shape.</value>
        SoldeVik.TelroDor.Objects.Geometry.GeometryType GeometryType
        {
            get;
        }

        bool IsSelected
        {
            get;
        }

        /// <summary>Gets a value indicating whether this instance is editable.</summary>
        /// <value><c>true</c> if this instance is editable; otherwise, <c>false</c>.</value>
        bool IsEditable
        {
            get;
        }

        /// <summary>Gets a value indicating whether this instance is valid.</summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid
        {
            get;
        }

        /// <summary>Gets a user-defined value associated with the current instance.</summary>
        /// <value>The tag.</value>
        object Tag
        {
            get;
        }
    }

    /// <summary>
    /// Offers the items both as a synchronous array and through GetItemsAsync, for callers that
    /// must not block.
    /// </summary>
    public interface IItemSource
    {
        IFeatureItem[] Items
        {
            get;
        }

        Task<IFeatureItem[]> GetItemsAsync();
    }

    /// <summary>
    /// Every value is spelled the same as its constant name. Const values are copied into calling
    /// assemblies at compile time, so changing one requires rebuilding every assembly that uses it.
    /// </summary>
    internal static class ToolIds
    {
        public const string SplitPolylines = "SplitPolylines";
        public const string SplitPolygons = "SplitPolygons";
        public const string Polygons2Polylines = "Polygons2Polylines";
        public const string Features2Points = "Features2Points";
        public const string Points2Polylines = "Points2Polylines";
        public const string Points2Polygons = "Points2Polygons";
        public const string Polylines2Polygons = "Polylines2Polygons";
        public const string SplitLayerByAttributes = "SplitLayerByAttributes";
        public const string CalculateGeometry = "CalculateGeometry";
        public const string AddXYZ = "AddXYZ";
        public const string SortFeatures = "SortFeatures";
        public const string Export2Excel = "Export2Excel";
        public const string Export2File = "Export2File";
        public const string EraseFeatures = "EraseFeatures";
        public const string Identity = "Identity";
        public const string UpdatePolygonFeatures = "UpdatePolygonFeatures";
        public const string BuildThiessenPolygons = "BuildThiessenPolygons";
        public const string ConvexHull = "ConvexHull";
        public const string ConcaveHull = "ConcaveHull";
        public const string RandomSamplingPoints = "RandomSamplingPoints";
        public const string DispersePoints = "DispersePoints";
        public const string CustomizeTelroDor = "CustomizeTelroDor";
        public const string RegisterTelroDor = "RegisterTelroDor";
        public const string Help = "Help";
        public const string About = "About";
        public const string EditInExcel = "EditInExcel";
        public const string ImportEditsFromExcel = "ImportEditsFromExcel";
        public const string CopyProperties = "CopyProperties";
        public const string CopySymbology = "CopySymbology";
        public const string CopyLabels = "CopyLabels";
        public const string PasteProperties = "PasteProperties";
        public const string GoToGoogleMaps = "GoToGoogleMaps";
        public const string GoToMicrosoftBingMaps = "GoToMicrosoftBingMaps";
        public const string GoToGoogleEarth = "GoToGoogleEarth";
        public const string GoToGoogleEarthWeb = "GoToGoogleEarthWeb";
        public const string GoToArcGisEarth = "GoToArcGisEarth";
        public const string GoToOpenStreetMap = "GoToOpenStreetMap";
        public const string GoToArcGisOnline = "GoToArcGisOnline";
        public const string DivideOverlappingAreas = "DivideOverlappingAreas";
        public const string CenterLines = "CenterLines";
        public const string SquareOffPolygons = "SquareOffPolygons";
        public const string CalculatePolygonWidth = "CalculatePolygonWidth";
        public const string SymbolRotation = "SymbolRotation";
        public const string AlignPolygons = "AlignPolygons";
        public const string AttractFeatures = "AttractFeatures";
        public const string OutsideCenterLines = "OutsideCenterLines";
        public const string ScaleManager = "ScaleManager";
        public const string CreateFishnet = "CreateFishnet";
        public const string ExportDataToKML = "ExportDataToKML";
        public const string ImportDataFromKML = "ImportDataFromKML";
        public const string BuildWeightedThiessenPolygons = "BuildWeightedThiessenPolygons";
        public const string BuildConstrainedThiessenPolygons = "BuildConstrainedThiessenPolygons";
        public const string MultiRenaming = "MultiRenaming";
        public const string ShowInCatalog = "ShowInCatalog";
        public const string ShowInFolder = "ShowInFolder";
        public const string EyeDropper = "EyeDropper";
        public const string ExportCoordinates = "ExportCoordinates";
        public const string ModifyTable = "ModifyTable";
        public const string ImportFields = "ImportFields";
        public const string TableStatistics = "TableStatistics";
        public const string Gpx = "Gpx";
        public const string AddGPX = "AddGPX";
        public const string ImportFromGPX = "ImportFromGPX";
        public const string ExportToGPX = "ExportToGPX";
        public const string MakeLayersOnlySelectable = "MakeLayersOnlySelectable";
        public const string MakeAllLayersSelectable = "MakeAllLayersSelectable";
        public const string MakeLayersOnlyEditable = "MakeLayersOnlyEditable";
        public const string MakeAllLayersEditable = "MakeAllLayersEditable";
        public const string ShowNodes = "ShowNodes";
        public const string ShowDirections = "ShowDirections";
        public const string ShowArea = "ShowArea";
        public const string ShowLength = "ShowLength";
        public const string HideAll = "HideAll";
        public const string IdentifyPro = "IdentifyPro";
        public const string FillHoles = "FillHoles";
        public const string DomainManager = "DomainManager";
        public const string DomainValues2Table = "DomainValues2Table";
        public const string Table2Domain = "Table2Domain";
        public const string Table2RangeValues = "Table2RangeValues";
        public const string Table2CodedValues = "Table2CodedValues";
        public const string DataSourceManager = "DataSourceManager";
        public const string Near = "Near";
        public const string NearUpdate = "NearUpdate";
        public const string NearSpiderDiagram = "NearSpiderDiagram";
        public const string NearNewTable = "NearNewTable";
        public const string FindDuplicates = "FindDuplicates";
        public const string Export2ExcelMultiple = "Export2ExcelMultiple";
        public const string ExtractRasterValues = "ExtractRasterValues";
        public const string IntersectionPoints = "IntersectionPoints";
        public const string Multipart2Singlepart = "Multipart2Singlepart";
        public const string AppendRasterZonalStatistics = "AppendRasterZonalStatistics";
        public const string ExtractRasterZonalStatistics = "ExtractRasterZonalStatistics";
        public const string CreateGridFromPoints = "CreateGridFromPoints";
        public const string CreateGridFromContours = "CreateGridFromContours";
        public const string ConvertGridToContours = "ConvertGridToContours";
        public const string EliminateSlivers = "EliminateSlivers";
        public const string FindMultipartFeatures = "FindMultipartFeatures";
        public const string ShapesToCentroids = "ShapesToCentroids";
        public const string Catalog = "Catalog";
        public const string ToggleDefinitionQuery = "ToggleDefinitionQuery";
        /// <summary>
        /// The _Multiple entries are separate identifiers from their single counterparts, so code
        /// that tests for one id does not match the other.
        /// </summary>
        public const string ToggleDefinitionQuery_Multiple = "ToggleDefinitionQuery_Multiple";
        public const string ActivateDefinitionQuery = "ActivateDefinitionQuery";
        public const string ActivateDefinitionQuery_Multiple = "ActivateDefinitionQuery_Multiple";
        public const string CreateDefinitionQueryFromSelection = "CreateDefinitionQueryFromSelection";
        public const string CreateDefinitionQueryFromSelection_Multiple = "CreateDefinitionQueryFromSelection_Multiple";
        public const string ToolsNavigator = "ToolsNavigator";
        public const string ToolNotifications = "ToolNotifications";
        public const string FindProjects = "FindProjects";
    }

    /// <summary>
    /// Defines a tool's contract: it resolves itself against parameters, validates them, executes,
    /// and saves or loads its own state and its parameters' state separately.
    /// </summary>
    public interface IToolDefinition : IToolMetadata, IDisplayable, INamed
    {
        /// <summary>
        /// GetRealTool takes a parameter collection and returns an IToolDefinition, which may be a
        /// different instance than the one called.
        /// </summary>
        IToolDefinition GetRealTool(IParameterCollection parameters);

        /// <summary>
        /// cancelTracker and options default to null. The result is an ExecutionResult from the
        /// tool history namespace.
        /// </summary>
        Task<SoldeVik.TelroDor.Tools.History.ExecutionResult> ExecuteAsync(IParameterCollection parameters, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker = null, OptionSet options = null);

        Task Initialize();

        IParameterCollection Parameters
        {
            get;
        }

        /// <summary>
        /// FilterParameters returns a collection rather than changing the one passed in.
        /// </summary>
        IParameterCollection FilterParameters(IParameterCollection parameters);

        void ValidateParameters(IParameterCollection parameters);

        /// <summary>
        /// ValidateParameter checks a single parameter asynchronously and returns an IMessageLog,
        /// while ValidateParameters covers a whole collection and returns nothing. force and silent
        /// both default to false.
        /// </summary>
        Task<IMessageLog> ValidateParameter(IParameter parameter, bool force = false, bool silent = false);

        /// <summary>
        /// SaveState and LoadState cover the tool itself. SaveParametersState and
        /// LoadParametersState cover its parameters, so restoring both takes two calls.
        /// </summary>
        void SaveState();

        void SaveParametersState();

        void LoadState();

        void LoadParametersState();
    }

    /// <summary>
    /// TryReopen is asynchronous and OpenDataset is synchronous. Both return a reference Tuple
    /// holding the Datastore in Item1 and the FeatureDatasetDefinition in Item2. CanOpen is the
    /// cheap test on a path.
    /// </summary>
    internal interface IDatastoreOpener
    {
        bool CanOpen(string path);

        Task<Tuple<ArcGIS.Core.Data.Datastore, ArcGIS.Core.Data.FeatureDatasetDefinition>> TryReopen(string path);

        Tuple<ArcGIS.Core.Data.Datastore, ArcGIS.Core.Data.FeatureDatasetDefinition> OpenDataset(string path);
    }

    internal interface IGpToolRunner
    {
        /// <summary>
        /// A call to Open() with no arguments binds to this void overload, because C# prefers the
        /// candidate that needs no omitted optional parameters. To get the awaitable overload with
        /// its defaults, pass at least one argument.
        /// </summary>
        void Open();

        /// <summary>
        /// By default, execute flags are None and the dialog allows environments and a progressor.
        /// The callback defaults to null.
        /// </summary>
        Task Open(ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None, ArcGIS.Desktop.Core.Geoprocessing.GPToolDialogFlags dialogFlags = ArcGIS.Desktop.Core.Geoprocessing.GPToolDialogFlags.AllowEnvironments | ArcGIS.Desktop.Core.Geoprocessing.GPToolDialogFlags.AllowProgressor, ArcGIS.Desktop.Core.Geoprocessing.GPToolExecuteEventHandler callback = null);

        /// <summary>
        /// The token is nullable and defaults to null, which is distinct from passing
        /// CancellationToken.None.
        /// </summary>
        Task RunAsync(CancellationToken? cancellationToken = default, ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags executeFlags = ArcGIS.Desktop.Core.Geoprocessing.GPExecuteToolFlags.None);
    }

    /// <summary>
    /// Mirrors each operation for WPF media colors and System.Drawing colors. The selected value
    /// needs two property names, because C# cannot overload a property by its type.
    /// SelectColorAsync returns a three-state bool?.
    /// </summary>
    public interface IColorPicker
    {
        Task<bool?> SelectColorAsync(System.Windows.Media.Color color);

        void SetColor(System.Windows.Media.Color color);

        System.Windows.Media.Color SelectedColor
        {
            get;
        }

        Task<bool?> SelectColorAsync(System.Drawing.Color color);

        void SetColor(System.Drawing.Color color);

        System.Drawing.Color SelectedDrawingColor
        {
            get;
        }
    }

    public interface ISpatialReferenceResolver
    {
        /// <summary>
        /// With cloneSelectedReference left at true, the preselected spatial reference is passed
        /// with the cloning option on.
        /// </summary>
        Task<SoldeVik.TelroDor.Objects.Geometry.ISpatialReference> ResolveAsync(SoldeVik.TelroDor.Objects.Geometry.ISpatialReference preselected, bool cloneSelectedReference = true);
    }

    /// <summary>
    /// Three modes valued 0 to 2, with Inside as the default.
    /// </summary>
    internal enum FilterMode
    {
        Inside = 0,
        Outside = 1,
        Partial = 2,
    }

    internal interface IReorderSettings
    {
        bool UseCompactReorderWindow
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Attach binds a KML document. Apply renders a CIM symbol for a target and returns
    /// SymbolRenderer.Result. GetState looks up a FileReference.ItemTarget by name against Library.
    /// The interface also requires IDisposable.
    /// </summary>
    internal interface ISymbolEditor : IDisposable
    {
        void Attach(IKmlDocument document);

        SymbolRenderer.Result Apply(SymbolRenderer renderer, ArcGIS.Core.CIM.CIMSymbol symbol, FileReference.ItemTarget target);

        FileReference.ItemTarget GetState(string name);

        FileReference Library
        {
            get;
        }
    }

    /// <summary>
    /// Values run 0 to 18 with no gaps, ending with Untagged. default(KmlField) is Name.
    /// </summary>
    internal enum KmlField
    {
        Name = 0,
        Description = 1,
        Visibility = 2,
        Open = 3,
        Author = 4,
        Link = 5,
        Snippet = 6,
        Style = 7,
        AltitudeMode = 8,
        Tessellate = 9,
        Extrude = 10,
        Altitude = 11,
        Timestamp = 12,
        Color = 13,
        Width = 14,
        Fill = 15,
        Label = 16,
        ExtendedData = 17,
        Untagged = 18,
    }

    /// <summary>
    /// Flags combine by bitwise OR. Point 1, Polyline 2, Polygon 4, Table 8 and Raster 16 each
    /// occupy one bit, and Multipatch takes 32.
    /// </summary>
    [Flags]
    internal enum DatasetKinds
    {
        None = 0,
        PointDataset = 1,
        PolylineDataset = 2,
        PolygonDataset = 4,
        TableDataset = 8,
        RasterDataset = 16,
        /// <summary>
        /// 24 is TableDataset (8) plus RasterDataset (16).
        /// </summary>
        VectorDataset = 24,
        /// <summary>
        /// 31 is the OR of the five single-bit kinds from 1 to 16. It excludes Multipatch, so All
        /// &amp; Multipatch is None.
        /// </summary>
        All = 31,
        Geometries = PointDataset | PolylineDataset | PolygonDataset,
        LinesAndPolygons = PolylineDataset | PolygonDataset,
        /// <summary>
        /// Elevated has the same value as Geometries, 7, so a stored 7 cannot show which name was
        /// meant, and ToString may print either.
        /// </summary>
        Elevated = Geometries,
        Multipatch = 32,
        /// <summary>
        /// GeometriesAndMultipatch works out to 7 | 32 = 39.
        /// </summary>
        GeometriesAndMultipatch = Geometries | Multipatch,
    }

    /// <summary>
    /// Values run 0 to 9 with no gaps, and Default is 0.
    /// </summary>
    internal enum RenderMode
    {
        Default = 0,
        Labeling = 1,
        Outline = 2,
        Shape = 3,
        Symbol = 4,
        Text = 5,
        ObjectId = 6,
        Reference = 7,
        Layout = 8,
        Length = 9,
    }

    /// <summary>
    /// GetDisplayText and GetDisplayTextAsync are the synchronous and awaitable forms of the same
    /// text, so callers can pick one. IsVisible is read-only here.
    /// </summary>
    public interface IInfoItem
    {
        string Name
        {
            get;
        }

        object Value
        {
            get;
        }

        bool IsVisible
        {
            get;
        }

        string GetDisplayText();

        Task<string> GetDisplayTextAsync();
    }

    /// <summary>
    /// Works with a single record: identity and label, asynchronous reads of selection, related
    /// records, attributes and geometry info, and asynchronous validate, save and commit.
    /// </summary>
    public interface IFeatureRecord
    {
        long ObjectId
        {
            get;
        }

        string Label
        {
            get;
        }

        Task<string> GetDisplayNameAsync();

        Task<bool> GetIsSelectedAsync();

        Task<IFeatureRecord[]> GetRelatedRecordsAsync();

        Task<IFieldInfo[]> GetAttributes();

        Task<IInfoItem[]> GetGeometryInfo();

        bool HasGeometry();

        Task<bool> ValidateAsync();

        Task SaveAsync();

        Task SetVisibleFieldsAsync(string[] fieldNames);

        /// <summary>
        /// HasChangesAsync is the awaitable counterpart of the IsDirty property. Reset is
        /// synchronous.
        /// </summary>
        Task<bool> HasChangesAsync();

        /// <summary>
        /// Choices are read, tried one at a time with TryAddChoiceAsync, whose bool reports
        /// acceptance, or replaced as a whole array.
        /// </summary>
        Task<AttachmentContent[]> GetChoicesAsync();

        Task<bool> TryAddChoiceAsync(AttachmentContent choice);

        Task SetChoicesAsync(AttachmentContent[] choices);

        /// <summary>
        /// Source is settable, so a record can be re-pointed at another ITableItem after it is
        /// created.
        /// </summary>
        ITableItem Source
        {
            get;
            set;
        }

        bool IsEditable
        {
            get;
        }

        bool IsDirty
        {
            get;
        }

        /// <summary>
        /// CommitAsync reports a bool outcome, while SaveAsync returns a plain Task.
        /// </summary>
        Task<bool> CommitAsync();

        void Reset();
    }

    /// <summary>Represents an attribute instance.</summary>
    public interface IFieldInfo : IInfoItem
    {
        /// <summary>
        /// Extends IInfoItem with schema details: alias, type, length, precision, scale,
        /// nullability, domain and subtypes. It adds a per-value dirty state that ResetValue
        /// undoes.
        /// </summary>
        string Alias
        {
            get;
        }

        /// <summary>Gets the field type.</summary>
        /// <value>The type.</value>
        SoldeVik.TelroDor.Objects.Data.FieldType Type
        {
            get;
        }

        int Length
        {
            get;
        }

        int Precision
        {
            get;
        }

        int Scale
        {
            get;
        }

        bool IsEditable
        {
            get;
        }

        bool IsNullable
        {
            get;
        }

        /// <summary>
        /// IsHidden and Value are the only settable members of this interface.
        /// </summary>
        bool IsHidden
        {
            get;
            set;
        }

        bool HasDomain
        {
            get;
        }

        FieldDomain Domain
        {
            get;
        }

        bool IsSubtype
        {
            get;
        }

        IReadOnlyList<FieldSubtype> Subtypes
        {
            get;
        }

        /// <summary>
        /// This Value adds a setter and hides IInfoItem.Value. Through an IInfoItem reference only
        /// the read-only getter is reachable.
        /// </summary>
        object Value
        {
            get;
            set;
        }

        bool IsDirty
        {
            get;
        }

        void ResetValue();
    }

    /// <summary>A layer to use as input of a tool (for instance an editable polygon layer).</summary>
    public interface ITableItem : IFeatureItem
    {
        /// <summary>
        /// IsReadOnly complements IFeatureItem.IsEditable as a separate flag.
        /// </summary>
        bool IsReadOnly
        {
            get;
        }

        /// <summary>
        /// Metadata comes back as a read-only string-to-string dictionary.
        /// </summary>
        Task<IReadOnlyDictionary<string, string>> GetMetadataAsync();
    }

    /// <summary>
    /// Layers is a read-only property, though the array it returns can still be changed element by
    /// element.
    /// </summary>
    internal interface ILayerContainer2
    {
        LayerItem[] Layers { get; }
    }

    public delegate void DataSourcesDroppedHandler(IDataSource[] dataSources);

    public interface IDataSourceDropTarget
    {
        event DataSourcesDroppedHandler DataSourcesDropped;
    }

    /// <summary>
    /// Exposes the same sources both as IReadOnlyList and as a mutable IList. AddItem takes
    /// addToRecent to decide whether the source is also recorded as recent.
    /// </summary>
    public interface IDataSourceCollection
    {
        IDataSourceDropTarget GetDropTarget();

        string GetTitle();

        IReadOnlyList<IDataSource> ReadOnlyItems
        {
            get;
        }

        IList<IDataSource> Items
        {
            get;
        }

        /// <summary>
        /// Because paths is a params array, calling AddPathsAsync() with no arguments passes an
        /// empty array, not null.
        /// </summary>
        Task<IDataSource[]> AddPathsAsync(params string[] paths);

        void AddItem(IDataSource dataSource, bool addToRecent);

        void Remove(IDataSource dataSource);

        /// <summary>
        /// ReplaceAsync takes an existing source and a new path, and returns the IDataSource that
        /// results.
        /// </summary>
        Task<IDataSource> ReplaceAsync(IDataSource dataSource, string path);
    }

#pragma warning disable CS3015
    internal interface IItemSourceHost
    {
        IItemSource GetItemSource();

        /// <summary>
        /// params here too: AddItemsAsync() with no arguments receives an empty array.
        /// </summary>
        Task<IDataSource[]> AddItemsAsync(params IFeatureItem[] items);
    }
#pragma warning restore CS3015

    public delegate void ValidationCompletedHandler(IMessageLog validationResult);

    internal interface IValidatable
    {
        event ValidationCompletedHandler Validated;

        /// <summary>
        /// Rules are stored as Func delegates, so no rule runs when it is added. Each rule's Task
        /// starts only when the delegate is invoked, and its IMessageLog is the rule's result.
        /// </summary>
        void AddValidationRule(Func<Task<IMessageLog>> rule);

        Task Validate();
    }

    /// <summary>
    /// Values run 0 to 4, and None as 0 is the default.
    /// </summary>
    public enum ExtentSource2
    {
        None = 0,
        FromMap = 1,
        FromTable = 2,
        FromLayer = 3,
        FromCatalog = 4,
    }

    internal static class NativeGdi
    {
        /// <summary>
        /// P/Invoke to GDI BitBlt, which copies a rectangle between two device contexts.
        /// ExactSpelling means the export is bound by this exact name with no A or W suffix lookup.
        /// The int result is nonzero on success, and because SetLastError is set,
        /// Marshal.GetLastWin32Error returns the error after a failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("gdi32.dll", EntryPoint = "BitBlt", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        internal static extern int BitBlt(System.IntPtr hdcDest, int xDest, int yDest, int width, int height, System.IntPtr hdcSrc, int xSrc, int ySrc, int rop);
    }

    /// <summary>
    /// Count is an int while every aggregate is a double.
    /// </summary>
    internal interface IStatistics
    {
        int Count
        {
            get;
        }

        double Sum
        {
            get;
        }

        double Min
        {
            get;
        }

        double Max
        {
            get;
        }

        double Mean
        {
            get;
        }

        double StandardDeviation
        {
            get;
        }

        double Variance
        {
            get;
        }
    }

    /// <summary>
    /// A mutable value type with public fields, so every assignment copies it. Setting X on a copy,
    /// such as one returned by a list indexer, does not change the stored element. default(PointD)
    /// is (0, 0).
    /// </summary>
    internal struct PointD
    {
        public double X;

        public double Y;
    }

    /// <summary>
    /// Takes the base ArcGIS Geometry type, so any geometry subtype can be passed.
    /// </summary>
    internal interface IGeometryMeasurer
    {
        double CalculateSinuosity(ArcGIS.Core.Geometry.Geometry geometry);
    }

    /// <summary>
    /// Search, Exact and Partial are 0 to 2. The unvalued members continue from there: Manual 3,
    /// Replaced 4, Selected 5 and ContextMenu 6.
    /// </summary>
    public enum SearchMode
    {
        Search = 0,
        Exact = 1,
        Partial = 2,
        Manual,
        Replaced,
        Selected,
        ContextMenu,
    }

    /// <summary>
    /// Four states valued 0 to 3, with Valid as the default.
    /// </summary>
    public enum ValidationState
    {
        Valid = 0,
        Invalid = 1,
        Changed = 2,
        Search = 3,
    }

    /// <summary>
    /// Each member points both its description attribute and its display-name attribute at the same
    /// resource key in the tool resources.
    /// </summary>
    public enum DataSourceFolder
    {
        [LocalizedDescription(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_OriginalAndProjectFolder")]
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_OriginalAndProjectFolder")]
        OriginalAndProjectFolder = 0,
        [LocalizedDescription(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_ProjectFolder")]
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_ProjectFolder")]
        ProjectFolder = 1,
        [LocalizedDescription(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_OriginalFolder")]
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_OriginalFolder")]
        OriginalFolder = 2,
        [LocalizedDescription(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_HomeFolder")]
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_HomeFolder")]
        HomeFolder = 3,
    }

    /// <summary>
    /// Only display names are localized here. CheckOpenedDocument is 0 and therefore the default.
    /// </summary>
    public enum DocumentCheckOption
    {
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_CheckOpenedDocument_DisplayName")]
        CheckOpenedDocument = 0,
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_FixOpenedDocument_DisplayName")]
        FixOpenedDocument = 1,
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "DSM_DontCheckDocument_DisplayName")]
        DontCheckDocument = 2,
    }

    /// <summary>
    /// Undefined is -1, so default(Severity) is None (0), not Undefined. After High (3) the
    /// unvalued members continue: Unknown 4, FileSystem 5, LocalDatabase 6, Enterprise 7, Plugin 8.
    /// </summary>
    public enum Severity
    {
        Undefined = -1,
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3,
        Unknown,
        FileSystem,
        LocalDatabase,
        Enterprise,
        Plugin,
    }

    internal interface ILayerPicker
    {
        DataSourceNode Selector
        {
            get;
        }

        /// <summary>
        /// SetSelection takes a notify flag, so a caller can change the selection with or without
        /// raising notifications.
        /// </summary>
        void SetSelection(DataSourcePath path, bool notify);
    }

    /// <summary>
    /// Entries has a setter, so the list can be replaced wholesale. IsActive is read-only.
    /// </summary>
    internal interface IEntryListHolder
    {
        bool IsActive
        {
            get;
        }

        IEnumerable<LayerItem2> Entries
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pairs a read-only readiness flag with an awaitable refresh.
    /// </summary>
    internal interface IRefreshableSource
    {
        bool IsReady
        {
            get;
        }

        Task RefreshAsync();
    }

    internal interface IHandlerMatch
    {
        bool CanHandle(LayerSourceBase2 source);
    }

#pragma warning disable CS3015
    /// <summary>
    /// Exposes command metadata for display (ID, caption, description, category, icon and video
    /// ids) with property-change notification. Execute is awaitable.
    /// </summary>
    public interface ICommandDescriptor : INotifyPropertyChanged
    {
        string ID
        {
            get;
        }

        string Name
        {
            get;
        }

        string Caption
        {
            get;
        }

        string Description
        {
            get;
        }

        bool IsEnabled
        {
            get;
        }

        bool IsChecked
        {
            get;
        }

        string Category
        {
            get;
        }

        string IconId
        {
            get;
        }

        string VideoId
        {
            get;
        }

        Task Execute();
    }
#pragma warning restore CS3015

    /// <summary>
    /// Each member has its own display-name and description keys in the catalog resources. Database
    /// is 0 and therefore the default.
    /// </summary>
    public enum ConnectionType
    {
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Database_DisplayName")]
        [LocalizedDescription(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Database_Description")]
        Database = 0,
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Folder_DisplayName")]
        [LocalizedDescription(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Folder_Description")]
        Folder = 1,
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Drive_DisplayName")]
        [LocalizedDescription(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Drive_Description")]
        Drive = 2,
        [LocalizedDisplayName(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Recent_DisplayName")]
        [LocalizedDescription(typeof(SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.Resources), "ConnectionType_Recent_Description")]
        Recent = 3,
    }

    /// <summary>
    /// CanPaste and CanDrop are synchronous checks without a cancel tracker. Paste and DropAsync
    /// are their awaitable actions, which accept an ICancelTracker and report a bool.
    /// </summary>
    internal interface ICatalogPaster
    {
        bool CanPaste(SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper[] source, SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper target);

        Task<bool> Paste(SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper[] sources, SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper target, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker);

        bool CanDrop(SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper[] source, SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper target);

        Task<bool> DropAsync(SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper[] sources, SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper target, SoldeVik.TelroDor.Core.ICancelTracker cancelTracker);
    }

#pragma warning disable CS3015
    /// <summary>
    /// Adds the selected field names to the common parameter contract, along with IDisposable.
    /// </summary>
    public interface IFieldSelectionParameter : IParameter, IParameterEvents, IDisposable
    {
        string[] FieldNames
        {
            get;
        }
    }
#pragma warning restore CS3015

#pragma warning disable CS3015
    public interface IParameterNameList
    {
        string[] ParameterNames
        {
            get;
        }
    }
#pragma warning restore CS3015

#pragma warning disable CS3015
    internal interface IRasterSource
    {
        RasterType RasterType
        {
            get;
        }
    }
#pragma warning restore CS3015

#pragma warning disable CS3015
    /// <summary>
    /// A string parameter whose Value can be read and written directly.
    /// </summary>
    public interface ITextParameter : IParameter, IParameterEvents, IDisposable
    {
        string Value
        {
            get;
            set;
        }
    }
#pragma warning restore CS3015

    /// <summary>
    /// Signals which property of a parameter changed, by name, alongside the parameter itself.
    /// </summary>
    public delegate void ParameterPropertyChangedHandler(IParameter parameter, string paramPropertyName);

    /// <summary>
    /// Delivers a parameter together with the IMessageLog of its validation.
    /// </summary>
    public delegate void ParameterValidatedHandler(IParameter parameter, IMessageLog validationResult);

    internal interface IDataSourceLoader
    {
        Task<IDataSource> LoadAsync(string path);
    }

    /// <summary>
    /// The members carry no explicit values past Replace (2), so they number on: None 3, NotFound
    /// 4, BrokenRef 5, FormatIssue 6, Format 7, Unsupported 8, Path 9, File 10, Folder 11, FileGDB
    /// 12, SDEDBIR 13, FileGeodatabase 14, EnterpriseGeodatabase 15, MobileGeodatabase 16.
    /// Inserting a member shifts every later value.
    /// </summary>
    internal enum UpdateMode
    {
        Default = 0,
        Append = 1,
        Replace = 2,
        None,
        NotFound,
        BrokenRef,
        FormatIssue,
        Format,
        Unsupported,
        Path,
        File,
        Folder,
        FileGDB,
        SDEDBIR,
        FileGeodatabase,
        EnterpriseGeodatabase,
        MobileGeodatabase,
    }

    /// <summary>
    /// CreateOverlayAsync returns an IDisposable for a map view and geometry. Update takes an
    /// IDisposable of the same type, so a caller can pass that handle back when the geometry
    /// changes. Key identifies the overlay.
    /// </summary>
    internal interface IMapOverlay
    {
        string Key
        {
            get;
        }

        void AttachLayer(ArcGIS.Desktop.Mapping.FeatureLayer layer);

        void Update(ArcGIS.Desktop.Mapping.MapView mapView, IDisposable disposable, ArcGIS.Core.Geometry.Geometry geometry);

        Task<IDisposable> CreateOverlayAsync(ArcGIS.Desktop.Mapping.MapView mapView, ArcGIS.Core.Geometry.Geometry geometry);
    }

    /// <summary>
    /// Four values, 0 to 3, with Valid as the default.
    /// </summary>
    public enum ExportOption
    {
        Valid = 0,
        NameTooLong = 1,
        InvalidID = 2,
        ByDefaultValidated = 3,
    }

    /// <summary>
    /// Filter and Recycling are settable before a cursor is opened.
    /// </summary>
    internal interface IRowSource
    {
        DataSource Table
        {
            get;
        }

        ArcGIS.Core.Data.QueryFilter Filter
        {
            get;
            set;
        }

        bool Recycling
        {
            get;
            set;
        }

        /// <summary>
        /// count is an out parameter, so every implementation must assign it before returning
        /// normally, even when the cursor is empty.
        /// </summary>
        ArcGIS.Core.Data.RowCursor OpenCursor(SoldeVik.TelroDor.Core.ICancelTracker cancelTracker, out long count);
    }

    /// <summary>
    /// Adds a selection switch, a time range and a range extent on top of the row source's filter.
    /// </summary>
    internal interface ITimeFilteredSource : IRowSource
    {
        bool UseSelection
        {
            get;
            set;
        }

        ArcGIS.Desktop.Mapping.TimeRange Time
        {
            get;
            set;
        }

        ArcGIS.Desktop.Mapping.RangeExtent Extent
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Add collects geometries and Clear empties the collection. GetGeometries returns them with a
    /// projectBack choice. The interface also requires IDisposable.
    /// </summary>
    internal interface IGeometryAccumulator : IDisposable
    {
        void Clear();

        void Add(ArcGIS.Core.Geometry.Geometry geometry);

        IEnumerable<ArcGIS.Core.Geometry.Geometry> GetGeometries(bool projectBack);
    }

    internal interface IRefreshNotifier
    {
        event EventHandler Refreshed;
    }

    /// <summary>
    /// Exposes only the CancellationToken, so holders can observe cancellation but cannot trigger
    /// it through this interface.
    /// </summary>
    internal interface ICancellationSource
    {
        CancellationToken Token
        {
            get;
        }
    }

#pragma warning disable CS3015
    /// <summary>
    /// Adds a display name and an int help id to INamed.
    /// </summary>
    public interface IDisplayable : INamed
    {
        string DisplayName
        {
            get;
        }

        int HelpId
        {
            get;
        }
    }
#pragma warning restore CS3015

#pragma warning disable CS3015
    /// <summary>
    /// Adds category, description and help URL to the displayable name, and IToolDefinition builds
    /// on it.
    /// </summary>
    public interface IToolMetadata : IDisplayable, INamed
    {
        /// <summary>Gets the tool category.</summary>
        /// <value>The category.</value>
        string Category
        {
            get;
        }

        string Description
        {
            get;
        }

        string HelpUrl
        {
            get;
        }
    }
#pragma warning restore CS3015

    internal interface ITitled
    {
        string Title
        {
            get;
        }
    }

    /// <summary>
    /// ItemDropped passes the dropped path in PathEventArgs.
    /// </summary>
    public interface IDropSource
    {
        event EventHandler<PathEventArgs> ItemDropped;
    }

    /// <summary>
    /// Extends IMessageLog with an indexer that returns the log for a single parameter of type T.
    /// </summary>
    public interface IValidationResultSet<T> : IMessageLog
    {
        IMessageLog this[T parameter] { get; }
    }
}
