/*
 * Builds and runs a drop-down gallery of tool entries. A fixed array holds one instance of each
 * entry type. LoadItems sorts that array first by the rank that reportsOrder gives the entry's
 * Group text, then by the rank that ToolsOrder gives its concrete type, and adds the entries in
 * that order. The constructor and OnDropDownOpened both call LoadItems, and the isInitialized flag
 * lets only the first call fill the gallery. OnClick hands BaseGalleryItem instances to
 * Slot424.Apply after the Slot049 check and the Slot423 call.
 */
using ArcGIS.Desktop.Framework.Contracts;

using System;
using System.Collections.Generic;
using System.Linq;

using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries;
public class SoldeVikMainGallery : Gallery
{
    /// <summary>
    /// Set once LoadItems has added the entries, so that later LoadItems calls return without
    /// adding them again.
    /// </summary>
    private bool isInitialized = false;

    /// <summary>
    /// Source list for the gallery. Its order only breaks ties, because OrderBy is stable and
    /// entries with equal group and type ranks keep their array order. A type added here without a
    /// ToolsOrder rank gets key 999 and goes to the end of its group.
    /// </summary>
    private readonly GalleryItem[] galleryItemsList =
    [
        new AddXYZGalleryItem(),
        new TableStatisticsGalleryItem(),
        new CalculateGeometryGalleryItem(),
        new Table2ExcelGalleryItem(),
        new FillMultipartFeaturesGalleryItem(),
        new FindDuplicatesGalleryItem(),
        new SortFeaturesGalleryItem(),
        new ExtractRasterValuesGalleryItem(),
        new ExtractRasterZonalStatisticsGalleryItem(),
        new UpdatePolygonFeaturesGalleryItem(),
        new MultiRenamingGalleryItem(),
        new OutsideCenterLinesGalleryItem(),
        new WeightedThiessenPolygonsGalleryItem(),
        new ConstrainedThiessenPolygonsGalleryItem(),
        new CenterLinesGalleryItem(),
        new EliminateSliversGalleryItem(),
        new SplitPolylinesGalleryItem(),
        new IdentityGalleryItem(),
        new EraseFeaturesGalleryItem(),
        new SplitPolygonsGalleryItem(),
        new SplitMultipartGalleryItem(),
        new DivideOverlappingPolygonsGalleryItem(),
        new SquareOffPolygonsGalleryItem(),
        new AlignPolygonsGalleryItem(),
        new FillHolesPolygonsGalleryItem(),
        new AttractFeaturesGalleryItem(),
        new DispersePointsGalleryItem(),
        new ConvexHullGalleryItem(),
        new ConcaveHullGalleryItem(),
        new CreateFishnetGalleryItem(),
        new BuildThiessenPolygonsGalleryItem(),
        new FeaturesToPointsGalleryItem(),
        new Points2PolygonsGalleryItem(),
        new Points2PolylinesGalleryItem(),
        new PolygonsToPolylinesGalleryItem(),
        new Polylines2PolygonsGalleryItem(),
        new ShapesToCentroidsGalleryItem(),
        new CalculatePolygonWidthGalleryItem(),
        new IntersectionPointsGalleryItem(),
        new MapScaleManagerGalleryItem(),
        new RandomSamplingPointsGalleryItem(),
        new Export2GpxGalleryItem(),
        new Export2FileGalleryItem(),
        new Export2KmlGalleryItem(),
        new ImportFromGPXGalleryItem(),
        new ImportFromKmlGalleryItem(),
        new ExportCoordinatesGalleryItem(),
        new ModifyTableGalleryItem(),
        new EditInExcelGalleryItem(),
        new ImportEditsFromExcelGalleryItem(),
        new DataSourceManagerGalleryItem(),
        new SymbolRotationGalleryItem(),
        new NearGalleryItem(),
        new DomainManagerGalleryItem(),
        new SplitLayerByAttributesGalleryItem(),
        new GridFromPointsGalleryItem(),
        new GridToContoursGalleryItem(),
        new GridFromContoursGalleryItem(),
        new FindProjectsGalleryItem(),
    ];

    /// <summary>
    /// Maps each group caption from the listed GetText calls to a group rank. The initializer uses
    /// Add, so two captions that come back equal throw ArgumentException while the gallery is being
    /// constructed.
    /// </summary>
    private readonly Dictionary<string, int> reportsOrder = new()
    {
        { Slot407.GetText(), 1 },
        { Slot409.GetText(), 2 },
        { Slot410.GetText(), 3 },
        { Slot411.GetText(), 4 },
        { Slot412.GetText(), 5 },
        { Slot413.GetText(), 6 },
        { Slot414.GetText(), 7 },
        { Slot415.GetText(), 8 },
        { Slot416.GetText(), 9 },
        { Slot417.GetText(), 10 },
    };

