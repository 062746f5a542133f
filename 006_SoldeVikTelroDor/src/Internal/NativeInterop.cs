/*
 * Converts managed values to raw memory blocks for a native boundary and reads such blocks back.
 * The To methods build fixed layouts: a byte string with a trailing terminator byte, a byte array
 * after a 4-byte length, or a variant holding a 4-byte type tag followed by its payload at offset
 * spg(). The From methods read the same layouts, and most of them pass the pointer to
 * SingletonHolder3472.sqc in a finally block, so this happens even when reading throws.
 * FromNativeArray walks a chain of records whose first pointer-sized field links to the next
 * record.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    public static class NativeInterop
    {
        public static IntPtr ToNativeUtf8(string value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }
            // The block is one byte larger than the encoded bytes so a terminator fits; a 5-byte
            // encoding gets a 6-byte block with offset 5 as the last byte.
            var arr = SingletonHolder2492.sio(EncodingProvider.nkx(), value);
            var p = IntPtr.Zero;
            p = SingletonHolder3302.sou(SingletonHolder0722.rux(), arr.Length + 1);
            // Writes zero at offset arr.Length, the byte FromNativeUtf8 stops at when it measures
            // the string.
            SingletonHolder3322.soy(p, arr.Length, 0);
            SingletonHolder3312.sow(arr, 0, p, arr.Length);
            return p;
        }
        public static IntPtr ToNativeByteArray(byte[] value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }
            // Layout is a 4-byte length followed by the raw bytes, so a 3-byte array needs 7
            // bytes; FromNativeByteArray reads this length back from offset 0.
            var p = SingletonHolder3302.sou(SingletonHolder0722.rux(), 4 + value.Length);
            SingletonHolder3332.spa(p, value.Length);
            SingletonHolder3312.sow(value, 0, SingletonHolder3342.spc(p, 4), value.Length);
            return p;
        }
        public static IntPtr ToNativeObjectHandle<T>(T value) where T : class
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }
            // The value goes through an `as CachedHandle` conversion, so a non-null object of any
            // other class reaches spe as null.
            return SingletonHolder3352.spe((object)value as CachedHandle);
        }
        public static IntPtr ToNativeVariant(object value)
        {
            IntPtr result;
            // The block holds spg() bytes of header for the tag plus 8 payload bytes, enough for
            // the widest payload (a double or DateTime value).
            var v = SingletonHolder3302.sou(SingletonHolder0722.rux(), SingletonHolder3362.spg() + 8);
            if (value is bool)
            {
                // Tag 1 marks a bool; FromNativeVariant reads any nonzero payload as true, so the
                // -1 written for true reads back as true.
                SingletonHolder3332.spa(v, 1);
                SingletonHolder3372.spi(v, SingletonHolder3362.spg(), (bool)value ? -1 : 0);
                result = v;
            }
            else
            {
                if (value is int)
                {
                    // Tag 2 stores the int as-is at the payload offset.
                    SingletonHolder3332.spa(v, 2);
                    SingletonHolder3372.spi(v, SingletonHolder3362.spg(), (int)value);
                    result = v;
                }
                else
                {
                    if (value is double)
                    {
                        // Tag 3 stores the 8-byte value that spk gives for the double; case 3 in
                        // FromNativeVariant reads 8 bytes back with sro.
                        SingletonHolder3332.spa(v, 3);
                        SingletonHolder3392.spm(v, SingletonHolder3362.spg(), SingletonHolder3382.spk((double)value));
                        result = v;
                    }
                    else
                    {
                        if (value is string)
                        {
                            // Tag 4 stores a pointer produced from the string, not the characters
                            // themselves; FromNativeVariant reads it back with sqm and sqo.
                            SingletonHolder3332.spa(v, 4);
                            var p = SingletonHolder3402.spo((string)value);
                            SingletonHolder3412.spq(v, SingletonHolder3362.spg(), p);
                            result = v;
                        }
                        else
                        {
                            if (value is DateTime)
                            {
                                // Tag 5 passes the DateTime through rzh and nid before storing it
                                // as an 8-byte value; the reader marks its result as
                                // DateTimeKind.Utc.
                                SingletonHolder3332.spa(v, 5);
                                var p = (DateTime)value;
                                p = SingletonHolder1292.rzh(ref p);
                                SingletonHolder3392.spm(v, SingletonHolder3362.spg(), SingletonHolder3382.spk(agq.nid(ref p)));
                                result = v;
                            }
                            else
                            {
                                // Any type other than the five tagged ones throws, and the message
                                // includes the text that sps gives for the value.
                                throw SingletonHolder3432.CreateException(QuoteWrapper.nmj("You can't marshal that!", StringBuilderToString.nhj(SingletonHolder3422.sps(value)), ""));
                            }
                        }
                    }
                }
            }
            return result;
        }
        public static string FromNativeUtf8(IntPtr ptr)
        {
            // A zero pointer yields null without reaching the finally block, so nothing is passed
            // to sqc.
            if (SingletonHolder3212.soc(ptr, IntPtr.Zero))
            {
                return null;
            }
            try
            {
                // Counts bytes until the first zero; for the bytes 'h', 'i', 0 the length is 2,
                // and a block starting with zero gives an empty array.
                var length = 0;
                byte x = SingletonHolder3442.spw(ptr);
                while (x != 0)
                {
                    length++;
                    x = SingletonHolder3452.spy(ptr, length);
                }
                var result = new byte[length];
                SingletonHolder3462.sqa(ptr, result, 0, result.Length);
                return SingletonHolder2272.sgw(EncodingProvider.nkx(), result);
            }
            finally
            {
                // Runs after decoding or after a failed read, so the caller must not use ptr
                // again.
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static byte[] FromNativeByteArray(IntPtr ptr)
        {
            if (SingletonHolder3212.soc(ptr, IntPtr.Zero))
            {
                return null;
            }
            try
            {
                // The first 4 bytes give the count and the data starts at offset 4, matching
                // ToNativeByteArray.
                var length = SingletonHolder3482.sqe(ptr);
                var result = new byte[length];
                SingletonHolder3462.sqa(SingletonHolder3342.spc(ptr, 4), result, 0, result.Length);
                return result;
            }
            finally
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static LicenseInfo2[] FromNativeArray(IntPtr ptr)
        {
            try
            {
                System.Collections.Generic.List<LicenseInfo2> result = SingletonHolder3492.sqg();
                var nextOffset = 0;
                // Each record is a next link at offset 0 and four pointer fields, each sqi() bytes
                // apart, then two 4-byte ints and a flag; with sqi() equal to 8 the offsets are 8,
                // 16, 24, 32, then kind at 40, number at 44 and flag at 48.
                var firstOffset = nextOffset + SingletonHolder3502.sqi();
                var secondOffset = firstOffset + SingletonHolder3502.sqi();
                var thirdOffset = secondOffset + SingletonHolder3502.sqi();
                var fourthOffset = thirdOffset + SingletonHolder3502.sqi();
                var kindOffset = fourthOffset + SingletonHolder3502.sqi();
                var numberOffset = kindOffset + 4;
                var flagOffset = numberOffset + 4;
                // The loop runs while ptr differs from IntPtr.Zero, so a zero pointer gives an
                // empty result.
                while (SingletonHolder3632.sri(ptr, IntPtr.Zero))
                {
                    LicenseInfo2 e = SingletonHolder3512.sqk();
                    SingletonHolder3542.sqq(e, SingletonHolder3532.sqo(SingletonHolder3522.sqm(ptr, firstOffset)));
                    SingletonHolder3552.sqs(e, SingletonHolder3532.sqo(SingletonHolder3522.sqm(ptr, secondOffset)));
                    SingletonHolder3572.sqw(e, (FieldKind)SingletonHolder3562.squ(ptr, kindOffset));
                    SingletonHolder3582.sqy(e, SingletonHolder3562.squ(ptr, numberOffset));
                    // The third and fourth pointer fields are read after the two ints, so the
                    // setter order is not the memory order.
                    SingletonHolder3592.sra(e, SingletonHolder3532.sqo(SingletonHolder3522.sqm(ptr, thirdOffset)));
                    SingletonHolder3602.src(e, SingletonHolder3532.sqo(SingletonHolder3522.sqm(ptr, fourthOffset)));
                    SingletonHolder3612.sre(e, SingletonHolder3562.squ(ptr, flagOffset) != 0);
                    // The next link is read before the current record is passed to sqc, because
                    // the record is not read again after that call.
                    var next = SingletonHolder3522.sqm(ptr, nextOffset);
                    SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
                    ptr = next;
                    SingletonHolder3622.srg(result, e);
                }
                return SingletonHolder3642.srk(result);
            }
            finally
            {
                // After a normal loop ptr holds the zero that ended it; if a read throws, ptr is
                // the record being read, so that record also reaches sqc.
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static T FromNativeObjectHandle<T>(IntPtr ptr) where T : class
        {
            return DelegateBridge.MarshalToDelegate<T>(ptr);
        }
        public static System.Guid FromNativeGuid(IntPtr ptr)
        {
            // new Guid(byte[]) throws unless the array holds exactly 16 bytes; unlike the other
            // readers, this method never passes ptr to sqc.
            byte[] v = SingletonHolder3652.srm(ptr);
            return new System.Guid(v);
        }
        public static object FromNativeVariant(IntPtr ptr)
        {
            if (SingletonHolder3212.soc(ptr, IntPtr.Zero))
            {
                return null;
            }
            // The tag is read before the try block, so if this read throws, ptr does not reach
            // sqc.
            var kind = SingletonHolder3482.sqe(ptr);
            try
            {
                object result;
                switch (kind)
                {
                    case 1:
                        result = SingletonHolder3562.squ(ptr, SingletonHolder3362.spg()) != 0;
                        break;
                    case 2:
                        result = SingletonHolder3562.squ(ptr, SingletonHolder3362.spg());
                        break;
                    case 3:
                        result = SingletonHolder3672.srq(SingletonHolder3662.sro(ptr, SingletonHolder3362.spg()));
                        break;
                    case 4:
                        result = SingletonHolder3532.sqo(SingletonHolder3522.sqm(ptr, SingletonHolder3362.spg()));
                        break;
                    case 5:
                        // The stored 8-byte value is converted back to a DateTime and labelled
                        // Utc, whatever kind it had before ToNativeVariant stored it.
                        var dt = SingletonHolder3682.srs(SingletonHolder3672.srq(SingletonHolder3662.sro(ptr, SingletonHolder3362.spg())));
                        result = SingletonHolder3692.sru(dt, DateTimeKind.Utc);
                        break;
                    default:
                        // An unknown tag throws, and the finally block still passes the block to
                        // sqc.
                        throw SingletonHolder3432.CreateException(brz.qey("Don't know how to unbox type {0}", kind));
                }
                return result;
            }
            finally
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static KeyMaterial FromNativePair(IntPtr ptr)
        {
            try
            {
                var result = SingletonHolder3702.srw();
                // The two byte arrays come from pointers at offset 0 and offset sqi().
                SingletonHolder3722.ssa(result, SingletonHolder3652.srm(SingletonHolder3712.sry(ptr)));
                SingletonHolder3732.ssc(result, SingletonHolder3652.srm(SingletonHolder3522.sqm(ptr, SingletonHolder3502.sqi())));
                return result;
            }
            finally
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static ErrorInfo FromNativeRecord(IntPtr ptr)
        {
            try
            {
                var result = SingletonHolder3742.sse();
                // The string comes from a pointer at offset 0 and the int is read at offset sqi().
                SingletonHolder3752.ssg(result, SingletonHolder3532.sqo(SingletonHolder3712.sry(ptr)));
                SingletonHolder3762.ssi(result, SingletonHolder3562.squ(ptr, SingletonHolder3502.sqi()));
                return result;
            }
            finally
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static LicenseInfo FromNativeActivationResult(IntPtr ptr)
        {
            try
            {
                var result = SingletonHolder3772.ssk();
                SingletonHolder3782.ssm(result, SingletonHolder3652.srm(SingletonHolder3712.sry(ptr)));
                // The int at offset sqi() is cast straight to ActivationError; the cast does not
                // check that the value names a defined member.
                SingletonHolder3792.sso(result, (ObriNo.Licensing.Core.ActivationError)SingletonHolder3562.squ(ptr, SingletonHolder3502.sqi()));
                return result;
            }
            finally
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
        public static void FreeNativeHandle<T>(IntPtr ptr)
        {
            // When T is exactly object, ptr goes to sss and the sqc path is skipped.
            if (SingletonHolder3802.ssq(TypeHandleResolver.Resolve(typeof(T).TypeHandle), TypeHandleResolver.Resolve(typeof(object).TypeHandle)))
            {
                SingletonHolder3812.sss(ptr);
                return;
            }
            // Types for which ssu returns true get no call at all; every other T has ptr passed to
            // sqc.
            if (!SingletonHolder3822.ssu(TypeHandleResolver.Resolve(typeof(T).TypeHandle)))
            {
                SingletonHolder3472.sqc(SingletonHolder0722.rux(), ptr);
            }
        }
    }
}
