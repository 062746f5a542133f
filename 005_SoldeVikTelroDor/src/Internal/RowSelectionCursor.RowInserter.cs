/*
 * Copies source rows into an insert cursor. For each row, ProcessRow updates the running count and
 * reads the feature's shape, if any. It then fills the mapped attributes and the optional id into
 * Buffer, inserts the row and flushes. Finish disposes the cursor once and then hands over to the
 * base.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed partial class RowSelectionCursor
	{
		internal class RowInserter : WriterBase
		{
			public InsertCursor Cursor { get; set; }

			protected override string DoDescription(long rowsWritten) =>
				string.Format(ActiveCursor.Definition is FeatureClassDefinition ? "Writing features: {0}" : "Writing rows: {0}", rowsWritten);

			protected override void ProcessRow(Row row, ICancelTracker cancel)
			{
				UpdateCount(row);

				// Get final, modified geometry 
				Feature feature = row as Feature;
				Geometry geometry = feature?.GetShape();
				if (geometry != null)
					MaintainCursorCurrency(geometry);

				// Fill other mapped fields from the source feature.
				FillAttributes(ActiveCursor.Fields, row);
				// The id field gets Count, which UpdateCount has already set to either the source
				// ObjectID or the next sequence number.
				if (IdIndex >= 0)
					FillValue(IdIndex, Count);

				// Update the insert cursor.
				Cursor.Insert(Buffer);
				Cursor.Flush();
			}

			protected override void Finish(ICancelTracker cancel)
			{
				if (Cursor != null)
				{
					Cursor.Dispose();
					Cursor = null;
				}
				base.Finish(cancel);
			}

			protected void FillAttributes(IList<int> indices, Row row)
			{
				for (int i = 0; i < indices.Count; i++)
				{
					var index = indices[i];
					// A negative entry marks an output field with no source field, so that slot of
					// Buffer is left unfilled.
					if (index < 0) continue;
					var val = TableCursorRow.GetValue(row, index);
					FillValue(i, val);
				}
			}

			private void UpdateCount(Row row)
			{
				if (UseObjectIds)
					Count = row.GetObjectID();
				else
					Count++;
			}
		}
	}
}
