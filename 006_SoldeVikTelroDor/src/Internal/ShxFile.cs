/*
 * Writes geometry values to a BinaryWriter through extension methods, and wraps a native
 * processing engine with progress and handle callbacks. The point-list writers check their
 * arguments for null first. They then write any leading integers, such as a key, a total count or
 * per-group sizes, followed by the flat point list, with each point written by EntryWriter.ygq.
 * CipherContext2 builds its engine in the constructor and registers the allocation callback there.
 * It passes the same filter callback to each block call and releases the engine and handle source
 * once in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BinaryWriterExtensions2
    {
        /// <summary>
        /// Writes the elements in index order with no length prefix, so the count must be known
        /// from elsewhere when the data is read back. After the writer's null check, an empty array
        /// writes nothing.
        /// </summary>
        public static void WriteLongArray(this BinaryWriter b, long[] k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            int num = 0;
            while (num < k.Length)
            {
                SingletonHolder1924.wxs(b, k[num]);
                num = checked(num + 1);
            }
        }

        private static void WritePoint(this BinaryWriter b, Point k)
        {
            SingletonHolder1954.wxy(b, SingletonHolder2204.wzw(k));
            SingletonHolder1954.wxy(b, SingletonHolder2214.wzy(k));
        }

        /// <summary>
        /// Sends an int through the same wxs call that WriteLongArray uses for each long element.
        /// </summary>
        public static void WriteInt32(this BinaryWriter b, int k)
        {
            SingletonHolder1924.wxs(b, k);
        }

        /// <summary>
        /// Checks both arguments, then leaves the point layout to EntryWriter.ygq. The point-list
        /// writers below make the same call, so a change there changes all of their output.
        /// </summary>
        public static void WriteEntry(this BinaryWriter b, Point k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("poly");
            }

            EntryWriter.ygq(b, k);
        }

        /// <summary>
        /// Layout is one int from EntryKeyReader.ygs, then every point from
        /// EntryItemsReader.GetPoints in order. An empty point array leaves just that leading int.
        /// </summary>
        public static void WriteItemArray(this BinaryWriter b, PointSet k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("pline");
            }

            Int32Writer.ygu(b, EntryKeyReader.ygs(k));
            Point[] array = EntryItemsReader.GetPoints(k);
            int num = 0;
            while (num < array.Length)
            {
                EntryWriter.ygq(b, array[num]);
                num = checked(num + 1);
            }
        }

        /// <summary>
        /// Layout is the total from ItemCountReader.ygy, then one int per Part[] group, then all
        /// points flattened in the order GetPoints returns them.
        /// </summary>
        public static void WriteCountedItems(this BinaryWriter b, PolygonShape k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("multipolygon");
            }

            Int32Writer.ygu(b, ItemCountReader.ygy(k));
            int num = 0;
            using (IEnumerator<Part[]> enumerator = SingletonHolder2224.xaa(k).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Part[] current = enumerator.Current;
                    // Each group's entry is its length plus one, so a group of 4 parts writes 5
                    // and an empty group writes 1. The zero assigned before the loop is always
                    // overwritten.
                    num = current.Length + 1;
                    Int32Writer.ygu(b, num);
                }
            }

            Point[] array = EntryItemsReader.GetPoints(k);
            int num2 = 0;
            while (num2 < array.Length)
            {
                EntryWriter.ygq(b, array[num2]);
                num2 = checked(num2 + 1);
            }
        }

        /// <summary>
        /// Uses the same layout as WriteCountedItems, but the sign of each per-group int also
        /// records that group's orientation.
        /// </summary>
        public static void WriteSignedCountedItems(this BinaryWriter b, PolylineGeometry k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("multiline");
            }

            Int32Writer.ygu(b, ItemCountReader.ygy(k));
            int num = 0;
            using (IEnumerator<Part[]> enumerator = SingletonHolder2224.xaa(k).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Part[] current = enumerator.Current;
                    num = current.Length + 1;
                    // A counterclockwise group of 4 parts writes -5, and any other orientation
                    // writes +5. Either way the magnitude is still the length plus one.
                    bool flag4 = ItemSignReader.yha(current) == GeometryExtensions4.Orientation.CounterClockwise;
                    if (flag4)
                    {
                        num *= -1;
                    }

                    Int32Writer.ygu(b, num);
                }
            }

            Point[] array = EntryItemsReader.GetPoints(k);
            int num2 = 0;
            while (num2 < array.Length)
            {
                EntryWriter.ygq(b, array[num2]);
                num2 = checked(num2 + 1);
            }
        }

        /// <summary>
        /// Writes four values in the fixed order XMin, YMin, XMax, YMax, each first passed through
        /// SingletonHolder3382.spk. The data must be read back in this same order.
        /// </summary>
        public static void WriteDescriptor(this BinaryWriter b, Envelope2 k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("box");
            }

            SingletonHolder1924.wxs(b, SingletonHolder3382.spk(DescriptorKeyReader.GetXMin(k)));
            SingletonHolder1924.wxs(b, SingletonHolder3382.spk(FieldReader.GetYMin(k)));
            SingletonHolder1924.wxs(b, SingletonHolder3382.spk(FieldReaderA.GetXMax(k)));
            SingletonHolder1924.wxs(b, SingletonHolder3382.spk(FieldReaderB.GetYMax(k)));
        }

        /// <summary>
        /// Writes the two points taken from the Part, first by xam and then by xaq, with no count
        /// or separator between them.
        /// </summary>
        public static void WritePair(this BinaryWriter b, Part k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("poin");
            }

            EntryWriter.ygq(b, SingletonHolder2284.xam(k));
            EntryWriter.ygq(b, SingletonHolder2304.xaq(k));
        }

        /// <summary>
        /// Uses the same layout as WriteItemArray, but for a NativeGeometry: the ygs int, then each
        /// point in order.
        /// </summary>
        internal static void WriteRecordArray(this BinaryWriter b, NativeGeometry k)
        {
            bool flag = b == null;
            if (flag)
            {
                throw new ArgumentNullException("stream");
            }

            bool flag2 = k == null;
            if (flag2)
            {
                throw new ArgumentNullException("poly");
            }

            Int32Writer.ygu(b, EntryKeyReader.ygs(k));
            Point[] array = EntryItemsReader.GetPoints(k);
            int num2 = 0;
            while (num2 < array.Length)
            {
                EntryWriter.ygq(b, array[num2]);
                num2 = checked(num2 + 1);
            }
        }
    }

    /// <summary>
    /// Owns one engine and one handle source for its lifetime. Derived classes call the protected
    /// block methods, and each of them hands the engine the shared filter callback.
    /// </summary>
    internal abstract class CipherContext2 : IDisposable
    {
        private readonly NativeEngine engine;

        private readonly ProgressNotifier progressNotifier;

        /// <summary>
        /// Both delegates are created once and kept in readonly fields. The engine therefore
        /// receives the same instances on every call, and they stay reachable for as long as this
        /// object does.
        /// </summary>
        private readonly NativeEngine.FilterCallback filterCallback;

        private readonly NativeEngine.AllocateCallback allocateCallback;

        private bool disposed;

        /// <summary>
        /// Created together with the object and released in Dispose after the engine.
        /// </summary>
        private readonly HandleSource handleSource = HandleFactory.yhk();

        public CipherContext2(Channel channel, ExportFormat format, ProgressNotifier notifier = null)
        {
            this.engine = EngineFactory.yhm(channel, format);
            this.progressNotifier = notifier;
            this.filterCallback = new NativeEngine.FilterCallback(this.FilterProgress);
            this.allocateCallback = new NativeEngine.AllocateCallback(this.AllocateHandle);
            // Registration happens in the constructor, so the allocation callback is in place
            // before any block method can run.
            CallbackRegistrar.yho(this.engine, this.allocateCallback);
        }

        protected internal int ProcessBlock(byte[] b)
        {
            return BlockProcessor.yhq(this.engine, b, this.filterCallback);
        }

        protected internal byte[] FinishOutput()
        {
            return OutputFinisher.yhs(this.engine, this.filterCallback);
        }

        protected internal byte[] TransformBlock(byte[] b)
        {
            return BlockTransformer.yhu(this.engine, b, this.filterCallback);
        }

        protected internal byte[] TransformFinalBlock(byte[] b)
        {
            return FinalBlockTransformer.yhw(this.engine, b, this.filterCallback);
        }

        // One point as the engine's input record: X and Y.
        internal static byte[] EncodePoint(Point point)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                EntryWriter.ygq(writer, point);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The default of null means no extra bytes reach HandleResolver.yia. Override this method
        /// to supply them.
        /// </summary>
        protected virtual byte[] GetAdditionalData()
        {
            return null;
        }

        private nint AllocateHandle()
        {
            // Runs whenever the registered callback is invoked, so an override's return value is
            // read fresh on each allocation rather than cached.
            byte[] key = this.GetAdditionalData();
            return HandleResolver.yia(this.handleSource, key);
        }

        private bool FilterProgress(int value)
        {
            // With no notifier, every value passes and the method returns true. Otherwise
            // KeyFilter.yic decides the result.
            return this.progressNotifier == null || KeyFilter.yic(this.progressNotifier, value);
        }

        public virtual void Dispose()
        {
            // The flag makes a second Dispose call do nothing, so the engine and the handle source
            // are each released at most once.
            bool flag = !this.disposed;
            if (flag)
            {
                // Releases the engine first, then the handle source that its allocation callback
                // resolves through.
                EngineReleaser.yie(this.engine);
                HandleReleaser.yig(this.handleSource);
                this.disposed = true;
            }
        }
    }
}
