/*
 * Abstract source of input row cursors: subclasses build a cursor from Table, Filter, Time and
 * Range, and return the row count through an out parameter.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public abstract class InputCursorCreator
	{
		public abstract RowCursor CreateCursor(ICancelTracker tracker, out int count);

		protected InputCursorCreator()
		{
		}

		public virtual IDisplayTable Table { get; set; }
		public virtual QueryFilter Filter { get; set; }
		public virtual TimeRange Time { get; set; }
		public virtual RangeExtent Range { get; set; }
		public virtual bool Recycling { get; set; }
	}
}
