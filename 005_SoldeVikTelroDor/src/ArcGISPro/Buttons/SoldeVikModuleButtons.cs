/*
 * Binds ribbon buttons in an ArcGIS Pro add-in to item types: each sealed button class derives
 * from ItemButton<T>, or from CheckableItemButton<T> for toggles, and passes its item type as T,
 * leaving the wiring to those generic bases. Three of them, PastePropertiesButton,
 * ShowLengthButton and ToggleDefinitionQueryButton, also set Command from Mvvm.GetCommand<T>() in
 * their constructors, using the same T as their base. ToggleDefinitionQueryButton also swaps its
 * small and large icons on each framework update according to IsChecked. SoldeVikProSeparator is a
 * custom ribbon control that draws a one-unit-wide vertical line whose brush depends on the
 * application theme.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.AddXYZ;
using SoldeVik.TelroDor.UI.Tools.AlignPolygons;
using SoldeVik.TelroDor.UI.Tools.AttractFeatures;
using SoldeVik.TelroDor.UI.Tools.BuildConstrainedThiessenPolygons;
using SoldeVik.TelroDor.UI.Tools.BuildThiessenPolygons;
using SoldeVik.TelroDor.UI.Tools.BuildWeightedThiessenPolygons;
using SoldeVik.TelroDor.UI.Tools.CalculateGeometry;
using SoldeVik.TelroDor.UI.Tools.CalculatePolygonWidth;
using SoldeVik.TelroDor.UI.Tools.CenterLines;
using SoldeVik.TelroDor.UI.Tools.ConcaveHull;
using SoldeVik.TelroDor.UI.Tools.ConvexHull;
using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;
using SoldeVik.TelroDor.UI.Tools.CreateFishnet;
using SoldeVik.TelroDor.UI.Tools.CreateGridFromContours;
using SoldeVik.TelroDor.UI.Tools.CreateGridFromPoints;
using SoldeVik.TelroDor.UI.Tools.DefinitionQueryManager;
using SoldeVik.TelroDor.UI.Tools.DispersePoints;
using SoldeVik.TelroDor.UI.Tools.DivideOverlappingAreas;
using SoldeVik.TelroDor.UI.Tools.EliminateSlivers;
using SoldeVik.TelroDor.UI.Tools.EraseFeatures;
using SoldeVik.TelroDor.UI.Tools.Export2Excel;
using SoldeVik.TelroDor.UI.Tools.Export2File;
using SoldeVik.TelroDor.UI.Tools.ExportCoordinates;
using SoldeVik.TelroDor.UI.Tools.ExportDataToKml;
using SoldeVik.TelroDor.UI.Tools.ExportToGpx;
using SoldeVik.TelroDor.UI.Tools.ExtractRasterValues;
using SoldeVik.TelroDor.UI.Tools.ExtractRasterZonalStatistics;
using SoldeVik.TelroDor.UI.Tools.FillHoles;
using SoldeVik.TelroDor.UI.Tools.FindDuplicates;
using SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures;
using SoldeVik.TelroDor.UI.Tools.Features2Points;
using SoldeVik.TelroDor.UI.Tools.ImportDataFromKml;
using SoldeVik.TelroDor.UI.Tools.ImportFromGpx;
using SoldeVik.TelroDor.UI.Tools.IntersectionPoints;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using SoldeVik.TelroDor.UI.Tools.MapOverlay;
using SoldeVik.TelroDor.UI.Tools.Multipart2Singlepart;
using SoldeVik.TelroDor.UI.Tools.Near;
using SoldeVik.TelroDor.UI.Tools.OutsideCenterLines;
using SoldeVik.TelroDor.UI.Tools.Points2Polygons;
using SoldeVik.TelroDor.UI.Tools.Points2Polylines;
using SoldeVik.TelroDor.UI.Tools.Polygons2Polylines;
using SoldeVik.TelroDor.UI.Tools.Polylines2Polygons;
using SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints;
using SoldeVik.TelroDor.UI.Tools.Search;
using SoldeVik.TelroDor.UI.Tools.ShapesToCentroids;
using SoldeVik.TelroDor.UI.Tools.SortFeatures;
using SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes;
using SoldeVik.TelroDor.UI.Tools.SplitPolygons;
using SoldeVik.TelroDor.UI.Tools.SplitPolylines;
using SoldeVik.TelroDor.UI.Tools.SquareOffPolygons;
using SoldeVik.TelroDor.UI.Tools.SymbolRotation;
using SoldeVik.TelroDor.UI.Tools.TableStatistics;
using SoldeVik.TelroDor.UI.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Tools.Identity;
using SoldeVik.TelroDor.UI.Tools.ScaleManager;
using SoldeVik.TelroDor.UI.Tools.ToolsNavigator;
using SoldeVik.TelroDor.UI.Tools.UpdatePolygonFeatures;
using SoldeVik.TelroDor.UI.View.SmartCatalog;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

#region Tools

/// <summary>
/// Pairs the button with PastePropertiesItem through the generic base; unlike the buttons with
/// empty constructors, it also sets its command explicitly.
/// </summary>
internal sealed class PastePropertiesButton : ItemButton<PastePropertiesItem>
{
    public PastePropertiesButton()
    {
        // Mvvm.GetCommand is called with the same type argument as the base class, so the command
        // and the button refer to one item type; changing one without the other would pair the
        // button with a different item's command.
        Command = Mvvm.GetCommand<PastePropertiesItem>();
    }
}

/// <summary>
/// An empty constructor like this one leaves all setup to ItemButton&lt;ScaleManagerItem&gt;; the
/// same holds for every other button in this file whose constructor body is empty.
/// </summary>
internal sealed class ScaleManagerButton : ItemButton<ScaleManagerItem>
{
    public ScaleManagerButton()
    {
    }
}

/// <summary>
/// Derives from CheckableItemButton rather than ItemButton, so it is a toggle; its item type is
/// ShowAreaItem and the constructor adds nothing.
/// </summary>
internal sealed class ShowAreaButton : CheckableItemButton<ShowAreaItem>
{
    public ShowAreaButton()
    {
    }
}

internal sealed class ShowDirectionsButton : CheckableItemButton<ShowDirectionsItem>
{
    public ShowDirectionsButton()
    {
    }
}

internal sealed class ShowInCatalogButton : ItemButton<ShowInCatalogItem>
{
    public ShowInCatalogButton()
    {
    }
}

internal sealed class ShowLengthButton : CheckableItemButton<ShowLengthItem>
{
    public ShowLengthButton()
    {
        // As with PastePropertiesButton, the command is fetched for the same item type as the
        // base; the other Show toggles, ShowAreaButton, ShowDirectionsButton and ShowNodesButton,
        // do not set Command here.
        Command = Mvvm.GetCommand<ShowLengthItem>();
    }
}

internal sealed class ShowNodesButton : CheckableItemButton<ShowNodesItem>
{
    public ShowNodesButton()
    {
    }
}

/// <summary>
/// Toggle whose icons follow its checked state and are refreshed in OnUpdate.
/// </summary>
internal sealed class ToggleDefinitionQueryButton : CheckableItemButton<ToggleDefinitionQueryItem>
{
    public ToggleDefinitionQueryButton()
    {
        Command = Mvvm.GetCommand<ToggleDefinitionQueryItem>();
    }

    /// <summary>
    /// Called by the ArcGIS Pro framework to refresh the button's state; the icons are rebuilt on
    /// every call, not only when IsChecked changes.
    /// </summary>
    protected override void OnUpdate()
    {
        // Runs the base update before IsChecked is read, so the icons are chosen from the checked
        // state as it stands after the base has run.
        base.OnUpdate();
        Update(IsChecked);
    }

    /// <summary>
    /// Picks the green filter images when isChecked is true and the plain ones otherwise, then
    /// assigns new images to SmallIcon and Icon; for example, a checked button gets
    /// Filter16GreenPath as its small icon and Filter56GreenPath as its large one.
    /// </summary>
    private void Update(bool isChecked)
    {
        // The Constants values are passed through ToString() before the lookup, and the small icon
        // is requested with a size argument of 16.
        Uri smallIconUri = isChecked ? ImageHelper.GetImageUri(Constants.Filter16GreenPath.ToString(), 16) : ImageHelper.GetImageUri(Constants.Filter16Path.ToString(), 16);
        // The large icon is requested the same way but with a size argument of 32.
        Uri iconUri = isChecked ? ImageHelper.GetImageUri(Constants.Filter56GreenPath.ToString(), 32) : ImageHelper.GetImageUri(Constants.Filter56Path.ToString(), 32);
        // Each call constructs fresh BitmapImage objects from the URIs rather than reusing the
        // ones built on an earlier update.
        SmallIcon = new BitmapImage(smallIconUri);
        Icon = new BitmapImage(iconUri);
    }
}

internal sealed class SplitPolylinesButton : ItemButton<SplitPolylinesItem>
{
    public SplitPolylinesButton()
    {
    }
}

internal sealed class SplitPolygonsButton : ItemButton<SplitPolygonsItem>
{
    public SplitPolygonsButton()
    {
    }
}

internal sealed class FeaturesToPointsButton : ItemButton<Features2PointsItem>
{
    public FeaturesToPointsButton()
    {
    }
}

internal sealed class Points2PolygonsButton : ItemButton<Points2PolygonsItem>
{
    public Points2PolygonsButton()
    {
    }
}

internal sealed class Points2PolylinesButton : ItemButton<Points2PolylinesItem>
{
    public Points2PolylinesButton()
    {
    }
}

internal sealed class PolygonsToPolylinesButton : ItemButton<Polygons2PolylinesItem>
{
    public PolygonsToPolylinesButton()
    {
    }
}

internal sealed class Polylines2PolygonsButton : ItemButton<Polylines2PolygonsItem>
{
    public Polylines2PolygonsButton()
    {
    }
}

internal sealed class SplitOverlappingPolygonsButton : ItemButton<SplitOverlappingPolygonsItem>
{
    public SplitOverlappingPolygonsButton()
    {
    }
}

internal sealed class ConvertPolygonsToCenterLinesButton : ItemButton<ConvertPolygonsToCenterLinesItem>
{
    public ConvertPolygonsToCenterLinesButton()
    {
    }
}

internal sealed class SquareOffPolygonsButton : ItemButton<SquareOffPolygonsItem>
{
    public SquareOffPolygonsButton()
    {
    }
}

internal sealed class AddXYZButton : ItemButton<AddXYZItem>
{
    public AddXYZButton()
    {
    }
}

internal sealed class CalculateGeometryButton : ItemButton<CalculateGeometryItem>
{
    public CalculateGeometryButton()
    {
    }
}

internal sealed class SortFeaturesButton : ItemButton<SortFeaturesItem>
{
    public SortFeaturesButton()
    {
    }
}

internal sealed class Table2ExcelButton : ItemButton<Table2ExcelItem>
{
    public Table2ExcelButton()
    {
    }
}

internal sealed class Export2FileButton : ItemButton<Export2FileItem>
{
    public Export2FileButton()
    {
    }
}

internal sealed class TableStatisticsButton : ItemButton<TableStatisticsItem>
{
    public TableStatisticsButton()
    {
    }
}

internal sealed class SplitByAttributesButton : ItemButton<SplitLayerByAttributesItem>
{
    public SplitByAttributesButton()
    {
    }
}

internal sealed class ConvexHullButton : ItemButton<ConvexHullItem>
{
    public ConvexHullButton()
    {
    }
}

internal sealed class ConcaveHullButton : ItemButton<ConcaveHullItem>
{
    public ConcaveHullButton()
    {
    }
}

internal sealed class FishnetButton : ItemButton<CreateFishnetItem>
{
    public FishnetButton()
    {
    }
}

internal sealed class AlignPolygonsButton : ItemButton<AlignPolygonsItem>
{
    public AlignPolygonsButton()
    {
    }
}

internal sealed class AttractFeaturesButton : ItemButton<AttractFeaturesItem>
{
    public AttractFeaturesButton()
    {
    }
}

internal sealed class IdentityButton : ItemButton<IdentityItem>
{
    public IdentityButton()
    {
    }
}

internal sealed class EraseFeaturesButton : ItemButton<EraseFeaturesItem>
{
    public EraseFeaturesButton()
    {
    }
}

internal sealed class UpdatePolygonsButton : ItemButton<UpdatePolygonFeaturesItem>
{
    public UpdatePolygonsButton()
    {
    }
}

internal sealed class NearButton : ItemButton<NearItem>
{
    public NearButton()
    {
    }
}

internal sealed class ShapesToCentroidsButton : ItemButton<ShapesToCentroidsItem>
{
    public ShapesToCentroidsButton()
    {
    }
}

internal sealed class RandomSamplingPointsButton : ItemButton<RandomSamplingPointsItem>
{
    public RandomSamplingPointsButton()
    {
    }
}

internal sealed class BuildThiessenPolygonsButton : ItemButton<BuildThiessenPolygonsItem>
{
    public BuildThiessenPolygonsButton()
    {
    }
}

internal sealed class WeightedThiessenPolygonsButton : ItemButton<WeightedThiessenPolygonsItem>
{
    public WeightedThiessenPolygonsButton()
    {
    }
}

internal sealed class ConstrainedThiessenPolygonsButton : ItemButton<ConstrainedThiessenPolygonsItem>
{
    public ConstrainedThiessenPolygonsButton()
    {
    }
}

/// <summary>
/// Uses ExportCoordinatesItem, the same item type as ExportCoordinatesButton further down, so both
/// classes wrap one item.
/// </summary>
internal sealed class ExportCoordinatesToolButton : ItemButton<ExportCoordinatesItem>
{
    public ExportCoordinatesToolButton()
    {
    }
}

internal sealed class ExportToKMLButton : ItemButton<Export2KmlItem>
{
    public ExportToKMLButton()
    {
    }
}

internal sealed class ImportFromKMLButton : ItemButton<ImportFromKmlItem>
{
    public ImportFromKMLButton()
    {
    }
}

internal sealed class CalculatePolygonWidthButton : ItemButton<CalculatePolygonWidthItem>
{
    public CalculatePolygonWidthButton()
    {
    }
}

internal sealed class SymbolRotationButton : ItemButton<SymbolRotationItem>
{
    public SymbolRotationButton()
    {
    }
}

internal sealed class OutsideCenterLinesButton : ItemButton<OutsideCenterLinesItem>
{
    public OutsideCenterLinesButton()
    {
    }
}

internal sealed class FillHolesButton : ItemButton<FillHolesItem>
{
    public FillHolesButton()
    {
    }
}

internal sealed class ImportGPXButton : ItemButton<ImportFromGpxItem>
{
    public ImportGPXButton()
    {
    }
}

internal sealed class ExportGPXButton : ItemButton<Export2GpxItem>
{
    public ExportGPXButton()
    {
    }
}

internal sealed class FindDuplicatesButton : ItemButton<FindDuplicatesItem>
{
    public FindDuplicatesButton()
    {
    }
}
internal sealed class ModifyTableButton : ItemButton<ModifyTableItem>
{
    public ModifyTableButton()
    {
    }
}

/// <summary>
/// Shares ExportCoordinatesItem with ExportCoordinatesToolButton; apart from the class name the two
/// are identical.
/// </summary>
internal sealed class ExportCoordinatesButton : ItemButton<ExportCoordinatesItem>
{
    public ExportCoordinatesButton()
    {
    }
}

internal sealed class IntersectionPointsButton : ItemButton<IntersectionPointsItem>
{
    public IntersectionPointsButton()
    {
    }
}

internal sealed class SplitMultipartShapesButton : ItemButton<SplitMultipartShapesItem>
{
    public SplitMultipartShapesButton()
    {
    }
}

internal sealed class ExtractRasterValuesButton : ItemButton<ExtractRasterValuesItem>
{
    public ExtractRasterValuesButton()
    {
    }
}

internal sealed class ExtractRasterZonalStatisticsButton : ItemButton<ExtractRasterZonalStatisticsItem>
{
    public ExtractRasterZonalStatisticsButton()
    {
    }
}

internal sealed class GridFromPointsButton : ItemButton<GridFromPointsItem>
{
    public GridFromPointsButton()
    {
    }
}

internal sealed class GridFromContoursButton : ItemButton<GridFromContoursItem>
{
    public GridFromContoursButton()
    {
    }
}
internal sealed class GridToContoursButton : ItemButton<GridToContoursItem>
{
    public GridToContoursButton()
    {
    }
}

internal sealed class EliminateSliversButton : ItemButton<EliminateSliversItem>
{
    public EliminateSliversButton()
    {
    }
}

internal sealed class FindMultipartButton : ItemButton<FindMultipartFeaturesItem>
{
    public FindMultipartButton()
    {
    }
}

internal sealed class DispersePointsButton : ItemButton<DispersePointsItem>
{
    public DispersePointsButton()
    {
    }
}

/// <summary>
/// One of six CheckableItemButton subclasses in this file; it sets neither Command nor icons
/// itself.
/// </summary>
internal sealed class ToolsNavigatorButton : CheckableItemButton<ToolsNavigatorItem>
{
    public ToolsNavigatorButton()
    {
    }
}

/// <summary>
/// Its item type comes from the SmartCatalog view namespace rather than a Tools namespace; the
/// button itself adds nothing.
/// </summary>
internal sealed class TotalCatalogButton : ItemButton<TotalCatalogItem>
{
    public TotalCatalogButton()
    {
    }
}

#endregion

#region Separator

/// <summary>
/// The <see cref="SoldeVikProSeparator"/> control.
/// </summary>
/// <seealso cref="CustomControl"/>
internal sealed class SoldeVikProSeparator : CustomControl
{
    /// <summary>
    /// Empty constructor; the control's visual is produced only when the framework calls
    /// OnCreateContent.
    /// </summary>
    public SoldeVikProSeparator()
    {
    }

    // Override the OnCreateContent method and build our control as a vertical line.
    protected override FrameworkElement OnCreateContent()
    {
        // create a content control
        ContentControl _grid = new();
        // The wrapping ContentControl stretches vertically so the line can take the full height
        // its ribbon slot gives it.
        _grid.VerticalAlignment = VerticalAlignment.Stretch;
        // Horizontal stretch applies to the content, but the rectangle's fixed Width of 1 keeps
        // the line one unit wide regardless.
        _grid.HorizontalContentAlignment = HorizontalAlignment.Stretch;

        // create a rectangle
        Rectangle _rectangle = new();
        // Vertical stretch makes the rectangle as tall as its container, less the 2-unit top and
        // bottom margins set below.
        _rectangle.VerticalAlignment = VerticalAlignment.Stretch;

        // set the margins of the rectangle (2 margin at the top and bottom, no margin at the left and right)
        _rectangle.Margin = new Thickness(0, 2, 0, 2);

        // set the width of the rectangle
        _rectangle.Width = 1;

        // Any theme other than ApplicationTheme.Default, such as Dark, takes the second resource;
        // FindResource throws if the key is missing from the application resources and the cast
        // throws if the resource is not a SolidColorBrush, so both keys must exist as solid
        // brushes.
        SolidColorBrush _backgroundBrush = FrameworkApplication.ApplicationTheme == ApplicationTheme.Default
            ? (SolidColorBrush)System.Windows.Application.Current.FindResource("Cool_Marble_New")
            : (SolidColorBrush)System.Windows.Application.Current.FindResource("Mod_Gray_Marble");

        // The rectangle has no stroke, so its fill alone forms the visible line.
        _rectangle.Fill = _backgroundBrush;

        // The rectangle is the single child of the ContentControl.
        _grid.Content = _rectangle;

        // The ContentControl, not the rectangle, is what the framework places in the ribbon, so
        // its stretch settings govern how the line is sized.
        return _grid;
    }
}

#endregion
