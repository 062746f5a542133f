/*
 * Sends geometries to the native engine one at a time and reads polylines back. SetGeometryType
 * and SetKey fill the header that WriteRecord sends. SetParts supplies the enumerator that
 * GetAdditionalData drains. ReadGeometry or GetGeometries decode the replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal {
  internal sealed class GeometryRecordWriter : CipherContext2 {

    private const long
      UNDECLARED_RESULTS_MASK = 1L;
    private Stage
      geometryType;
    private long
      key;
    private IEnumerator<NativeGeometry>
      parts;
    private bool
      disposed;

    public GeometryRecordWriter(

      ProgressNotifier Notifier = null
    )
    : base(
      Channel.Geometry,
      ExportFormat.Geometry,
      Notifier
    ) {

    }

    public void SetGeometryType(
      Stage Value
    ) {
      this.geometryType = Value;
    }

    public void SetKey(
      long Value
    ) {
      this.key = Value;
    }

    public void SetParts(

      IEnumerable<NativeGeometry> Cursor
    ) {
      // Disposes any earlier enumerator before storing the new one.
      IEnumerator<NativeGeometry>
        MyField = this.parts;
      if(MyField != null){
        MyField.Dispose();
      }
      this.parts = Cursor.GetEnumerator();
    }

    /// <summary>
    /// Reports failure as false instead of throwing: any negative Execute result gives false.
    /// </summary>
    public bool WriteRecord() {
      MemoryStream
       Commands = new MemoryStream();
      try {
        BinaryWriter
          Token = new BinaryWriter(Commands);
        try {
          long[]
            ReturnValue = this.BuildHeader();
          BinaryWriterExtensions2.WriteLongArray(Token,
            ReturnValue
          );
          return this.ProcessBlock(Commands.ToArray()) >= 0;
        } finally {
          if(Token != null){
            ((IDisposable)(Token)).Dispose();
          }
        }
      } finally {
        if(Commands != null){
          ((IDisposable)(Commands)).Dispose();
        }
      }
    }

    public PolylineGeometry ReadGeometry(

    ) {
      return IOExtensionMethods.ToPolyline(
        this.FinishOutput()
      );
    }

    /// <summary>
    /// Yields polylines until ReadGeometry returns null.
    /// </summary>
    public IEnumerable<PolylineGeometry> GetGeometries(

    ) {
      PolylineGeometry
        MyField;
      while((MyField = this.ReadGeometry()) != null){
        yield return MyField;
      }
    }

    /// <summary>
    /// The header is the results mask, the stage code and the key. Multipart is sent with the
    /// Polygon code, so the engine sees the two alike; every other stage is coded as itself.
    /// </summary>
    private long[] BuildHeader(

    ) {
      long[]
        Header = new long[]{
          UNDECLARED_RESULTS_MASK,
          0L,
          0L
        };
      Stage
        MyType = this.geometryType;
      Header[1] = MyType == Stage.Multipart ? StageCodes.ToCode(Stage.Polygon) : StageCodes.ToCode(MyType);
      Header[2] = this.key;
      return Header;
    }

    /// <summary>
    /// Each payload is the bare geometry with no position; returning null after the last part ends
    /// the stream. SetParts must be called first.
    /// </summary>
    protected override byte[] GetAdditionalData(

    ) {
      if(!(this.parts.MoveNext())){
        return null;
      }
      NativeGeometry
        MyField = this.parts.Current;
      MemoryStream
        ReturnValue = new MemoryStream();
      try {
        BinaryWriter
          Token = new BinaryWriter(ReturnValue);
        try {
          Token.WriteRecordArray(MyField);
          return ReturnValue.ToArray();
        } finally {
          if(Token != null){
            ((IDisposable)(Token)).Dispose();
          }
        }
      } finally {
        if(ReturnValue != null){
          ((IDisposable)(ReturnValue)).Dispose();
        }
      }
    }

    /// <summary>
    /// Repeated calls return early; only the parts enumerator is released.
    /// </summary>
    public override void Dispose() {
      if (this.disposed) {
        return;
      }
      IEnumerator<NativeGeometry>
        MyField = this.parts;
      if (MyField != null) {
        MyField.Dispose();
      }
      this.disposed = true;
      GC.SuppressFinalize(
        this
      );
    }
  }
}
