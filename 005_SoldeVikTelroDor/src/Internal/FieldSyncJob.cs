/*
 * Runs an import job in two phases: ValidateAsync builds two index lists, ObjectIds for the
 * primary source and secondaryFieldMap for the secondary source. Each list starts as -1 per slot
 * and changes only for field definitions that pass an asynchronous check and are found in their
 * source. ProcessAsync then hands both lists, along with values read from Source, to a
 * SpatialSelectionCursor held by an EditContextHandler. It queues the handler's ApplyEdits on an
 * edit operation against the target feature class and awaits the result, so ValidateAsync must
 * finish before ProcessAsync runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.Core.Data;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FieldSyncJob : FeatureImporter<SyncOptions>
    {
        /// <summary>
        /// The list starts empty so ProcessAsync never passes null to the cursor, even if
        /// ValidateAsync has not run; ValidateAsync replaces it.
        /// </summary>
        private List<int> secondaryFieldMap;
        public FieldSyncJob(SyncOptions options, GeometryType geometryType) : base(geometryType, options)
        {
            secondaryFieldMap = new List<int>();
        }
        public override bool RequiresSpatialReference
        {
            get
            {
                return false;
            }
        }
        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            // All three handler fields are filled before ApplyEdits is registered below, because
            // the edit callback reads them when the operation runs.
            EditContextHandler handler = SingletonHolder074.eiam();
            handler.CancelTracker = cancelTracker;
            handler.TargetClass = SingletonHolder064.ehzs(this);
            SpatialSelectionCursor cursor = SingletonHolder075.eiao(SelfHolder4532.dvrw(Source), SelfHolder456.dvsc(Source), null);
            SingletonHolder21312.dxyq(cursor, ObjectIds);
            SingletonHolder21212.dxyo(cursor, handler.TargetClass);
            SingletonHolder077.eias(cursor, SingletonHolder076.eiaq(Source));
            SingletonHolder078.eiau(cursor, SingletonHolder070.eiae(Source));
            SingletonHolder080.eiay(cursor, SingletonHolder079.eiaw(Source));
            // Both maps built in ValidateAsync reach the cursor here; ObjectIds was attached a few
            // steps earlier.
            SingletonHolder081.eiba(cursor, secondaryFieldMap);
            handler.Cursor = cursor;
            EditOperation operation = SingletonHolder082.eibc(this, StringResourceDecoder.Decrypt("", 61026));
            SelfHolder465.dvsu(operation, new Action<EditOperation.IEditContext>(handler.ApplyEdits), handler.TargetClass);
            await SelfHolder467.dvsy(SelfHolder466.dvsw(operation), true);
        }
        protected override async Task ValidateAsync(ICancelTracker cancelTracker)
        {
            IReadOnlyList<Field> fields = FieldListReader.drgg(SingletonHolder064.ehzs(this));
            // There is one slot for each entry of the target's field list, and each stays -1 until
            // a matching source field is recorded; for example, three target fields give [-1, -1,
            // -1].
            ObjectIds = Enumerable.ToList<int>(Enumerable.Repeat<int>(-1, InstanceHolder21712.dtmy(fields)));
            FeatureSource primarySource = SelfHolder4532.dvrw(Source);
            List<IFieldDefinition> primaryFields = SingletonHolder065.ehzu(Source);
            if (primaryFields != null)
            {
                foreach (IFieldDefinition field in primaryFields)
                {
                    FieldDescriptor descriptor = FieldDescriptorFactory.dznk(field);
                    if (await SingletonHolder067.ehzy(SingletonHolder066.ehzw(this), SingletonHolder064.ehzs(this), descriptor))
                    {
                        int index = SelfHolder3262.dvic(primarySource, InstanceHolder0599.ctby(field));
                        // A negative index means the lookup found no match in the primary source,
                        // so that definition leaves ObjectIds unchanged.
                        if (index >= 0)
                        {
                            SelfHolder3272.dvie(ObjectIds, index);
                        }
                    }
                }
            }
            // Extra fields are added only when this check on Source is true, and only after the
            // matched primary fields have been recorded.
            if (SingletonHolder43811.dypy(Source))
            {
                await AddFieldsAsync(SingletonHolder068.eiaa(Source), primarySource, ObjectIds);
            }
            // The length comes from ObjectIds as it stands after the primary pass, not from the
            // target field list.
            secondaryFieldMap = Enumerable.ToList<int>(Enumerable.Repeat<int>(-1, SingletonHolder29912.dyfg(ObjectIds)));
            FeatureSource secondarySource = SingletonHolder070.eiae(Source);
            List<IFieldDefinition> secondaryFields = SingletonHolder071.eiag(Source);
            if (secondaryFields != null)
            {
                foreach (IFieldDefinition field in secondaryFields)
                {
                    FieldDescriptor descriptor = FieldDescriptorFactory.dznk(field);
                    if (await SingletonHolder067.ehzy(SingletonHolder066.ehzw(this), SingletonHolder064.ehzs(this), descriptor))
                    {
                        int index = SelfHolder3262.dvic(secondarySource, InstanceHolder0599.ctby(field));
                        if (index >= 0)
                        {
                            SelfHolder3272.dvie(secondaryFieldMap, index);
                        }
                    }
                }
            }
            // This mirrors the primary pass: AddFieldsAsync writes into secondaryFieldMap and
            // reads from the secondary source.
            if (SingletonHolder072.eiai(Source))
            {
                await AddFieldsAsync(SingletonHolder073.eiak(Source), secondarySource, secondaryFieldMap);
            }
        }
        internal sealed class EditContextHandler
        {
            public FeatureClass TargetClass;
            public SpatialSelectionCursor Cursor;
            public ICancelTracker CancelTracker;
            public EditContextHandler()
            {
            }
            /// <summary>
            /// Runs inside the edit operation, and the cursor pass is bracketed by the same call on
            /// TargetClass before and after it. CancelTracker is handed to the cursor call along
            /// with the cursor.
            /// </summary>
            internal void ApplyEdits(EditOperation.IEditContext context)
            {
                SelfHolder4502.dvrq(context, TargetClass);
                SelfHolder4512.dvrs(Cursor, CancelTracker, null);
                SelfHolder4502.dvrq(context, TargetClass);
            }
        }
    }
}
