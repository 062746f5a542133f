/*
 * Tracks the spread of a numeric field as maximum minus minimum, passing each row to an inner
 * minimum and an inner maximum accumulator on the same indices.
 */
using System;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PairDifference : FieldAccumulator {
	private readonly MinimumAccumulator minimum;

	private readonly MaximumAccumulator maximum;

	public PairDifference(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
		minimum = new MinimumAccumulator(fieldIndex, resultIndex);
		maximum = new MaximumAccumulator(fieldIndex, resultIndex);
	}

	public override void Accumulate(Row row)
	{
		minimum.Accumulate(row);
		maximum.Accumulate(row);
		object max = maximum.Value;
		object min = minimum.Value;
		// Value stays unchanged until both extremes hold a value; for rows 3 then 10 it becomes 10
		// - 3 = 7.
		if (min == null || min is DBNull)
		{
			return;
		}
		if (max == null || max is DBNull)
		{
			return;
		}
		Value = Convert.ToDouble(max) - Convert.ToDouble(min);
	}

	public override void Reset()
	{
		base.Reset();
		minimum.Reset();
		maximum.Reset();
	}
}
