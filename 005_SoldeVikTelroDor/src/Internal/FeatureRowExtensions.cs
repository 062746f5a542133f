/*
 * Writes values into a RowBuffer without letting field-level failures stop a batch. PutGeometry
 * and PutValue catch and log geodatabase errors, or ignore some of them, instead of throwing.
 * FillAttributes copies a source row into the buffer through an index map, uses PutValue for each
 * plain value and leaves geometry to PutGeometry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Geometry.Exceptions;

namespace SoldeVik.TelroDor.Internal;

internal static class FeatureRowExtensions
{
	public static void PutGeometry(this RowBuffer buf, Geometry geoIn, string geometryFieldName, ProcessorContracts.GeometryConverter converter)
	{
		if (buf == null)
		{
			throw new ArgumentNullException("buf");
		}
		// The field is cleared first, so a null input or a failed write leaves null rather than an
		// old shape.
		buf[geometryFieldName] = null;
		if (geoIn == null)
		{
			return;
		}

		Geometry geo = geoIn;
		try
		{
			// A converter that returns null, or throws a logged GeometryObjectException, leaves
			// the unconverted geometry to be written.
			geo = converter?.Invoke(geo, true) ?? geo;
		}
		catch (GeometryObjectException ex)
		{
			SingletonHolder0275.LogException(ex);
		}
		try
		{
			buf[geometryFieldName] = geo;
		}
		catch (GeodatabaseGeometryException ex2)
		{
			SingletonHolder0275.LogException(ex2);
		}
		catch (GeodatabaseException ex3)
		{
			SingletonHolder0275.LogException(ex3);
		}
	}

	public static void PutValue(this RowBuffer buf, int fieldindex, object? value, IReadOnlyList<Field> fields)
	{
		if (buf == null)
		{
			throw new ArgumentNullException("buf");
		}
		try
		{
			Field field = fields[fieldindex];
			// Read-only fields are skipped silently.
			if (!field.IsEditable)
			{
				return;
			}
			// Null or DBNull for a non-nullable field becomes the field default. If that is also
			// empty, a zero value for the field type is used, for example 0 for Integer or
			// string.Empty for String.
			if (!field.IsNullable && value is null or DBNull)
			{
				object obj = field.GetDefaultValue(null);
				if (obj is null or DBNull)
				{
					obj = GetValueFromSchema(field.FieldType);
				}
				value = obj;
			}
			buf[fieldindex] = value;
		}
		catch (GeodatabaseFieldException val)
		{
			// Three specific COM error codes are ignored. Any other field exception, or one
			// without a COM inner exception, is rethrown.
			int? num = (val.InnerException as COMException)?.ErrorCode;
			if (num.HasValue)
			{
				switch (num.Value)
				{
				case -2147219882:
				case -2147219880:
				case -2147219879:
					return;
				}
			}
			throw;
		}
	}

	private static object GetValueFromSchema(FieldType fieldType)
	{
		return fieldType switch
		{
			FieldType.SmallInteger => (short)0, 
			FieldType.Integer => 0, 
			FieldType.Single => 0f, 
			FieldType.Double => 0.0, 
			FieldType.String => string.Empty, 
			FieldType.Date => DateTime.MinValue, 
			FieldType.BigInteger => 0L, 
			FieldType.DateOnly => default(DateOnly), 
			FieldType.TimeOnly => default(TimeOnly), 
			FieldType.TimestampOffset => default(DateTimeOffset), 
			_ => null, 
		};
	}

	public static void FillAttributes(this RowBuffer buf, IList<int> indexes, Row row, IReadOnlyList<Field> fields)
	{
		if (indexes == null)
		{
			return;
		}
		for (int i = 0; i < indexes.Count; i++)
		{
			int num = indexes[i];
			// The position in indexes is the target field and the value is the source field. For
			// [-1, 3], target 0 is skipped and target 1 gets row[3].
			if (num < 0)
			{
				continue;
			}
			// A null row writes DBNull to every mapped field, which PutValue turns into defaults
			// for non-nullable fields.
			object value = ((row == null) ? DBNull.Value : row[num]);
			if (!(value is Geometry))
			{
				buf.PutValue(i, value, fields);
			}
		}
	}
}
