/*
 * Counts rows whose field value is present but has an empty string form; null and DBNull values
 * are skipped, and Value follows the count.
 */
using System;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal sealed class NonNullCounter : FieldAccumulator {
	private int count;

	public NonNullCounter(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
		Value = 0;
	}

	public override void Accumulate(Row row)
	{
		object value = row[SourceIndex];
		if (value == null || value is DBNull)
		{
			return;
		}
		if (value.ToString().Length == 0)
		{
			count++;
			Value = count;
		}
	}

	public override void Reset()
	{
		Value = count = 0;
	}
}