    /// <summary>
    /// Rank of each entry type. The numbering starts again at 1 several times, so a rank only
    /// orders entries whose group ranks are equal. SplitPolylinesGalleryItem and
    /// FeaturesToPointsGalleryItem both have 1, and their relative places come from their groups. A
    /// repeated type key would throw at construction.
    /// </summary>
    private readonly Dictionary<Type, int> ToolsOrder = new()
    {
        { typeof(SplitPolylinesGalleryItem), 1 },
        { typeof(SplitPolygonsGalleryItem), 2 },
        { typeof(DivideOverlappingPolygonsGalleryItem), 3 },
        { typeof(SquareOffPolygonsGalleryItem), 4 },
        { typeof(AlignPolygonsGalleryItem), 5 },
        { typeof(AttractFeaturesGalleryItem), 6 },
        { typeof(SplitMultipartGalleryItem), 7 },
        { typeof(DispersePointsGalleryItem), 8 },
        { typeof(FeaturesToPointsGalleryItem), 1 },
        { typeof(Points2PolygonsGalleryItem), 2 },
        { typeof(Points2PolylinesGalleryItem), 3 },
        { typeof(PolygonsToPolylinesGalleryItem), 4 },
        { typeof(Polylines2PolygonsGalleryItem), 5 },
        { typeof(ShapesToCentroidsGalleryItem), 6 },
        { typeof(SplitLayerByAttributesGalleryItem), 7 },
        { typeof(CenterLinesGalleryItem), 1 },
        { typeof(ConvexHullGalleryItem), 2 },
        { typeof(ConcaveHullGalleryItem), 3 },
        { typeof(CreateFishnetGalleryItem), 4 },
        { typeof(BuildThiessenPolygonsGalleryItem), 5 },
        { typeof(CalculatePolygonWidthGalleryItem), 6 },
        { typeof(OutsideCenterLinesGalleryItem), 7 },
        { typeof(WeightedThiessenPolygonsGalleryItem), 8 },
        { typeof(ConstrainedThiessenPolygonsGalleryItem), 9 },
        { typeof(EliminateSliversGalleryItem), 10 },
        { typeof(FillHolesPolygonsGalleryItem), 11 },
        { typeof(IntersectionPointsGalleryItem), 12 },
        { typeof(RandomSamplingPointsGalleryItem), 13 },
        { typeof(AddXYZGalleryItem), 1 },
        { typeof(CalculateGeometryGalleryItem), 2 },
        { typeof(SortFeaturesGalleryItem), 3 },
        { typeof(FindDuplicatesGalleryItem), 4 },
        { typeof(Table2ExcelGalleryItem), 1 },
        { typeof(Export2FileGalleryItem), 2 },
        { typeof(Export2KmlGalleryItem), 3 },
        { typeof(ImportFromKmlGalleryItem), 4 },
        { typeof(ExportCoordinatesGalleryItem), 5 },
        { typeof(Export2GpxGalleryItem), 6 },
        { typeof(ImportFromGPXGalleryItem), 7 },
        { typeof(TableStatisticsGalleryItem), 8 },
        { typeof(IdentityGalleryItem), 1 },
        { typeof(EraseFeaturesGalleryItem), 2 },
        { typeof(UpdatePolygonFeaturesGalleryItem), 3 },
        { typeof(NearGalleryItem), 4 },
        { typeof(SymbolRotationGalleryItem), 1 },
        { typeof(MapScaleManagerGalleryItem), 2 },
        { typeof(ModifyTableGalleryItem), 1 },
        { typeof(EditInExcelGalleryItem), 2 },
        { typeof(ImportEditsFromExcelGalleryItem), 3 },
        { typeof(ExtractRasterValuesGalleryItem), 1 },
        { typeof(ExtractRasterZonalStatisticsGalleryItem), 2 },
        { typeof(GridFromPointsGalleryItem), 3 },
        { typeof(GridFromContoursGalleryItem), 4 },
        { typeof(GridToContoursGalleryItem), 5 },
        { typeof(DataSourceManagerGalleryItem), 1 },
        { typeof(DomainManagerGalleryItem), 2 },
        { typeof(MultiRenamingGalleryItem), 3 },
        { typeof(FillMultipartFeaturesGalleryItem), 1 },
        { typeof(FindProjectsGalleryItem), 2 },
    };

    public SoldeVikMainGallery()
        : base(true)
    {
        // Fills the gallery at once, so the later call in OnDropDownOpened finds isInitialized set
        // and does nothing.
        LoadItems();
    }

    protected override void OnClick(GalleryItem item)
    {
        base.OnClick(item);

        // When Slot049.IsBlocked() returns true, the click ends after the base handling, and
        // neither Slot423 nor Slot424 runs.
        if (Slot049.IsBlocked()) return;

        Slot423.Apply(this);

        // Entries that are not BaseGalleryItem instances go through Slot423.Apply and base.OnClick
        // again and stop there. Only BaseGalleryItem instances reach Slot424.Apply.
        if (item is not SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base.BaseGalleryItem galleryItem)
        {
            Slot423.Apply(this);
            base.OnClick(item);
            return;
        }

        Slot424.Apply(galleryItem);
    }

    protected override void OnDropDownOpened()
    {
        base.OnDropDownOpened();
        LoadItems();
    }

    private void LoadItems()
    {
        if (isInitialized) return;

        // Sort key pair: group rank first, then type rank, each falling back to 999 when the
        // lookup misses. An entry whose Group equals the Slot409 text and whose type rank is 7
        // gets (2, 7). It sorts before an entry with the Slot410 text and rank 1, which gets (3,
        // 1).
        foreach (var galleryItem in galleryItemsList.OrderBy(a => reportsOrder.TryGetValue(a.Group, out int index) ? index : 999).ThenBy(a => ToolsOrder.TryGetValue(a.GetType(), out int index) ? index : 999))
        {
            Add(galleryItem);
        }

        Text = string.Empty;

        // Set only after every Add call has finished. If one of them throws, the flag stays false
        // and the next LoadItems call runs the loop again.
        isInitialized = true;
    }
}
