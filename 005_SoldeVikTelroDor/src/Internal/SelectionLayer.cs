using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Writes the alignment of the features of a layer with the features of other layers into attribute fields.
	/// </summary>
	internal sealed class SelectionLayer : FeatureOperation
	{
		readonly ExportOptions options;
		readonly IReadOnlyList<FeatureSource> targetLayers;
		readonly FieldMap fieldMap;
		readonly FeatureSource inputSource;
		readonly bool useSelection;

		AttributeWriter? writer;
		PolygonAligner? aligner;

		public SelectionLayer (FeatureSource layer, IReadOnlyList<FeatureSource> layers, FieldMap output, ExportOptions exportOptions, bool useInputSelection)
			: base (layer, useInputSelection)
		{
			inputSource = layer;
			useSelection = useInputSelection;
			fieldMap = output;
			targetLayers = layers;
			options = exportOptions;
		}

		/// <summary>
		/// Gets a value indicating whether the attribute writer had to shorten a value to fit its field.
		/// </summary>
		/// <value>
		///   <c>true</c> if a value was shortened; otherwise, <c>false</c>.
		/// </value>
		public bool HasAttributeWriter => writer is not null && writer.HasWritten;

		/// <summary>
		/// Creates the processor that writes the attributes.
		/// </summary>
		/// <param name="tracker">The tracker.</param>
		protected override FeatureProcessor CreateProcessor (SoldeVik.TelroDor.Core.ICancelTracker tracker)
		{
			MeasurementSettings settings = new ()
			{
				UseInputSelection = useSelection,
				SearchRadius = options.Tolerance,
				SearchRadiusUnits = Units.Meters,
				IncludeLocations = options.AddXField || options.AddYField,
				MeasureAlongLine = options.AddDistanceAlong || options.AddLineSide,
				CalculateAngle = options.AddAngle,
				DistanceUnits = options.DistanceUnits,
				MeasurementMode = options.MeasurementType
			};

			aligner = new PolygonAligner (inputSource, targetLayers, settings);

			writer = new AttributeWriter (this, options, fieldMap, aligner);

			return writer;
		}

		/// <summary>
		/// Creates the worker that clears the output fields of the features outside the selection.
		/// </summary>
		/// <param name="queryResults">The query results. Not 'using'.</param>
		protected override RowProcessor CreateItem (RowCursor queryResults) => new SelectionRowProcessor (Processor, GetSelection (), fieldMap);

		/// <summary>
		/// Gets the features of the layer that are not in the layer's current selection.
		/// </summary>
		/// <returns>A <see cref="Selection" />, or <see langword="null" /> when the selection is not used or empty.</returns>
		Selection? GetSelection ()
		{
			if (!useSelection)
				return null;

			using Selection selection = inputSource.FeatureLayer.GetSelection ();

			if (selection.GetCount () is 0)
				return null;

			FeatureClass layerFC = FeatureClass;

			using var definingSelection = layerFC.Select (null, SelectionType.ObjectID, SelectionOption.Normal);

			QueryFilter whereSelected = new () { ObjectIDs = selection.GetObjectIDs () };

			using var layerSelectionFilteredByMapSelection = layerFC.Select (whereSelected, SelectionType.ObjectID, SelectionOption.Normal);

			return definingSelection.Combine (layerSelectionFilteredByMapSelection, SetOperation.Difference);
		}

		sealed class AttributeWriter : FeatureProcessor
		{
			readonly ExportOptions options;
			readonly FieldMap fieldMap;
			readonly PolygonAligner aligner;

			/// <summary>
			/// Initializes a new instance of the <see cref="AttributeWriter" /> class.
			/// </summary>
			public AttributeWriter (FeatureOperation batch, ExportOptions exportOptions, FieldMap output, PolygonAligner polygonAligner)
				: base (batch)
			{
				options = exportOptions;
				fieldMap = output;
				aligner = polygonAligner;
			}

			/// <summary>
			/// Gets a value indicating whether a text value was shortened to fit its field.
			/// </summary>
			public bool HasWritten { get; private set; }

			/// <summary>
			/// Implementation of base virtual method to process a row of records.
			/// </summary>
			/// <param name="r">The r.</param>
			/// <param name="recordNumber">The record number.</param>
			/// <param name="geometry">The geometry.</param>
			protected override void ApplyGeometry (Feature r, int recordNumber, Geometry geometry)
			{
				var points = aligner.FindNearbyPoints (r, 1);

				if (points.Count is 0)
				{
					FieldDefaults.CopyFieldValues (r, fieldMap);

					r.Store ();

					return;
				}

				var nearest = points[0];

				if (options.ShowDistance)
					WriteValue (r, fieldMap.LengthField, nearest.Distance);

				if (options.AddLineSide)
					WriteValue (r, fieldMap.NoteField, nearest.Side == LeftOrRightSide.RightSide ? 1 : 0);

				if (options.AddAngle)
					WriteValue (r, fieldMap.Angle, nearest.Angle);

				if (options.ShowFid)
					WriteValue (r, fieldMap.IdField, nearest.ObjectId);

				if (options.ShowDatasetPath)
					WriteValue (r, fieldMap.DatasetPath, nearest.DatasetPath, trimSuffix: false);

				if (options.AddXField)
					WriteValue (r, fieldMap.XField, nearest.TargetLocation.X);

				if (options.AddYField)
					WriteValue (r, fieldMap.YField, nearest.TargetLocation.Y);

				if (options.AddDistanceAlong)
					WriteValue (r, fieldMap.ShapeField, nearest.Offset);

				r.Store ();
			}

			/// <summary>
			/// Puts the value into the field of the row, converting it to text for text fields.
			/// </summary>
			void WriteValue (Row row, Field destinationField, object? value, bool trimSuffix = true)
			{
				object? formattedValue = value;

				if (destinationField.FieldType == FieldType.String)
				{
					CultureInfo culture = CultureInfo.InvariantCulture;

					string text = Convert.ToString (value, culture) ?? string.Empty;

					formattedValue = text;

					int excess = text.Length - destinationField.Length;

					if (excess > 0)
					{
						text = text[..destinationField.Length];

						formattedValue = text;

						HasWritten = true;
					}

					string suffix = culture.NumberFormat.NumberDecimalSeparator;

					if (trimSuffix && text.EndsWith (suffix))
						formattedValue = text[..^suffix.Length];
				}

				row[destinationField.Name] = formattedValue;
			}
		}

		sealed class SelectionRowProcessor : FeatureRowWorker
		{
			readonly Selection? selection;
			readonly FieldMap fieldMap;

			/// <summary>
			/// Initializes a new instance of the <see cref="SelectionRowProcessor" /> class.
			/// </summary>
			public SelectionRowProcessor (FeatureProcessor provider, Selection? rows, FieldMap output)
				: base (provider)
			{
				selection = rows;
				fieldMap = output;
			}

			/// <summary>
			/// Clears the output fields of every row in the selection and stores the rows.
			/// </summary>
			protected override void Initialize (SoldeVik.TelroDor.Core.ICancelTracker tracker)
			{
				if (selection is null || selection.GetCount () <= 0)
					return;

				tracker.ThrowIfCancellationRequested ();

				using RowCursor cursor = selection.Search (new QueryFilter (), false);

				tracker.ThrowIfCancellationRequested ();

				while (cursor.MoveNext ())
				{
					using var f = cursor.Current;

					FieldDefaults.CopyFieldValues (f, fieldMap);

					f.Store ();

					tracker.ThrowIfCancellationRequested ();

					tracker.Step ();
				}

				tracker.ThrowIfCancellationRequested ();
			}
		}
	}
}
