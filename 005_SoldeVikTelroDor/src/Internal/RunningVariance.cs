/*
 * Keeps the sample variance of a numeric field from a running sum and sum of squares, skipping
 * null and DBNull values.
 */
using System;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal class RunningVariance : FieldAccumulator {
	private int count;

	private double sum;

	private double sumOfSquares;

	public RunningVariance(int fieldIndex, int resultIndex) : base(fieldIndex, resultIndex) {
	}

	public override void Accumulate(Row row)
	{
		object value = row[SourceIndex];
		if (value == null || value is DBNull)
		{
			return;
		}
		double num = Convert.ToDouble(value);
		sum += num;
		sumOfSquares += num * num;
		if (count > 0)
		{
			// count still excludes this row, so this is (sumOfSquares - sum²/n)/(n-1); for values
			// 2 and 4 it is (20 - 36/2)/1 = 2. A single value leaves Value as it was.
			Value = (sumOfSquares - sum * sum / (count + 1)) / count;
		}
		count++;
	}

	public override void Reset()
	{
		base.Reset();
		count = 0;
		sum = 0d;
		sumOfSquares = 0d;
	}
}
