/*
 * Runs a polygon operation as one asynchronous edit. ProcessAsync builds an EditContextHandler,
 * gives it the cancel tracker, a feature class and a RowCursorReader configured from Source, and
 * hands the handler's ApplyEdits to an EditOperation as a callback before awaiting that operation.
 * The edit work itself happens inside ApplyEdits, which runs the reader's query while the edit
 * context is active.
 */
using ArcGIS.Desktop.Editing;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AsyncFeatureEditor : SpatialOperationBase<TransformOptions>
    {
        public AsyncFeatureEditor(TransformOptions a) : base(ArcGIS.Core.Geometry.GeometryType.Polygon, a)
        {
        }

        protected override async Task ProcessAsync(ICancelTracker a)
        {
            // All three handler properties are filled before the callback is registered, because
            // ApplyEdits reads them only when the edit operation calls it later.
            EditContextHandler handler = new EditContextHandler();
            handler.CancelTracker = a;
            handler.Table = SingletonHolder4923.Invoke(this);

            GroupingOptions options = CreateGroupingOptions(true);

            RowCursorReader reader = new RowCursorReader(SelfHolder4532.Invoke(this.Source), SelfHolder456.Invoke(this.Source), null, handler.Table, options);
            SingletonHolder4962.Invoke(reader, SingletonHolder4953.Invoke(this.Source));
            SingletonHolder4982.Invoke(reader, SingletonHolder4972.Invoke(this.Source));
            SingletonHolder5002.Invoke(reader, SingletonHolder4992.Invoke(this.Source));
            handler.Query = reader;

            EditOperation operation = SingletonHolder5012.Invoke(this, StringResourceDecoder.Decrypt("", 58915));
            // ApplyEdits is passed as a delegate together with the table instead of being run
            // here, so nothing is edited until the awaited call below.
            SelfHolder465.Invoke(operation, new System.Action<EditOperation.IEditContext>(handler.ApplyEdits), handler.Table);

            await SelfHolder467.Invoke(SelfHolder466.Invoke(operation), true);
        }

        internal sealed class EditContextHandler
        {
            public ArcGIS.Core.Data.FeatureClass Table { get; set; }

            public RowCursorReader Query { get; set; }

            public ICancelTracker CancelTracker { get; set; }

            internal void ApplyEdits(EditOperation.IEditContext a)
            {
                // The same helper gets the context and table both before and after the query runs,
                // so the query's work sits between two identical calls.
                SelfHolder4502.Invoke(a, this.Table);

                SelfHolder4512.Invoke(this.Query, this.CancelTracker, null);

                SelfHolder4502.Invoke(a, this.Table);
            }
        }
    }
}
