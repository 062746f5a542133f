/*
 * Base for queries whose target is a feature class, held in the inherited Target and read through
 * FeatureClass. Before rows are processed, ObjectIds is filled once per query with a source field
 * index for each target field. Each nested RowProcessor then runs pre, repeat and post hooks per
 * source row. FillAttributes passes ObjectIds-style index lists to the RowBuffer extension that
 * copies the values.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal abstract class FeatureQueryBase : CursorQueryBase<FeatureQuery>
{
	public FeatureClass FeatureClass
	{
		get
		{
			return base.Target as FeatureClass;
		}
		set
		{
			base.Target = value;
		}
	}

	/// <summary>
	/// One entry per target field, in target field order, each holding a source field index or -1.
	/// A list that is already set is kept as is.
	/// </summary>
	public List<int> ObjectIds { get; set; }

	protected FeatureQueryBase(DataSource container, bool isRunable, QueryFilter? filter)
		: base(container, isRunable, false, filter)
	{
	}

	protected override void BeforeProcess(ICancelTracker trackr)
	{
		LoadPolygons(GetTarget());
	}

	/// <summary>
	/// Without the field map of the caller, maps each target field to the source field of the same name.
	/// </summary>
	private void LoadPolygons(Table target)
	{
		// OID fields get -1 so that FillAttributes skips them. For target fields [OBJECTID, NAME],
		// where NAME is found at index 2, the list is [-1, 2].
		ObjectIds ??= target.GetDefinition().GetFields()
			.Select(field => field.FieldType == FieldType.OID ? -1 : Layer.FindField(field.Name))
			.ToList();
	}

	public class RowProcessor : ProcessorContracts.RowProcessorBase
	{
		protected RowProcessor(FeatureQueryBase container)
			: base(container)
		{
		}

		protected override void ProcessRow(Row feat, ICancelTracker trackr)
		{
			PreProcessRow(feat, trackr);
			// Inserts one new row each time the hook returns true. The loop ends only when
			// ShouldProcessRow returns false, so an override must change its answer at some point.
			while (ShouldProcessRow(feat, trackr))
			{
				Row row = InsertRow();
			}
			PostProcessRow(feat, trackr);
		}

		protected override string DoDescription(long i)
		{
			return string.Format("Feature {0}", i);
		}

		protected virtual void PreProcessRow(Row r, ICancelTracker trackr)
		{
		}

		protected virtual bool ShouldProcessRow(Row buf, ICancelTracker trackr)
		{
			// By default no rows are inserted, so only the pre and post hooks run.
			return false;
		}

		protected virtual void PostProcessRow(Row r, ICancelTracker trackr)
		{
		}

		protected void FillAttributes(IList<int> indexes, Row row)
		{
			RowBuffer val = Buffer;
			// With no current buffer, nothing is copied.
			if (val != null)
			{
				val.FillAttributes(indexes, row, Fields);
			}
		}
	}
}
