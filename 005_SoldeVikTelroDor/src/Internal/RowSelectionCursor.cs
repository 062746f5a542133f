/*
 * Holds what a selection copy needs: the id field name, the object ids and the sort values.
 * CreateResult builds a write row and tags it with IdFieldName.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;


namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Enumerates the rows in a cursor and writes to a new cursor
	/// </summary>
	internal sealed partial class RowSelectionCursor : FeatureCursorBase<FeatureRecord>
	{
		public RowSelectionCursor(SourceTable table, bool allowRecycling, QueryFilter filter)
			: base(table, allowRecycling, filter)
		{
		}

		public string IdFieldName { get; set; }
		public List<int> ObjectIds { get; set; }
		/// <summary>
		/// Values reads and writes _ruleList directly, so the caller's list reference is kept as
		/// given.
		/// </summary>
		public IList<SortField> Values { get => _ruleList; set => _ruleList = value; }

		protected override CursorResult CreateResult(RowCursor cursor)
		{
			var cur = CreateWriteRow();
			cur.ID = IdFieldName;
			return cur;
		}
	}
}
