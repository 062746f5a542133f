/*
 * Builds the fishnet tool's input parameters, copies their values into plain properties when state
 * is saved, and writes those properties back into the parameters when state is loaded. Save and
 * load look up each parameter by the same string name and cast it to the type it was constructed
 * with. GetExtent returns the chosen extent, projected to the output feature class's spatial
 * reference when that output can be resolved, and IsExtentGeographic tests the result.
 * ValidateExtent builds a status string for an extent parameter on a QueuedTask.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Tools.CreateFishnet;

public sealed partial class CreateFishnetTool : ToolBase
{
    /// <summary>
    /// SaveParametersState fills these properties from the parameters, and LoadParametersState
    /// pushes them back, so their values outlive a single parameter collection.
    /// </summary>
    [CustomizableProperty(typeof(FishnetCellShape), 1, IsHidden = true)]
    public FishnetCellShape CellShape { get; set; }

    [CustomizableProperty(typeof(HexagonParameter), 0, IsHidden = true)]
    public HexagonParameter HexagonParameter { get; set; }

    [CustomizableProperty(typeof(FishnetGeometryType), 4, IsHidden = true)]
    public FishnetGeometryType FishnetGeometryType { get; set; }

    [CustomizableProperty(IsHidden = true)]
    public RowsConfig Rows { get; set; }

    [CustomizableProperty(IsHidden = true)]
    public ColumnsConfig Columns { get; set; }

    [CustomizableProperty(IsHidden = true)]
    public double CellAngle { get; set; }

    [CustomizableProperty(IsHidden = true)]
    public double FishnetAngle { get; set; }

    [CustomizableProperty(typeof(FishnetDirection), 1)]
    public FishnetDirection CellsGenerationOrigin { get; set; }

    /// <summary>
    /// Returns the 21 parameters built here. Each name given here is the key that
    /// SaveParametersState, LoadParametersState and GetExtent later use with Parameters[...].
    /// Renaming a parameter, or changing its type, breaks those lookups or makes their casts throw
    /// InvalidCastException.
    /// </summary>
    public override IParameterCollection ConstructParameters()
    {
        var outputParameter = new OutputFeatureClassParameter(Name, "OutputFeatureClass", ParameterType.Required);
        var maskParameter = new SourceItemList(Name, "MaskLayer", new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Optional, false);
        var extentParameter = new EnvelopeParameter(Name, "Extent", ParameterType.Required, ParameterDirection.Input);
        // The extent parameter is given the mask list as a host parameter, so the two are linked
        // before they are added to the collection.
        extentParameter.AddHostParameter(maskParameter);

        // Cell shape is the only parameter built here with a default value, RECTANGULAR.
        // LoadParametersState later overwrites it with the CellShape property.
        var cellShapeParameter = new EnumValueParameter<FishnetCellShape>(Name, "CellShape", ParameterType.Required, ParameterDirection.Input, null) { Value = FishnetCellShape.RECTANGULAR };
        var geometryTypeParameter = new EnumValueParameter<FishnetGeometryType>(Name, "FishnetGeometryType", ParameterType.Required, ParameterDirection.Input, null);
        var hexagonParameter = new EnumValueParameter<HexagonParameter>(Name, "HexagonParameter", ParameterType.Optional, ParameterDirection.Input, null);

        var cellWidthParameter = new LinearUnitParameter(Name, "CellWidth", ParameterType.Optional);
        var cellHeightParameter = new LinearUnitParameter(Name, "CellHeight", ParameterType.Optional);
        var cellAreaParameter = new NumericParameter(Name, "CellArea", ParameterType.Optional);

        // Rows and columns each get the same five parameters: side, width, count, index type and
        // index field. Only side, count, index type and index field are stored in RowsConfig and
        // ColumnsConfig; the width is not saved.
        var rowsSideParameter = new EnumValueParameter<RectangleSideParameter>(Name, "xtRowsWidthHidden", ParameterType.Optional, ParameterDirection.Input, null);
        var rowsWidthParameter = new LinearUnitParameter(Name, "xtRowsWidth", ParameterType.Optional);
        var rowsParameter = new IntValueParameter(Name, "xtRows", ParameterType.Optional);
        var rowsIndexTypeParameter = new EnumValueParameter<IndexType>(Name, "xtRowsIndexTypeHidden", ParameterType.Optional, ParameterDirection.Input, null);
        var rowsIndexFieldParameter = new FieldParameter(Name, "xtRowsLeftDepStrHidden", ParameterType.Optional, ParameterDirection.Input);

        var columnsSideParameter = new EnumValueParameter<RectangleSideParameter>(Name, "xtColumnsWidthHidden", ParameterType.Optional, ParameterDirection.Input, null);
        var columnsWidthParameter = new LinearUnitParameter(Name, "xtColumnsWidth", ParameterType.Optional);
        var columnsParameter = new IntValueParameter(Name, "xtColumns", ParameterType.Optional);
        var columnsIndexTypeParameter = new EnumValueParameter<IndexType>(Name, "xtColumnsIndexTypeHidden", ParameterType.Optional, ParameterDirection.Input, null);
        var columnsIndexFieldParameter = new FieldParameter(Name, "xtColumnsLeftDepStrHidden", ParameterType.Optional, ParameterDirection.Input);

        // The two angle parameters are optional. An unset angle is stored as 0 on save.
        var cellAngleParameter = new DoubleValueParameter(Name, "xtCellAngleHidden", ParameterType.Optional);
        var fishnetAngleParameter = new DoubleValueParameter(Name, "xtFishnetAngleHidden", ParameterType.Optional);

        return new NamedItemCollection
        {
            outputParameter, maskParameter, extentParameter, cellShapeParameter, geometryTypeParameter, hexagonParameter,
            cellWidthParameter, cellHeightParameter, cellAreaParameter,
            rowsSideParameter, rowsWidthParameter, rowsParameter, rowsIndexTypeParameter, rowsIndexFieldParameter,
            columnsSideParameter, columnsWidthParameter, columnsParameter, columnsIndexTypeParameter, columnsIndexFieldParameter,
            cellAngleParameter, fishnetAngleParameter,
        };
    }

    public override void SaveParametersState()
    {
        // The base state is saved first, then the tool-specific values are copied into the
        // properties.
        base.SaveParametersState();

        CellShape = ((EnumValueParameter<FishnetCellShape>)this.Parameters["CellShape"]).Value;
        FishnetGeometryType = ((EnumValueParameter<FishnetGeometryType>)this.Parameters["FishnetGeometryType"]).Value;
        HexagonParameter = ((EnumValueParameter<HexagonParameter>)this.Parameters["HexagonParameter"]).Value;

        // Rows and Columns are created on first save, so the assignments below never run on null.
        if (Rows == null)
            Rows = new RowsConfig();
        EnumValueParameter<RectangleSideParameter> rowsWidthHidden = (EnumValueParameter<RectangleSideParameter>)this.Parameters["xtRowsWidthHidden"];
        Rows.Parameter = rowsWidthHidden.Value;
        IntValueParameter rows = (IntValueParameter)this.Parameters["xtRows"];
        // A null count becomes 0. Load writes the count back as a double; for a double value such
        // as 2.5, Convert.ToInt32 rounds half to even and gives 2.
        Rows.Count = Convert.ToInt32(rows.Value ?? 0);
        EnumValueParameter<IndexType> rowsIndexTypeHidden = (EnumValueParameter<IndexType>)this.Parameters["xtRowsIndexTypeHidden"];
        Rows.IndexType = rowsIndexTypeHidden.Value;
        FieldParameter rowsLeftDepStrHidden = (FieldParameter)this.Parameters["xtRowsLeftDepStrHidden"];
        Rows.IndexFieldName = rowsLeftDepStrHidden.Value;

        if (Columns == null)
            Columns = new ColumnsConfig();
        EnumValueParameter<RectangleSideParameter> columnsWidthHidden = (EnumValueParameter<RectangleSideParameter>)this.Parameters["xtColumnsWidthHidden"];
        Columns.Parameter = columnsWidthHidden.Value;
        IntValueParameter columns = (IntValueParameter)this.Parameters["xtColumns"];
        Columns.Count = Convert.ToInt32(columns.Value ?? 0);
        EnumValueParameter<IndexType> columnsIndexTypeHidden = (EnumValueParameter<IndexType>)this.Parameters["xtColumnsIndexTypeHidden"];
        Columns.IndexType = columnsIndexTypeHidden.Value;
        FieldParameter columnsLeftDepStrHidden = (FieldParameter)this.Parameters["xtColumnsLeftDepStrHidden"];
        Columns.IndexFieldName = columnsLeftDepStrHidden.Value;

        DoubleValueParameter cellAngleHidden = (DoubleValueParameter)this.Parameters["xtCellAngleHidden"];
        CellAngle = cellAngleHidden.Value ?? 0;

        DoubleValueParameter fishnetAngleHidden = (DoubleValueParameter)this.Parameters["xtFishnetAngleHidden"];
        FishnetAngle = fishnetAngleHidden.Value ?? 0;
    }

    public override void LoadParametersState()
    {
        // The base state is restored first, then spatial references are applied and the saved
        // properties are written into the parameters.
        base.LoadParametersState();

        // With no active map view, the null-conditional chain leaves spatialReference null. That
        // null is then passed to every ApplySpatialReference call below.
        MapView mv = MapView.Active;
        Map map = mv?.Map;
        SpatialReference spatialReference = map?.SpatialReference;

        ((LinearUnitParameter)this.Parameters["xtRowsWidth"]).ApplySpatialReference(spatialReference);
        ((LinearUnitParameter)this.Parameters["xtColumnsWidth"]).ApplySpatialReference(spatialReference);
        ((LinearUnitParameter)this.Parameters["CellWidth"]).ApplySpatialReference(spatialReference);
        ((LinearUnitParameter)this.Parameters["CellHeight"]).ApplySpatialReference(spatialReference);

        // Area units are set to unknown when there is no map spatial reference or when it is
        // geographic. Otherwise the units are left as they are.
        NumericParameter cellArea = (NumericParameter)this.Parameters["CellArea"];
        if (spatialReference == null || spatialReference.IsGeographic)
            cellArea.AreaUnits = XtAreaUnits.UnknownAreaUnits;

        ((EnumValueParameter<FishnetCellShape>)this.Parameters["CellShape"]).Value = CellShape;
        ((EnumValueParameter<FishnetGeometryType>)this.Parameters["FishnetGeometryType"]).Value = FishnetGeometryType;
        ((EnumValueParameter<HexagonParameter>)this.Parameters["HexagonParameter"]).Value = HexagonParameter;

        // Rows and Columns are null until a save has run, so on a first load the row and column
        // parameters keep their constructed values.
        if (Rows != null)
        {
            ((EnumValueParameter<RectangleSideParameter>)this.Parameters["xtRowsWidthHidden"]).Value = Rows.Parameter;
            ((IntValueParameter)this.Parameters["xtRows"]).Value = (double)Rows.Count;
            ((EnumValueParameter<IndexType>)this.Parameters["xtRowsIndexTypeHidden"]).Value = Rows.IndexType;
            ((FieldParameter)this.Parameters["xtRowsLeftDepStrHidden"]).Value = Rows.IndexFieldName;
        }

        if (Columns != null)
        {
            ((EnumValueParameter<RectangleSideParameter>)this.Parameters["xtColumnsWidthHidden"]).Value = Columns.Parameter;
            ((IntValueParameter)this.Parameters["xtColumns"]).Value = (double)Columns.Count;
            ((EnumValueParameter<IndexType>)this.Parameters["xtColumnsIndexTypeHidden"]).Value = Columns.IndexType;
            ((FieldParameter)this.Parameters["xtColumnsLeftDepStrHidden"]).Value = Columns.IndexFieldName;
        }

        ((DoubleValueParameter)this.Parameters["xtCellAngleHidden"]).Value = CellAngle;
        ((DoubleValueParameter)this.Parameters["xtFishnetAngleHidden"]).Value = FishnetAngle;
    }

    /// <summary>
    /// Returns null when no extent was chosen. Returns the extent unchanged when the output is
    /// empty or its dataset cannot be resolved. Otherwise returns it projected to the spatial
    /// reference of the output's feature dataset definition.
    /// </summary>
    private Envelope GetExtent()
    {
        IEnvelope selectedEnvelope = ((EnvelopeParameter)this.Parameters["Extent"]).Extent;
        // Unwrap is called only for a non-null extent; a missing selection yields null.
        Envelope extent = selectedEnvelope != null ? EnvelopeExtractor.Unwrap<Envelope>(selectedEnvelope) : null;

        OutputFeatureClassParameter outputFeatureClass = (OutputFeatureClassParameter)this.Parameters["OutputFeatureClass"];
        if (outputFeatureClass.IsEmpty2)
            return extent;

        // Only the opened flag and the feature dataset definition from the resolved tuple are used
        // here.
        var (isOpened, _, featureDatasetDefinition, _) = DatasetUtilities.ResolveDatasetSource(outputFeatureClass.Location, null);
        if (!isOpened || featureDatasetDefinition == null)
            return extent;

        SpatialReference spatialReference = featureDatasetDefinition.GetSpatialReference();
        // Projection happens only when an extent exists, so a missing extent still returns null
        // here.
        return extent != null ? extent.ProjectTo(spatialReference) : null;
    }

    private bool IsExtentGeographic()
    {
        // Any non-Envelope or null result from GetExtent becomes null.
        Envelope? extent = 
        GetExtent() is Envelope envelope
            ? envelope
            : null;
        // Comparing with true makes a null extent or a null spatial reference count as not
        // geographic.
        bool result = extent?.SpatialReference?.IsGeographic == true;

        return result;
    }

    /// <summary>
    /// The checks run inside QueuedTask.Run, and the returned task yields the message string.
    /// </summary>
    private static Task<string> ValidateExtent(EnvelopeParameter extentParameter)
    {
        return QueuedTask.Run(
            () =>
            {
                // The null-conditional access passes a null Extent to Unwrap when the parameter
                // itself is null.
                Envelope extent = EnvelopeExtractor.Unwrap<Envelope>(extentParameter?.Extent);

                // The checks run in a fixed order: a missing envelope, then a missing or unknown
                // spatial reference, then an empty envelope. The first one that matches decides
                // the message.
                if (extent == null)
                {
                    return "Invalid";
                }

                if (extent.SpatialReference == null || extent.SpatialReference.IsUnknown)
                {
                    return "Unknown spatial reference";
                }

                if (extent.IsEmpty)
                {
                    // An empty extent still shows its coordinates, each with six decimals, so an
                    // XMin of 12.5 shows as "12.500000", followed by the empty marker.
                    return $"XMin: {extent.XMin:F6} | YMin: {extent.YMin:F6} | XMax: {extent.XMax:F6} | YMax: {extent.YMax:F6} | Empty extent";
                }

                // A valid extent gets the same four formatted coordinates, without the marker.
                return $"XMin: {extent.XMin:F6} | YMin: {extent.YMin:F6} | XMax: {extent.XMax:F6} | YMax: {extent.YMax:F6}";
            });
    }
}
