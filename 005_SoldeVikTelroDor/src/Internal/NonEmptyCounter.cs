/*
 * Counts rows whose field value is not null or DBNull and whose string form is not empty; Value is
 * kept equal to the running count.
 */
using System;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal sealed class NonEmptyCounter : FieldAccumulator {
	private int count;

	public NonEmptyCounter(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
		Value = 0;
	}

	public override void Accumulate(Row row)
	{
		object value = row[SourceIndex];
		if (value != null && !(value is DBNull) && value.ToString().Length != 0)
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
