/*
 * Collects small plugin helpers and data types: a formatter that builds an error label for a
 * GpxLink and copies two substrings of a status text into it, spatial-relationship dispatch and
 * repeat removal for sequences, a record that writes and reads two strings after its base state,
 * and exception and holder types for activation and license data. TryParse writes to the link and
 * then compares its two texts. RecordBase's ReadFrom must consume fields in the same order WriteTo
 * produced them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ObriNo.Licensing.Core;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{

	internal sealed class SegmentFormatter : SegmentFormatterBase<GpxLink>, ISegmentFormatter
	{

		/// <summary>
		/// The parenthesised item is the value read from the link unless
		/// TableNameValidator.IsNullOrEmpty flags it, in which case the extracted text is repeated
		/// there.
		/// </summary>
		public override string Format(GpxLink link)
		{
			string text = TextExtractor.Extract(link);
			string text2 = ValueReader.Read(link);
			string itemText = TableNameValidator.IsNullOrEmpty(text2) ? text : text2;
			return $"{text}: Error reading field value + ({itemText})";
		}

		/// <summary>
		/// Returns false without touching the link unless the value matches the status marker; once
		/// it matches, the result is true even if both extractions below fail.
		/// </summary>
		public override bool TryParse(GpxLink link, string value)
		{
			bool flag = TextMatcher.Matches(value, "NO_TRIMBLE_GPS_STATUS=OK");
			if (!flag)
			{
				return false;
			}
			try
			{
				// Each extraction takes the text from a start marker's index plus a fixed offset
				// up to the next end marker after that point; any exception is swallowed, so the
				// second extraction still runs.
				int start = LengthHelper.IndexOf(value, StringDecryptor.DecryptString("", 62916)) + 6;
				int end = IndexOfHelper.IndexOf(value, StringDecryptor.DecryptString("", 59657), start);
				SegmentAppender.Append(link, SubstringHelper.Substring(value, start, end - start));
			}
			catch
			{
			}
			try
			{
				int start = LengthHelper.IndexOf(value, StringDecryptor.DecryptString("", 63520)) + 2;
				int end = IndexOfHelper.IndexOf(value, StringDecryptor.DecryptString("", 57655), start);
				SegmentWriter.Write(link, SubstringHelper.Substring(value, start, end - start));
			}
			catch
			{
			}
			// When the extracted text and the read value end up equal, the written value is reset
			// to null, so the link does not hold the same text twice.
			if (TextComparer.AreEqual(TextExtractor.Extract(link), ValueReader.Read(link)))
			{
				SegmentWriter.Write(link, null);
			}
			return true;
		}

		public SegmentFormatter()
		{
		}

	}
}
namespace SoldeVik.TelroDor.Plugin
{
	public static class Utilities
	{
		public static bool HasRelationship(this IGeometryEngine engine, Geometry geometry1, Geometry geometry2, SpatialRelationship relationship)
		{
			// Intersects and IndexIntersects evaluate the geometries as given, while
			// EnvelopeIntersects first passes both through GeometryConverter.Convert. Any
			// relationship without a case returns false.
			switch (relationship)
			{
			case SpatialRelationship.Intersects:
				return IntersectsHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.IndexIntersects:
				return IntersectsHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.EnvelopeIntersects:
				return IntersectsHelper.Evaluate(engine, GeometryConverter.Convert(geometry1), GeometryConverter.Convert(geometry2));
			case SpatialRelationship.Contains:
				return WithinHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.Crosses:
				return TouchesHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.Overlaps:
				return CrossesHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.Touches:
				return OverlapsHelper.Evaluate(engine, geometry1, geometry2);
			case SpatialRelationship.Within:
				return ContainsHelper.Evaluate(engine, geometry1, geometry2);
			default:
				return false;
			}
		}
		/// <summary>
		/// Skips an element only when it equals the last element yielded, so [1, 1, 2, 2, 1]
		/// becomes [1, 2, 1] and non-adjacent duplicates stay. The iterator is lazy: source is
		/// enumerated only when the result is. An empty source yields nothing. With no equals
		/// given, EqualityComparer&lt;T&gt;.Default is used.
		/// </summary>
		public static IEnumerable<T> RemoveSequentialRepeats<T>(this IEnumerable<T> source, Func<T, T, bool> equals = null)
		{
			using (IEnumerator<T> enumerator = source.GetEnumerator())
			{
				if (!enumerator.MoveNext())
				{
					yield break;
				}
				if (equals == null)
				{
					equals = EqualityComparer<T>.Default.Equals;
				}
				T previous = enumerator.Current;
				yield return previous;
				while (enumerator.MoveNext())
				{
					if (equals(enumerator.Current, previous))
					{
						continue;
					}
					previous = enumerator.Current;
					yield return previous;
				}
			}
		}
	}
}
namespace SoldeVik.TelroDor.Internal
{

	/// <summary>
	/// Extends PersistedState with two text fields; the named constructors pass the name, and the
	/// index if given, to the base and store the value through FieldSetter.
	/// </summary>
	internal sealed class RecordBase : PersistedState
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string primaryText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string secondaryText;

		public string PrimaryText
		{
			get
			{
				return primaryText;
			}
			set
			{
				primaryText = value;
			}
		}

		public string SecondaryText
		{
			get
			{
				return secondaryText;
			}
			set
			{
				secondaryText = value;
			}
		}

		public RecordBase()
		{
		}

		public RecordBase(string name, string value)
			: base(name)
		{
			FieldSetter.Set(this, value);
		}

		public RecordBase(string name, int index, string value)
			: base(name, index)
		{
			FieldSetter.Set(this, value);
		}

		/// <summary>
		/// Writes base state first, then one string, then a second string only when
		/// RecordCounter.Count is positive; ReadFrom mirrors exactly this order.
		/// </summary>
		protected internal override void WriteTo(BinaryWriter writer)
		{
			base.WriteTo(writer);
			BinaryWriteHelper.Write(writer, RecordNameProvider.Get(this));
			bool flag = RecordCounter.Count(this) > 0;
			if (flag)
			{
				BinaryWriteHelper.Write(writer, RecordSerializer.Get(this));
			}
		}

		protected internal override void ReadFrom(BinaryReader reader)
		{
			base.ReadFrom(reader);
			FieldSetter.Set(this, BinaryReadHelper.Read(reader));
			// The count is checked after the first string is restored, so it must give the same
			// answer as at write time, or the reader consumes one string too many or too few.
			bool flag = RecordCounter.Count(this) > 0;
			if (flag)
			{
				FieldAssigner.Assign(this, BinaryReadHelper.Read(reader));
			}
		}
	}
	/// <summary>
	/// Carries the ActivationError behind the failure; the public constructor uses the error's enum
	/// name as the message text.
	/// </summary>
	internal sealed class LicenseException : Exception
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ActivationError activationCode;

		public ActivationError ActivationCode
		{
			get
			{
				return activationCode;
			}
			private set
			{
				activationCode = value;
			}
		}

		internal LicenseException(string message, ActivationError error)
			: base(message)
		{
			ActivationCode = error;
		}

		public LicenseException(ActivationError error)
			: this(error.ToString(), error)
		{
		}
	}
	/// <summary>
	/// Parameterless exception with no message or extra data.
	/// </summary>
	internal sealed class AbortException : Exception
	{

		public AbortException()
		{
		}
	}
	/// <summary>
	/// Pairs an activation status code with a byte array payload; both are freely settable and
	/// nothing here ties one to the other.
	/// </summary>
	public sealed class ActivationResult
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ActivationError status;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] payload;

		public ActivationError Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public byte[] Payload
		{
			get
			{
				return payload;
			}
			set
			{
				payload = value;
			}
		}

		public ActivationResult()
		{
		}
	}
	/// <summary>
	/// Plain settable container for license fields; no validation or relation between them, such as
	/// between Seats and IsTrial, is enforced here.
	/// </summary>
	public sealed class LicenseDetails
	{

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string productId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string customerName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private LicenseCertificate certificate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int seats;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string expiryText;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string edition;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isTrial;

		public string ProductId
		{
			get
			{
				return productId;
			}
			set
			{
				productId = value;
			}
		}

		public string CustomerName
		{
			get
			{
				return customerName;
			}
			set
			{
				customerName = value;
			}
		}

		public LicenseCertificate Certificate
		{
			get
			{
				return certificate;
			}
			set
			{
				certificate = value;
			}
		}

		public int Seats
		{
			get
			{
				return seats;
			}
			set
			{
				seats = value;
			}
		}

		public string ExpiryText
		{
			get
			{
				return expiryText;
			}
			set
			{
				expiryText = value;
			}
		}

		public string Edition
		{
			get
			{
				return edition;
			}
			set
			{
				edition = value;
			}
		}

		public bool IsTrial
		{
			get
			{
				return isTrial;
			}
			set
			{
				isTrial = value;
			}
		}

		public LicenseDetails()
		{
		}
	}
}
