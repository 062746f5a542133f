/*
 * Prepares a context object and runs its RunSelectionEdit callback inside an ArcGIS EditOperation.
 * ProcessAsync fills the context with a feature class, an optional Intersects filter on the
 * projected extent, one FieldCapitalizationSettings per object id and the cancel tracker. It then
 * registers the callback with the edit and awaits the operation. RunSelectionEdit only reads those
 * fields, so all of them must be set before the operation executes.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal sealed class EnvelopeSelectionTool : FeatureImporter<SelectionParameters>
{
    public EnvelopeSelectionTool(SelectionParameters parameter) : base(ArcGIS.Core.Geometry.GeometryType.Polygon, parameter)
    {
    }

    protected override async Task ProcessAsync(SoldeVik.TelroDor.Core.ICancelTracker cancelMarker)
    {
        var selection = InstanceHolder2125.esyn();
        {
            var featureSource = SelfHolder4532.dvrw(Source);
            var spatialReference = InstanceHolder13312.dtgm(featureSource);
            // Filter and Extent start null so that, when the check below is true, the callback
            // receives no spatial filter or extent.
            selection.Filter = null;
            selection.Owner = this;
            selection.Extent = null;
            if (!InstanceHolder27611.dtrm(SelfHolder4542.dvry(Source)))
            {
                // The extent is projected into the source's spatial reference, the same one set on
                // the filter below, so the filter geometry and its reference agree.
                selection.Extent = GeometryExtensions.ProjectTo<ArcGIS.Core.Geometry.Envelope>(SelfHolder4542.dvry(Source), spatialReference);
                SelfHolder3252.dvia(featureSource);
                var filter = new ArcGIS.Core.Data.SpatialQueryFilter();
                SelfHolder1722.duwg(filter, selection.Extent);
                SelfHolder1762.duwo(filter, ArcGIS.Core.Data.SpatialRelationship.Intersects);
                SelfHolder1832.duxc(filter, spatialReference);
                selection.Filter = filter;
            }
            selection.CancelTracker = cancelMarker;
            // Maps each id in ObjectIds to one entry, keeping their order; an empty ObjectIds
            // gives an empty array.
            selection.Fields = System.Linq.Enumerable.ToArray<FieldCapitalizationSettings>(System.Linq.Enumerable.Select<int, FieldCapitalizationSettings>((System.Collections.Generic.IEnumerable<int>)ObjectIds, (System.Func<int, FieldCapitalizationSettings>)((int id) => SelfHolder4492.dvro(id))));
            selection.FeatureClass = InstanceHolder2115.esyl(this);
            ArcGIS.Core.Data.FeatureClass featureClass = selection.FeatureClass;
            ArcGIS.Desktop.Editing.EditOperation edit = InstanceHolder2135.esyp(this, StringResourceDecoder.Decrypt("", 61051));
            SelfHolder465.dvsu(edit, new System.Action<ArcGIS.Desktop.Editing.EditOperation.IEditContext>(selection.RunSelectionEdit), featureClass);
            await SelfHolder467.dvsy(SelfHolder466.dvsw(edit), true);
        }
    }

    [System.Serializable]
    internal sealed class SelectorCache
    {
        /// <summary>
        /// Shared instance, created once when the type is initialized.
        /// </summary>
        public static readonly EnvelopeSelectionTool.SelectorCache Instance = InstanceHolder2095.esyh();

        public SelectorCache()
        {
        }
    }

    internal sealed class EditSelectionContext
    {
        public ArcGIS.Core.Data.FeatureClass FeatureClass;

        public EnvelopeSelectionTool Owner;

        public ArcGIS.Core.Data.SpatialQueryFilter Filter;

        public ArcGIS.Core.Geometry.Envelope Extent;

        public FieldCapitalizationSettings[] Fields;

        public SoldeVik.TelroDor.Core.ICancelTracker CancelTracker;

        public EditSelectionContext()
        {
        }

        /// <summary>
        /// Calls dvrq on the edit context with FeatureClass both before and after the batcher work,
        /// and fully configures the batcher before passing it to dvrs with the cancel tracker.
        /// </summary>
        internal void RunSelectionEdit(ArcGIS.Desktop.Editing.EditOperation.IEditContext context)
        {
            SelfHolder4502.dvrq(context, FeatureClass);
            var batcher = InstanceHolder2105.esyj(SelfHolder4532.dvrw(Owner.Source), SelfHolder456.dvsc(Owner.Source), Filter, Extent, SelfHolder457.dvse(Owner.Source));
            SelfHolder460.dvsk(batcher, InstanceHolder2115.esyl(Owner));
            SelfHolder461.dvsm(batcher, Fields);
            SelfHolder4512.dvrs(batcher, CancelTracker, null);
            SelfHolder4502.dvrq(context, FeatureClass);
        }
    }
}
