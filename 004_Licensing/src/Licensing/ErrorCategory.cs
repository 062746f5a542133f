/*
 * Byte-sized category codes from 0 to 16. Int32 and Int32Alt are distinct codes.
 */
namespace Licensing
{
    internal enum ErrorCategory : byte
    {
        Int32 = 0,

        TypeSpec = 1,

        Int32Alt = 2,

        Int64 = 3,

        Field = 4,

        /// <summary>
        /// None is 5, not zero, so a zero default reads as Int32 and not as None.
        /// </summary>
        None = 5,

        Double = 6,

        Method = 7,

        Token = 8,

        Array2 = 9,

        Body = 10,

        Signature = 11,

        Int16 = 12,

        UInt8 = 13,

        SByte = 14,

        Single = 15,

        Int8 = 16
    }
}
