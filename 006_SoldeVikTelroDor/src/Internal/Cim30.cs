/*
 * Packs tool requests for the processing engine and unpacks its replies, using three channels that
 * derive from CipherContext2. GeometryCodec4 sends a header with an offset and flag bits, supplies
 * one encoded point per GetAdditionalData call and reads polyline geometries back. GeometryEncoder
 * does a single exchange of one polyline for one polygon shape. GeometryConverter sends a header
 * with scale, tolerance and an optional extent, supplies polylines one at a time and reads polygon
 * shapes back. The two sequence-based classes need their setters called before TryWrite, and each
 * owns an enumerator that it disposes when it is replaced or on Dispose.
 */
namespace SoldeVik.TelroDor.Internal {
    using System;
    using System.Collections.Generic;
    using System.IO;
    
    /// <summary>
    /// Mutable holder for one vertex's coordinates, an optional envelope and an integer index; the
    /// setters accept any value without checks.
    /// </summary>
    internal sealed class VertexRecord {
        
        private double coordX;
        
        private double coordY;
        
        private double coordZ;
        
        private Envelope2 shape;
        
        private int index;
        
        public double CoordX {
            get {
                return this.coordX;
            }
            set {
                this.coordX = value;
            }
        }

        public double CoordY {
            get {
                return this.coordY;
            }
            set {
                this.coordY = value;
            }
        }

        public double CoordZ {
            get {
                return this.coordZ;
            }
            set {
                this.coordZ = value;
            }
        }

        public Envelope2 Shape {
            get {
                return this.shape;
            }
            set {
                this.shape = value;
            }
        }

        public int Index {
            get {
                return this.index;
            }
            set {
                this.index = value;
            }
        }
    }
    
    /// <summary>
    /// Sends a points request on the PointsToPolylines channel and reads polylines back. Call
    /// SetOptions and SetFeatures before TryWrite, because BuildHeader reads options and
    /// GetAdditionalData reads the enumerator without null checks.
    /// </summary>
    internal sealed class GeometryCodec4 : CipherContext2 {
        
        /// <summary>
        /// Written into header slot 0; GeometryEncoder and GeometryConverter each keep their own
        /// constant with the same value.
        /// </summary>
        private const long Version = ((long)(1));
        
        private ToolOptions options;
        
        /// <summary>
        /// Enumerator over the caller's points, advanced once per GetAdditionalData call; this
        /// instance owns it and disposes it when it is replaced or on Dispose.
        /// </summary>
        private IEnumerator<Point> points;
        
        /// <summary>
        /// Copied unchanged into header slot 1; it stays 0 when SetOffset is never called.
        /// </summary>
        private long offset;
        
        private bool disposed;
        
        public GeometryCodec4(ProgressNotifier notifier = null) : 
                base(Channel.PointsToPolylines, ExportFormat.Polylines, notifier) {
        }

        public void SetOptions(ToolOptions value) {
            this.options = value;
        }

        public void SetOffset(long value) {
            this.offset = value;
        }

        /// <summary>
        /// Disposes any earlier enumerator before taking the new one, so swapping feature sets does
        /// not leave the old enumerator open. A null argument throws here, after the old enumerator
        /// has already been disposed.
        /// </summary>
        public void SetFeatures(IEnumerable<Point> features) {
            IEnumerator<Point> current;
            current = this.points;
            if ((current == null)) {
            }
            else {
                current.Dispose();
            }
            this.points = features.GetEnumerator();
        }
        
