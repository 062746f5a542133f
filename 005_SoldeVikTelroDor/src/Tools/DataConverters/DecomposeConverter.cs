/*
 * Turns each input row into zero or more output rows. DoOperate runs PreprocessRow, then calls
 * ProcessRow repeatedly, writing OutputBuffer to the output table after every true result, and
 * finally runs PostprocessRow. Subclasses supply these hooks, and PrepareOperation supplies the
 * operator that PrepareExecution installs. When IdFieldName names an editable output field, each
 * created row gets a source id: the input ObjectID if the input table has one, otherwise a running
 * counter.
 */
using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.Data;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ArcGIS.Desktop.Layouts;
using SoldeVik.TelroDor.Core;


namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public abstract class DecomposeConverter : ProcessingConverterWith<SelectionInputCursorCreator>
	{
		private string m_idFieldName;
		private List<int> m_fieldMapping;
		public FeatureClass OutputFeatureClass
		{
			get => OutputTable as FeatureClass;
			set => OutputTable = value;
		}
		public string IdFieldName { get => m_idFieldName; set => m_idFieldName = value; }
		public List<int> FieldMapping { get => m_fieldMapping; set => m_fieldMapping = value; }

		protected DecomposeConverter(IDisplayTable attribTable, bool useSelection, QueryFilter filter)
			: base(attribTable, false, filter)
		{
			Creator.UseSelection = useSelection;
		}

		protected override void PrepareExecution(ICancelTracker tracker)
		{
			Operator = PrepareOperation();
		}

		public class DecomposeOperator : ProcessingOperator
		{
			private readonly bool m_useObjectId;
			/// <summary>
			/// -1 means no source id is written; it changes only when IdFieldName resolves to an
			/// editable output field.
			/// </summary>
			private readonly int m_sourceIdIndex = -1;

			private long m_sourceId;
			///////////////////////////////////////////////////////////////////////////////////////

			protected DecomposeOperator(DecomposeConverter dc) : base(dc)
			{
				if (!string.IsNullOrEmpty(dc.IdFieldName))
				{
					m_sourceIdIndex = dc.OutputTable.GetDefinition().FindField(dc.IdFieldName);
					if (m_sourceIdIndex >= 0)
					{
						// The index found in the output table definition is also used to look up
						// the field in OutputBuffer.
						if (OutputBuffer.GetFields()[m_sourceIdIndex].IsEditable)
						{
							m_useObjectId = dc.InputTable.GetDefinition().HasObjectID();
						}
						else
						{
							// A read-only id field turns off stamping entirely rather than failing
							// on write.
							m_sourceIdIndex = -1;
						}
					}
				}
			}

			protected override void DoOperate(Row row, ICancelTracker tracker)
			{
				UpdateSourceId(row);
				PreprocessRow(row, tracker);

				// Each true result means OutputBuffer holds one finished row; an override must
				// eventually return false or this loop never ends.
				while (ProcessRow(row, tracker))
				{
					if (m_sourceIdIndex >= 0)
					{
						// The id is written after ProcessRow fills the buffer, just before
						// CreateRow, so every row split from the same input carries the same id.
						OutputBuffer[m_sourceIdIndex] = m_sourceId;
					}
					Converter.OutputTable.CreateRow(OutputBuffer);
				}

				PostprocessRow(row, tracker);
			}

			protected override string DoDescription(long count)
			{
				return string.Format(Intern.Format_DecomposedFeatures, count);
			}

			protected virtual void PreprocessRow(Row row, ICancelTracker tracker)
			{
				// default: do nothing
			}

			protected virtual bool ProcessRow(Row row, ICancelTracker tracker)
			{
				// default: do not process
				return false;
			}

			protected virtual void PostprocessRow(Row row, ICancelTracker tracker)
			{
				// default: do nothing
			}

			protected void FillAttributes(IList<int> fieldMapping, Row row)
			{
				// Without an output buffer there is nowhere to copy attributes, so the call does
				// nothing.
				if (OutputBuffer == null) return;
				TransferAttributes(OutputBuffer, fieldMapping, row, MaxFieldLength);
			}

			private void UpdateSourceId(Row row)
			{
				if (m_useObjectId)
				{
					m_sourceId = row.GetObjectID();
					return;
				}

				// Without ObjectIDs the counter starts at 0 and is incremented before use, so
				// input rows get ids 1, 2, 3 in processing order.
				m_sourceId++;
			}
		}
	}
}
