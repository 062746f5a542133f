/*
 * Abstract accumulator that subclasses feed one row at a time through Add to build Value, tied to
 * one input and one output index.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public abstract class Aggregator
	{
		public int InputRowIndex { get; private set; }
		public int OutputRowIndex { get; private set; }
		public object Value { get; protected set; }

		protected Aggregator(int inputIndex, int outputIndex)
		{
			InputRowIndex = inputIndex;
			OutputRowIndex = outputIndex;
		}

		public abstract void Add(Row row);

		public virtual void Reset()
		{
			// Clearing Value lets the same instance start a fresh group.
			Value = null;
		}
	}
}