        /// <summary>
        /// Serializes only the header and returns true only when Send returns 0. The points are not
        /// in this buffer; GetAdditionalData supplies them separately.
        /// </summary>
        public bool TryWrite() {
            bool result;
            MemoryStream stream;
            stream = new MemoryStream();
            try {
                BinaryWriter writer;
                writer = new BinaryWriter(stream);
                try {
                    long[] header;
                    header = this.BuildHeader();
                    BinaryWriterExtensions2.WriteLongArray(writer, header);
                    // ToArray runs before the writer and stream are disposed in the finally
                    // blocks, so the copied bytes outlive both.
                    result = (this.ProcessBlock(stream.ToArray()) == 0);
                }
                finally {
                    if ((writer != null)) {
                        writer.Dispose();
                    }
                }
            }
            finally {
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Wraps one Receive payload in a reader and builds a polyline from the vertices read from
        /// it; the reader and stream are disposed even if decoding throws.
        /// </summary>
        public PolylineGeometry ReadGeometry() {
            MemoryStream stream;
            // No reply (the engine was cancelled or has nothing more) reads as null, as in the other readers.
            byte[] reply = this.FinishOutput();
            if (reply == null) {
                return null;
            }
            stream = new MemoryStream(reply);
            try {
                BinaryReader reader;
                reader = new BinaryReader(stream);
                try {
                    return new PolylineGeometry(reader.ReadJaggedZfArray());
                }
                finally {
                    if ((reader != null)) {
                        reader.Dispose();
                    }
                }
            }
            finally {
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Lazy: nothing is received until the caller starts enumerating, and each step calls
        /// ReadGeometry once. The sequence ends at the first null geometry, so nothing after a null
        /// is yielded.
        /// </summary>
        public IEnumerable<PolylineGeometry> EnumerateGeometries() {
            PolylineGeometry geometry;
            while (((geometry = this.ReadGeometry()) != null)) {
                yield return geometry;
            }
        }
        
        /// <summary>
        /// Three slots: version, offset and a flag word. Bit 128 is always set and bit 256 is added
        /// when Verbose is on, so the flag word is 128 or 384. For example, offset 10 with Verbose
        /// gives {1, 10, 384}.
        /// </summary>
        private long[] BuildHeader() {
            long[] header;
            header = new long[3];
            header[0] = Version;
            header[1] = this.offset;
            header[2] = ((long)(128));
            // Throws if SetOptions was never called, because options is dereferenced here.
            header[2] |= (this.options.Verbose ? ((long)(256)) : ((long)(0)));
            return header;
        }
        
        /// <summary>
        /// Each call advances the enumerator once and returns that point's encoding; null means the
        /// sequence is exhausted. Calling this before SetFeatures throws.
        /// </summary>
        protected override byte[] GetAdditionalData() {
            if (!this.points.MoveNext()) {
                return null;
            }
            return CipherContext2.EncodePoint(this.points.Current);
        }
        
        /// <summary>
        /// The disposed flag turns repeat calls into no-ops, so the enumerator and the base are
        /// each disposed at most once, the enumerator first.
        /// </summary>
        public override void Dispose() {
            if (this.disposed) {
                return;
            }
            IEnumerator<Point> current;
            current = this.points;
            if ((current == null)) {
            }
            else {
                current.Dispose();
            }
            this.disposed = true;
            base.Dispose();
        }
    }
    
    /// <summary>
    /// Settings read by GeometryCodec4.BuildHeader, where Verbose becomes header bit 256.
    /// </summary>
    internal sealed class ToolOptions {
        
        private bool verbose;
        
        public bool Verbose {
            get {
                return this.verbose;
            }
            set {
                this.verbose = value;
            }
        }
    }

    /// <summary>
    /// Converts one polyline per call on the PolylineToPolygon channel; it keeps no fields of its
    /// own, so Encode can be called repeatedly.
    /// </summary>
    internal sealed class GeometryEncoder : CipherContext2 {
        
        private const long Version = ((long)(1));
        
        public GeometryEncoder(ProgressNotifier notifier = null) : 
                base(Channel.PolylineToPolygon, ExportFormat.Polygon, notifier) {
        }
        
        /// <summary>
        /// Writes the header and then the polyline into one buffer and passes it to Exchange. A
        /// null reply gives null; otherwise the bytes are parsed as a polygon shape.
        /// </summary>
        public PolygonShape Encode(PolylineGeometry polyline) {
            byte[] data = default(byte[]);
            PolygonShape result;
            MemoryStream stream;
            stream = new MemoryStream();
            try {
                BinaryWriter writer;
                writer = new BinaryWriter(stream);
                try {
                    long[] header;
                    header = this.BuildHeader();
                    BinaryWriterExtensions2.WriteLongArray(writer, header);
                    writer.WriteSignedCountedItems(polyline);
                    data = this.TransformFinalBlock(stream.ToArray());
                    if ((data == null)) {
                        result = null;
                    }
                    else {
                        result = PolygonShape.FromBytes(data);
                    }
                }
                finally {
                    if ((writer != null)) {
                        writer.Dispose();
                    }
                }
            }
            finally {
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Fixed header {1, 0, 0}: no offset or flag bits are set on this channel.
        /// </summary>
        private long[] BuildHeader() {
            return new long[] { Version, 0L, 0L };
        }
    }
    
    /// <summary>
    /// Sends polylines on the PolylinesToPolygons channel and reads polygon shapes back. Call
    /// SetTransform and SetGeometries before TryWrite, because both fields are used without null
    /// checks.
    /// </summary>
    internal sealed class GeometryConverter : CipherContext2 {
        
        private const long Version = ((long)(1));
        
        private Transform transform;
        
        private IEnumerator<PolylineGeometry> geometries;
        
        private bool disposed;
        
        public GeometryConverter(ProgressNotifier notifier = null) : 
                base(Channel.PolylinesToPolygons, ExportFormat.Polygons, notifier) {
        }

        public void SetTransform(Transform value) {
            this.transform = value;
        }

        /// <summary>
        /// Follows the same replacement rule as GeometryCodec4.SetFeatures: the old enumerator is
        /// disposed before the new one is taken.
        /// </summary>
        public void SetGeometries(IEnumerable<PolylineGeometry> values) {
            IEnumerator<PolylineGeometry> current;
            current = this.geometries;
            if ((current == null)) {
            }
            else {
                current.Dispose();
            }
            this.geometries = values.GetEnumerator();
        }
        
        /// <summary>
        /// Sends only the header, and success means Send returned 0. Polylines are supplied one at
        /// a time by GetAdditionalData.
        /// </summary>
        public bool TryWrite() {
            bool result;
            MemoryStream stream;
            stream = new MemoryStream();
            try {
                BinaryWriter writer;
                writer = new BinaryWriter(stream);
                try {
                    long[] header;
                    header = this.BuildHeader();
                    BinaryWriterExtensions2.WriteLongArray(writer, header);
                    result = (this.ProcessBlock(stream.ToArray()) == 0);
                }
                finally {
                    if ((writer != null)) {
                        writer.Dispose();
                    }
                }
            }
            finally {
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Passes the raw Receive payload straight to PolygonShape.FromBytes without wrapping it in
        /// a reader.
        /// </summary>
        public PolygonShape ReadShape() {
            return PolygonShape.FromBytes(this.FinishOutput());
        }

        /// <summary>
        /// Lazy like EnumerateGeometries: one ReadShape per step, ending at the first null shape.
        /// </summary>
        public IEnumerable<PolygonShape> EnumerateShapes() {
            PolygonShape shape;
            while (((shape = this.ReadShape()) != null)) {
                yield return shape;
            }
        }
        
        /// <summary>
        /// Normally four slots: version, scale bits, tolerance bits and a flag word left at 0. With
        /// an extent the array grows to eight, bit 8 is set in the flag word, and slots 4 to 7 hold
        /// XMin, YMin, XMax and YMax as raw double bits.
        /// </summary>
        private long[] BuildHeader() {
            int baseLength = 4;
            int length = baseLength;
            Envelope2 extent;
            extent = this.transform.Origin;
            if ((extent != null)) {
                length += 4;
            }
            long[] header;
            header = new long[length];
            header[0] = Version;
            // DoubleToInt64Bits keeps the exact IEEE 754 bit pattern, so the double survives the
            // long array unchanged where a numeric cast would truncate; a scale of 1.0 is stored
            // as 0x3FF0000000000000.
            header[1] = BitConverter.DoubleToInt64Bits(this.transform.Scale);
            header[2] = BitConverter.DoubleToInt64Bits(this.transform.Tolerance);
            if ((extent == null)) {
                return header;
            }
            // baseLength - 1 is the flag slot, index 3, and the OR keeps any bits already set
            // there.
            header[baseLength - 1] |= ((long)(8));
            header[baseLength] = BitConverter.DoubleToInt64Bits(extent.MinX);
            header[baseLength + 1] = BitConverter.DoubleToInt64Bits(extent.MinY);
            header[baseLength + 2] = BitConverter.DoubleToInt64Bits(extent.MaxX);
            header[baseLength + 3] = BitConverter.DoubleToInt64Bits(extent.MaxY);
            return header;
        }
        
        /// <summary>
        /// Encodes the next polyline into its own buffer with WritePolyline, the same layout Encode
        /// writes after its header; returns null once no polylines remain.
        /// </summary>
        protected override byte[] GetAdditionalData() {
            if (!this.geometries.MoveNext()) {
                return null;
            }
            PolylineGeometry geometry;
            geometry = this.geometries.Current;
            MemoryStream stream;
            stream = new MemoryStream();
            try {
                BinaryWriter writer;
                writer = new BinaryWriter(stream);
                try {
                    writer.WriteSignedCountedItems(geometry);
                    return stream.ToArray();
                }
                finally {
                    if ((writer != null)) {
                        writer.Dispose();
                    }
                }
            }
            finally {
                if ((stream != null)) {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// The disposed flag makes repeat calls no-ops; the geometry enumerator is disposed before
        /// the base.
        /// </summary>
        public override void Dispose() {
            if (this.disposed) {
                return;
            }
            IEnumerator<PolylineGeometry> current;
            current = this.geometries;
            if ((current == null)) {
            }
            else {
                current.Dispose();
            }
            this.disposed = true;
            base.Dispose();
        }
    }

    /// <summary>
    /// Carries scale, tolerance and an optional extent into GeometryConverter's header; a null
    /// Origin leaves out the extent block and its flag bit.
    /// </summary>
    internal sealed class Transform {
        private Envelope2 origin;
        private double scale;
        private double tolerance;
        public Envelope2 Origin {
            get {
                return this.origin;
            }
            set {
                this.origin = value;
            }
        }
        public double Scale {
            get {
                return this.scale;
            }
            set {
                this.scale = value;
            }
        }
        public double Tolerance {
            get {
                return this.tolerance;
            }
            set {
                this.tolerance = value;
            }
        }
    }
}
