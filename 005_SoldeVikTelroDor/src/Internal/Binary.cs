/*
 * Contracts for binary persistence with BinaryWriter and BinaryReader, plus enums that give
 * numeric codes to field types, value kinds and markers.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IBinarySerializable
	{
		void Write(BinaryWriter writer);
		/// <summary>
		/// Read and ReadContent take a version number, so an implementation can change how it reads
		/// based on that number; ReadHeader and ReadFooter take no version.
		/// </summary>
		void Read(BinaryReader reader, int version);
		void ReadContent(BinaryReader reader, int version);
		void ReadHeader(BinaryReader reader);
		void ReadFooter(BinaryReader reader);
	}

	internal interface IBinaryFlagReader
	{
		void Read(BinaryReader reader, bool flag);
	}

	internal interface IBinaryCodec<T>
	{
		void Write(BinaryWriter writer, T value);
		T Read(BinaryReader reader);
	}

	internal enum FieldTypeCode
	{
		SmallInteger = 0,
		Integer = 1,
		Single = 2,
		Double = 3,
		String = 4,
		Date = 5,
		OID = 6,
		Geometry = 7,
		Blob = 8,
		Raster = 9,
		GUID = 10,
		GlobalID = 11,
		XML = 12,
		BigInteger = 13,
		DateOnly = 14,
	}

	internal enum ValueKindCode
	{
		Null = 0,
		Boolean = 1,
		Integer = 2,
		Long = 3,
		Double = 4,
		String = 5,
		DateTime = 6,
		Binary = 7,
	}

	internal enum MarkerCode
	{
		None = 0,
	}
}
