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

    public override IParameterCollection ConstructParameters()
    {
        var outputParameter = new OutputFeatureClassParameter(Name, "OutputFeatureClass", ParameterType.Required);
        var maskParameter = new SourceItemList(Name, "MaskLayer", new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Optional, false);
        var extentParameter = new EnvelopeParameter(Name, "Extent", ParameterType.Required, ParameterDirection.Input);
        extentParameter.AddHostParameter(maskParameter);

        var cellShapeParameter = new EnumValueParameter<FishnetCellShape>(Name, "CellShape", ParameterType.Required, ParameterDirection.Input, null) { Value = FishnetCellShape.RECTANGULAR };
        var geometryTypeParameter = new EnumValueParameter<FishnetGeometryType>(Name, "FishnetGeometryType", ParameterType.Required, ParameterDirection.Input, null);
        var hexagonParameter = new EnumValueParameter<HexagonParameter>(Name, "HexagonParameter", ParameterType.Optional, ParameterDirection.Input, null);

        var cellWidthParameter = new LinearUnitParameter(Name, "CellWidth", ParameterType.Optional);
        var cellHeightParameter = new LinearUnitParameter(Name, "CellHeight", ParameterType.Optional);
        var cellAreaParameter = new NumericParameter(Name, "CellArea", ParameterType.Optional);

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
        base.SaveParametersState();

        CellShape = ((EnumValueParameter<FishnetCellShape>)this.GetParameter("CellShape")).Value;
        FishnetGeometryType = ((EnumValueParameter<FishnetGeometryType>)this.GetParameter("FishnetGeometryType")).Value;
        HexagonParameter = ((EnumValueParameter<HexagonParameter>)this.GetParameter("HexagonParameter")).Value;

        if (Rows == null)
            Rows = new RowsConfig();
        EnumValueParameter<RectangleSideParameter> rowsWidthHidden = (EnumValueParameter<RectangleSideParameter>)this.GetParameter("xtRowsWidthHidden");
        Rows.SideRectangle = rowsWidthHidden.Value;
        IntValueParameter rows = (IntValueParameter)this.GetParameter("xtRows");
        Rows.NumberOf = Convert.ToInt32(rows.Value ?? 0);
        EnumValueParameter<IndexType> rowsIndexTypeHidden = (EnumValueParameter<IndexType>)this.GetParameter("xtRowsIndexTypeHidden");
        Rows.IndexType = rowsIndexTypeHidden.Value;
        FieldParameter rowsLeftDepStrHidden = (FieldParameter)this.GetParameter("xtRowsLeftDepStrHidden");
        Rows.ExtentSide = rowsLeftDepStrHidden.Value;

        if (Columns == null)
            Columns = new ColumnsConfig();
        EnumValueParameter<RectangleSideParameter> columnsWidthHidden = (EnumValueParameter<RectangleSideParameter>)this.GetParameter("xtColumnsWidthHidden");
        Columns.SideRectangle = columnsWidthHidden.Value;
        IntValueParameter columns = (IntValueParameter)this.GetParameter("xtColumns");
        Columns.NumberOf = Convert.ToInt32(columns.Value ?? 0);
        EnumValueParameter<IndexType> columnsIndexTypeHidden = (EnumValueParameter<IndexType>)this.GetParameter("xtColumnsIndexTypeHidden");
        Columns.IndexType = columnsIndexTypeHidden.Value;
        FieldParameter columnsLeftDepStrHidden = (FieldParameter)this.GetParameter("xtColumnsLeftDepStrHidden");
        Columns.ExtentSide = columnsLeftDepStrHidden.Value;

        DoubleValueParameter cellAngleHidden = (DoubleValueParameter)this.GetParameter("xtCellAngleHidden");
        CellAngle = cellAngleHidden.Value ?? 0;

        DoubleValueParameter fishnetAngleHidden = (DoubleValueParameter)this.GetParameter("xtFishnetAngleHidden");
        FishnetAngle = fishnetAngleHidden.Value ?? 0;
    }

    public override void LoadParametersState()
    {
        base.LoadParametersState();

        MapView mv = MapView.Active;
        Map map = mv?.Map;
        SpatialReference spatialReference = map?.SpatialReference;

        ((LinearUnitParameter)this.GetParameter("xtRowsWidth")).SpatialReference = spatialReference;
        ((LinearUnitParameter)this.GetParameter("xtColumnsWidth")).SpatialReference = spatialReference;
        ((LinearUnitParameter)this.GetParameter("CellWidth")).SpatialReference = spatialReference;
        ((LinearUnitParameter)this.GetParameter("CellHeight")).SpatialReference = spatialReference;

        NumericParameter cellArea = (NumericParameter)this.GetParameter("CellArea");
        if (spatialReference == null || spatialReference.IsGeographic)
            cellArea.AreaUnits = XtAreaUnits.UnknownAreaUnits;

        ((EnumValueParameter<FishnetCellShape>)this.GetParameter("CellShape")).Value = CellShape;
        ((EnumValueParameter<FishnetGeometryType>)this.GetParameter("FishnetGeometryType")).Value = FishnetGeometryType;
        ((EnumValueParameter<HexagonParameter>)this.GetParameter("HexagonParameter")).Value = HexagonParameter;

        if (Rows != null)
        {
            ((EnumValueParameter<RectangleSideParameter>)this.GetParameter("xtRowsWidthHidden")).Value = Rows.SideRectangle;
            ((IntValueParameter)this.GetParameter("xtRows")).Value = (double)Rows.NumberOf;
            ((EnumValueParameter<IndexType>)this.GetParameter("xtRowsIndexTypeHidden")).Value = Rows.IndexType;
            ((FieldParameter)this.GetParameter("xtRowsLeftDepStrHidden")).Value = Rows.ExtentSide;
        }

        if (Columns != null)
        {
            ((EnumValueParameter<RectangleSideParameter>)this.GetParameter("xtColumnsWidthHidden")).Value = Columns.SideRectangle;
            ((IntValueParameter)this.GetParameter("xtColumns")).Value = (double)Columns.NumberOf;
            ((EnumValueParameter<IndexType>)this.GetParameter("xtColumnsIndexTypeHidden")).Value = Columns.IndexType;
            ((FieldParameter)this.GetParameter("xtColumnsLeftDepStrHidden")).Value = Columns.ExtentSide;
        }

        ((DoubleValueParameter)this.GetParameter("xtCellAngleHidden")).Value = CellAngle;
        ((DoubleValueParameter)this.GetParameter("xtFishnetAngleHidden")).Value = FishnetAngle;
    }

    private Envelope GetExtent()
    {
        IEnvelope selectedEnvelope = ((EnvelopeParameter)this.GetParameter("Extent")).SelectedEnvelope;
        Envelope extent = selectedEnvelope != null ? selectedEnvelope.GetGeometry<Envelope>() : null;

        OutputFeatureClassParameter outputFeatureClass = (OutputFeatureClassParameter)this.GetParameter("OutputFeatureClass");
        if (outputFeatureClass.IsEmpty)
            return extent;

        var (isOpened, _, featureDatasetDefinition, _) = DatastoreOpener.OpenFeatureDataset(outputFeatureClass.Value, null);
        if (!isOpened || featureDatasetDefinition == null)
            return extent;

        SpatialReference spatialReference = featureDatasetDefinition.GetSpatialReference();
        return extent != null ? extent.Project<Envelope>(spatialReference) : null;
    }

    private bool IsExtentGeographic()
    {
        Envelope? extent = 
        GetExtent() is Envelope envelope
            ? envelope
            : null;
        bool result = extent?.SpatialReference?.IsGeographic == true;

        return result;
    }

    private static Task<string> ValidateExtent(EnvelopeParameter extentParameter)
    {
        return QueuedTask.Run(
            () =>
            {
                Envelope extent = extentParameter?.SelectedEnvelope?.GetGeometry<Envelope>();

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
                    return $"XMin: {extent.Min.X:F6} | YMin: {extent.Min.Y:F6} | XMax: {extent.Max.X:F6} | YMax: {extent.Max.Y:F6} | Empty extent";
                }

                return $"XMin: {extent.Min.X:F6} | YMin: {extent.Min.Y:F6} | XMax: {extent.Max.X:F6} | YMax: {extent.Max.Y:F6}";
            });
    }
}
