using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Converts managed values to native memory blocks of the licensing
    /// library and back, releasing the native memory it reads.
    /// </summary>
    public static class NativeBridge
    {
        /// <summary>
        /// Converts a .NET string to a zero-terminated native buffer.
        /// </summary>
        public static nint StringToNative(string value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }

            byte[] bytes = HashComputer.GetBytes(HostInfo.GetEncoding(), value);
            nint buffer = NativeAllocation.Allocate(SessionFactory.ecs(), bytes.Length + 1);
            BytesToNative.Copy(bytes, 0, buffer, bytes.Length);
            NativeByteWriter.Write(buffer, bytes.Length, 0);
            return buffer;
        }

        /// <summary>
        /// Converts a byte array to a native buffer that starts with
        /// a 32-bit length followed by the bytes.
        /// </summary>
        public static nint ByteArrayToNative(byte[] value)
        {
            if (value == null)
            {
                return IntPtr.Zero;
            }

            nint buffer = NativeAllocation.Allocate(SessionFactory.ecs(), 4 + value.Length);
            NativeTagWriter.Write(buffer, value.Length);
            BytesToNative.Copy(value, 0, PointerOffset.Add(buffer, 4), value.Length);
            return buffer;
        }

        /// <summary>
        /// Returns the native handle of a hook handle object.
        /// </summary>
        /// <typeparam name="T0">A reference type to convert.</typeparam>
        /// <param name="value">The object to convert.</param>
        /// <returns>The native handle, or IntPtr.Zero if the object is null.</returns>
        public static nint ObjectToHandle<T0>(T0 value) where T0 : class
        {
            if ((object)value == null)
            {
                return IntPtr.Zero;
            }

            return HookHandleAccessor.GetHandle((object)value as HookHandle);
        }

        /// <summary>
        /// Converts a .NET object to a tagged native value
        /// based on its runtime type.
        /// Supports bool, int, double, string, and DateTime.
        /// </summary>
        public static nint ObjectToNative(object value)
        {
            nint buffer = NativeAllocation.Allocate(SessionFactory.ecs(), ValueSlot.GetOffset() + 8);

            if (value is bool)
            {
                NativeTagWriter.Write(buffer, 1);
                NativeInt32Writer.Write(buffer, ValueSlot.GetOffset(), (bool)value ? -1 : 0);
                return buffer;
            }

            if (value is int)
            {
                NativeTagWriter.Write(buffer, 2);
                NativeInt32Writer.Write(buffer, ValueSlot.GetOffset(), (int)value);
                return buffer;
            }

            if (value is double)
            {
                NativeTagWriter.Write(buffer, 3);
                NativeInt64Writer.Write(buffer, ValueSlot.GetOffset(), DoubleBits.ToInt64((double)value));
                return buffer;
            }

            if (value is string)
            {
                NativeTagWriter.Write(buffer, 4);
                NativePointerWriter.Write(buffer, ValueSlot.GetOffset(), NativeStringFactory.Create((string)value));
                return buffer;
            }

            if (value is DateTime)
            {
                NativeTagWriter.Write(buffer, 5);
                DateTime time = (DateTime)value;
                time = TimeAdjuster.Adjust(ref time);
                NativeInt64Writer.Write(buffer, ValueSlot.GetOffset(), DoubleBits.ToInt64(DoubleReader.Read(ref time)));
                return buffer;
            }

            throw ExceptionFactory.Create(StringFormatter.Concat(StringDecryptor.DecryptString("", 61408), StringBuilderFinisher.Invoke(ObjectTypeReader.Read(value)), StringDecryptor.DecryptString("", 58306)));
        }

        /// <summary>
        /// Converts a zero-terminated native buffer to a .NET string
        /// and frees the buffer.
        /// </summary>
        public static string NativeToString(nint pointer)
        {
            if (PointerEquality.AreEqual(pointer, IntPtr.Zero))
            {
                return null;
            }

            try
            {
                int length = 0;
                byte current = NativeByteReader.Read(pointer);
                while (current != 0)
                {
                    length++;
                    current = NativeByteOffsetReader.Read(pointer, length);
                }

                byte[] bytes = new byte[length];
                NativeToBytes.Copy(pointer, bytes, 0, bytes.Length);
                return StringResolver.GetString(HostInfo.GetEncoding(), bytes);
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Converts a native buffer to a byte array and frees the buffer.
        /// The first 4 bytes hold the length, the data follows them.
        /// </summary>
        public static byte[] NativeToByteArray(nint pointer)
        {
            if (PointerEquality.AreEqual(pointer, IntPtr.Zero))
            {
                return null;
            }

            try
            {
                int length = NativeInt32Reader.Read(pointer);
                byte[] bytes = new byte[length];
                NativeToBytes.Copy(PointerOffset.Add(pointer, 4), bytes, 0, bytes.Length);
                return bytes;
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Converts a native linked list of license records to an array,
        /// freeing each record after it is read.
        /// </summary>
        public static LicenseDetails[] NativeToItemArray(nint pointer)
        {
            try
            {
                List<LicenseDetails> items = LicenseDetailsListFactory.Create();

                int nextOffset = 0;
                int firstTextOffset = nextOffset + PointerSizeProvider.GetSize();
                int secondTextOffset = firstTextOffset + PointerSizeProvider.GetSize();
                int thirdTextOffset = secondTextOffset + PointerSizeProvider.GetSize();
                int fourthTextOffset = thirdTextOffset + PointerSizeProvider.GetSize();
                int kindOffset = fourthTextOffset + PointerSizeProvider.GetSize();
                int numberOffset = kindOffset + 4;
                int flagOffset = numberOffset + 4;

                while (PointerInequality.AreDifferent(pointer, IntPtr.Zero))
                {
                    LicenseDetails item = LicenseDetailsFactory.Create();
                    LicenseDetailsFirstText.Set(item, NativeStringReader.Read(NativePointerOffsetReader.Read(pointer, firstTextOffset)));
                    LicenseDetailsSecondText.Set(item, NativeStringReader.Read(NativePointerOffsetReader.Read(pointer, secondTextOffset)));
                    LicenseDetailsThirdText.Set(item, NativeStringReader.Read(NativePointerOffsetReader.Read(pointer, thirdTextOffset)));
                    LicenseDetailsFourthText.Set(item, NativeStringReader.Read(NativePointerOffsetReader.Read(pointer, fourthTextOffset)));
                    LicenseDetailsKind.Set(item, (LicenseCertificate)NativeInt32OffsetReader.Read(pointer, kindOffset));
                    LicenseDetailsNumber.Set(item, NativeInt32OffsetReader.Read(pointer, numberOffset));
                    LicenseDetailsFlag.Set(item, NativeInt32OffsetReader.Read(pointer, flagOffset) != 0);
                    LicenseDetailsListAppender.Add(items, item);

                    nint next = NativePointerOffsetReader.Read(pointer, nextOffset);
                    NativeRelease.Free(SessionFactory.ecs(), pointer);
                    pointer = next;
                }

                return LicenseDetailsListConverter.ToArray(items);
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Creates a managed invoker of the specified type for a native pointer.
        /// </summary>
        /// <typeparam name="T0">The target .NET type.</typeparam>
        /// <param name="pointer">The native pointer.</param>
        /// <returns>The created invoker.</returns>
        public static T0 NativeToHandleTarget<T0>(nint pointer) where T0 : class
        {
            return NativeDelegateFactory.CreateNativeInvoker<T0>(pointer);
        }

        /// <summary>
        /// Converts a native byte buffer to a .NET System.Guid.
        /// </summary>
        public static Guid NativeToGuid(nint pointer)
        {
            byte[] bytes = ByteArrayReader.FromNative(pointer);
            return new Guid(bytes);
        }

        /// <summary>
        /// Converts a tagged native value to a .NET object (bool, int, double, string, DateTime)
        /// and frees the native value.
        /// </summary>
        /// <param name="pointer">Native pointer to the value.</param>
        /// <returns>The .NET object boxed as object.</returns>
        public static object NativeToObject(nint pointer)
        {
            if (PointerEquality.AreEqual(pointer, IntPtr.Zero))
            {
                return null;
            }

            int tag = NativeInt32Reader.Read(pointer);
            try
            {
                switch (tag)
                {
                    case 1:
                        return NativeInt32OffsetReader.Read(pointer, ValueSlot.GetOffset()) != 0;
                    case 2:
                        return NativeInt32OffsetReader.Read(pointer, ValueSlot.GetOffset());
                    case 3:
                        return Int64Bits.ToDouble(NativeInt64Reader.Read(pointer, ValueSlot.GetOffset()));
                    case 4:
                        return NativeStringReader.Read(NativePointerOffsetReader.Read(pointer, ValueSlot.GetOffset()));
                    case 5:
                        DateTime time = OleDateConverter.ToDateTime(Int64Bits.ToDouble(NativeInt64Reader.Read(pointer, ValueSlot.GetOffset())));
                        return DateTimeKindApplier.Apply(time, DateTimeKind.Utc);
                    default:
                        throw ExceptionFactory.Create(MessageFormatter.Format(StringDecryptor.DecryptString("", 60179), (object)tag));
                }
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Converts a native struct to a KeyMaterial object and frees the struct.
        /// </summary>
        public static KeyMaterial ReadLicenseInfo(nint pointer)
        {
            try
            {
                KeyMaterial result = KeyMaterialFactory.Create();
                KeyMaterialFirstPart.Set(result, ByteArrayReader.FromNative(NativePointerReader.Read(pointer)));
                KeyMaterialSecondPart.Set(result, ByteArrayReader.FromNative(NativePointerOffsetReader.Read(pointer, PointerSizeProvider.GetSize())));
                return result;
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Converts a native struct to a LabeledId object and frees the struct.
        /// </summary>
        public static LabeledId ReadLicenseStatus(nint pointer)
        {
            try
            {
                LabeledId result = LabeledIdFactory.Create();
                LabeledIdLabel.Set(result, NativeStringReader.Read(NativePointerReader.Read(pointer)));
                LabeledIdValue.Set(result, NativeInt32OffsetReader.Read(pointer, PointerSizeProvider.GetSize()));
                return result;
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Converts a native struct to an ActivationResult object and frees the struct.
        /// </summary>
        public static ActivationResult ReadActivationResult(nint pointer)
        {
            try
            {
                ActivationResult result = ActivationResultFactory.Create();
                ActivationResultData.Set(result, ByteArrayReader.FromNative(NativePointerReader.Read(pointer)));
                ActivationResultError.Set(result, (ObriNo.Licensing.Core.ActivationError)NativeInt32OffsetReader.Read(pointer, PointerSizeProvider.GetSize()));
                return result;
            }
            finally
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }

        /// <summary>
        /// Releases a native value of the given element type.
        /// </summary>
        /// <typeparam name="T0">Type parameter for the value's element type.</typeparam>
        /// <param name="pointer">Pointer to the native value.</param>
        public static void FreeNative<T0>(nint pointer)
        {
            if (TypeEquality.AreEqual(RuntimeTypeResolver.Resolve(typeof(T0).TypeHandle), RuntimeTypeResolver.Resolve(typeof(object).TypeHandle)))
            {
                HandleRelease.Release(pointer);
                return;
            }

            if (!TypeInspector.Check(RuntimeTypeResolver.Resolve(typeof(T0).TypeHandle)))
            {
                NativeRelease.Free(SessionFactory.ecs(), pointer);
            }
        }
    }
}
