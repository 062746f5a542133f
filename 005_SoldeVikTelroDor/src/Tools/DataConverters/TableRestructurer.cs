/*
 * Copies rows from a display table into a newly created target table, reshaping each row through a
 * field mapping. PrepareExecution creates the target table before iteration starts, and each input
 * row goes to a TableRestructureOperator, which fills a row buffer slot by slot and inserts it.
 * FieldMapping must be set before the operator is built, since its constructor reads the mapping,
 * target table and current row.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

using System;

using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Tools.DataConverters
{
	public class TableRestructurer :
		RowIterator<SelectionInputCursorCreator>
	{
		public TableRestructurer(IDisplayTable attributeTable,
			bool skipEmptyLayers, bool useSelection, QueryFilter filter)
			: base(attributeTable, skipEmptyLayers, filter)
		{
			this.UseSelection = useSelection;
		}

		public FieldDescription[] FieldMapping { get; set; }

		public Row CurrentRow { get; set; }

		protected override void PrepareExecution(ICancelTracker tracker)
		{
			this.CreateNewTable(this.Filter);
		}

		protected override RowIterator<SelectionInputCursorCreator>
			.IRowIterateOperator MakeOperator(RowCursor inputCursor)
		{
			return new TableRestructureOperator(this);
		}

		public class TableRestructureOperator : RowIterateOperator
		{
			protected const int FlushThreshold = 100;

			protected FieldDescription[] _fieldMapping;
			protected int _geometryFieldIndex;
			protected SpatialReference _spatialReference;
			private Row _currentRow;
			protected long _processedRows;

			protected readonly bool _copyGeometry;
			protected readonly bool _projectGeometry;
			

			public TableRestructureOperator(TableRestructurer converter)
				: base(converter)
			{
				this._fieldMapping = converter.FieldMapping;
				this._spatialReference = converter.TargetTable.SpatialReference;
				this._currentRow = converter.CurrentRow;
				this._geometryFieldIndex = this.RowBuffer.FindField(this.GeometryField);
				// Shapes are copied via GetShape only when the geometry slot lies within the
				// mapping and maps to a source index; with a geometry index of 2, mapping[2].Index
				// = 5 sets the flag, while -1 leaves it false.
				this._copyGeometry =
					0 <= this._geometryFieldIndex
					&& this._geometryFieldIndex < this._fieldMapping.Length
					&& this._fieldMapping[this._geometryFieldIndex].Index >= 0;
				// Projection happens only when the target spatial reference is known.
				this._projectGeometry = !this._spatialReference.IsUnknown;
			}

			protected override void DoOperate(Row row, ICancelTracker tracker)
			{
				Feature feature = row as Feature;
				// Rows that are not features are skipped and insert nothing.
				if (feature == null)
				{
					return;
				}

				this._currentRow = feature;

				if (this._copyGeometry)
				{
					Geometry geometry = feature.GetShape();
					if (geometry != null)
					{
						geometry = this.TopologicalTransform(geometry);
						// A null result from TopologicalTransform drops the whole feature, so an
						// override can filter features out.
						if (geometry == null)
						{
							return;
						}

						if (this._projectGeometry)
						{
							geometry = geometry.Project<Geometry>(this._spatialReference);
						}
					}

					// A feature without a shape still writes null to the buffer.
					this.SetShape(geometry);
				}

				for (int i = 0; i < this._fieldMapping.Length; i++)
				{
					// A negative Index means no source field, so the target slot gets its
					// DefaultValue.
					if (this._fieldMapping[i].Index >= 0)
					{
						try
						{
							object value = row[this._fieldMapping[i].Index];
							// When _copyGeometry is set, the shape was already written above, and
							// the raw value here is ignored.
							if (i == this._geometryFieldIndex)
							{
								if (!this._copyGeometry)
								{
									this.SetShape(value as Geometry);
								}
							}
							else
							{
								this.SetValue(i, value);
							}
						}
						catch
						{
							if (i == this._geometryFieldIndex)
							{
								if (!this._copyGeometry)
								{
									this.SetShape(null);
								}
							}
							else
							{
								this.SetValue(i, this._fieldMapping[i].DefaultValue);
							}
						}
					}
					else
					{
						this.SetValue(i, this._fieldMapping[i].DefaultValue);
					}
				}

				this._processedRows++;
				// The same buffer is reused for every insert, and each mapped slot is rewritten in
				// the loop above first.
				this.Converter.TargetTable.CreateRow(this.RowBuffer);
			}

			protected override void DoFinish(ICancelTracker tracker)
			{
				// The counter restarts for the next run.
				this._processedRows = 0;
			}

			protected override string DoDescription(long count)
			{
				return string.Format(Strings.MsgTableRestructureOperatorDescription, count);
			}

			/// <summary>
			/// Override hook for subclasses; the default returns the geometry unchanged.
			/// </summary>
			protected virtual Geometry TopologicalTransform(Geometry geometry)
			{
				return geometry;
			}
		}
	}
}
