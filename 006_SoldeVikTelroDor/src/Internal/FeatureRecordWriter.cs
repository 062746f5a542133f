/*
 * Sends polyline features to the native engine through the CipherContext2 base and reads the
 * results back. SetOptions, the envelope setters and SetFeatures fill the state that WriteRecord
 * packs into a header. GetAdditionalData then hands over one feature per call from the stored
 * enumerator. ReadFeature decodes each returned record, and GetFeatures joins consecutive records
 * with the same position into one multi-part polyline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal {
  internal sealed class FeatureRecordWriter : CipherContext2 {

    /// <summary>
    /// Bit 1 of the header flags, set only when the options are enabled.
    /// </summary>
    private const long
      UNDECLARED_RESULTS_MASK    = 1L;
    private ExportOptions2
      options;
    /// <summary>
    /// Null means no extent: flag 8 then stays clear and no envelope follows the header.
    /// </summary>
    private Envelope2
      envelope;
    private IEnumerator<PositionedItem<PolylineGeometry>>
      features;
    private bool
      disposed;

    public FeatureRecordWriter(

      ProgressNotifier Notifier
    )
    : base(
      Channel.Features,
      ExportFormat.PolylineFeatures,
      Notifier
    ) {

    }

    public void SetOptions(

      ExportOptions2 Value
    ) {
      this.options = Value;
    }

    /// <summary>
    /// Stores the envelope in the same field that SetEnvelope fills; passing null clears the
    /// extent.
    /// </summary>
    public void SetGeometry(

      Envelope2 Value
    ) {
      this.envelope = Value;
    }

    public void SetEnvelope(

      double Left,
      double Bottom,
      double Right,
      double Top
    ) {
      this.envelope = new Envelope2(
        Left,
        Bottom,
        Right,
        Top
      );
    }

    public void SetFeatures(

      IEnumerable<PositionedItem<PolylineGeometry>> UpdateCursor
    ) {
      // Disposes any earlier enumerator before replacing it, so only the latest cursor stays open.
      IEnumerator<PositionedItem<PolylineGeometry>>
        MyEnumerator = this.features;
      if(MyEnumerator != null){
        MyEnumerator.Dispose();
      }
      this.features = UpdateCursor.GetEnumerator();
    }

    /// <summary>
    /// SetOptions must be called first, since options is read without a null check. The header is
    /// four longs (1, the flags, 0, 0), followed by the envelope only when one is set. For example,
    /// enabled options with an envelope give flags 1 | 8 = 9.
    /// </summary>
    public void WriteRecord() {
      long
        Flags = 0L;
      if(this.envelope != null){
        Flags |= 8L;
      }
      if(this.options.Enabled){
        Flags |= UNDECLARED_RESULTS_MASK;
      }
      MemoryStream
        Commands = new MemoryStream();
      try {
        BinaryWriter
          Token = new BinaryWriter(Commands);
        try {
          Token.Write(1L);
          Token.Write(Flags);
          Token.Write(0L);
          Token.Write(0L);
          if(this.envelope != null){
            Token.WriteDescriptor(this.envelope);
          }
          int
            ReturnValue = this.ProcessBlock(Commands.ToArray());
          // A negative result from Execute is an error code and is thrown; zero or more counts as
          // success.
          if(ReturnValue < 0){
            throw Errors.FromCode(
              ReturnValue
            );
          }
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

    /// <summary>
    /// Each payload is the feature's 64-bit position followed by its polyline. Returning null once
    /// the enumerator is exhausted ends the feature stream. SetFeatures must be called first.
    /// </summary>
    protected override byte[] GetAdditionalData(

    ) {
      if(!(this.features.MoveNext())){
        return null;
      }
      PositionedItem<PolylineGeometry>
        MyField = this.features.Current;
      MemoryStream
        ReturnValue = new MemoryStream();
      try {
        BinaryWriter
          Token = new BinaryWriter(ReturnValue);
        try {
          Token.Write(MyField.Offset);
          Token.WriteSignedCountedItems(MyField.Item);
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
    /// Lazily reads records until ReadFeature returns null and merges runs of equal positions. Only
    /// consecutive records merge: positions 3, 3, 5 yield item 3 with both records' parts and then
    /// item 5, while 3, 5, 3 yield three items. An empty stream yields nothing.
    /// </summary>
    public IEnumerable<PositionedItem<PolylineGeometry>> GetFeatures(

    ) {
      PolylineGeometry
        Current = null;
      long?
        CurrentPosition = null;
      PositionedItem<PolylineGeometry>
        MyField;
      while((MyField = this.ReadFeature()) != null){
        long
          Position = MyField.Offset;
        PolylineGeometry
          Geometry = MyField.Item;
        // HasValue is needed because GetValueOrDefault gives 0 before the first record, so a first
        // record at position 0 must not merge into an empty run.
        if(Position == CurrentPosition.GetValueOrDefault() && CurrentPosition.HasValue){
          foreach(Part[] MyPart in Geometry.Parts){
            Current.AddPart(
              MyPart
            );
          }
        }else{
          // Closes the previous run; on the first record CreateItem returns null and nothing is
          // yielded.
          PositionedItem<PolylineGeometry>
            Merged = this.CreateItem(
              Current,
              CurrentPosition
            );
          if(Merged != null){
            yield return Merged;
          }
          Current = new PolylineGeometry(
            Geometry.Parts
          );
          CurrentPosition = Position;
        }
      }
      PositionedItem<PolylineGeometry>
        Last = this.CreateItem(
          Current,
          CurrentPosition
        );
      if(Last != null){
        yield return Last;
      }
    }

    /// <summary>
    /// Returns null when no run has started yet.
    /// </summary>
    private PositionedItem<PolylineGeometry> CreateItem(

      PolylineGeometry InitialValue,
      long? OIDOffset
    ) {
      PolylineGeometry
        MyField = InitialValue;
      if(MyField == null || !OIDOffset.HasValue){
        return null;
      }
      return new PositionedItem<PolylineGeometry>(
        InitialValue,
        OIDOffset.Value
      );
    }

    /// <summary>
    /// Returns null when Receive has no more data. A record holds a 64-bit position and then a
    /// polyline; a negative position is an engine error code, narrowed to int and thrown.
    /// </summary>
    public PositionedItem<PolylineGeometry> ReadFeature(

    ) {
      byte[]
        MyField = this.FinishOutput();
      if(MyField == null){
        return null;
      }
      MemoryStream
        ReturnValue = new MemoryStream(MyField);
      try {
        BinaryReader
          Reader = new BinaryReader(ReturnValue);
        try {
          long
            Position = Reader.ReadInt64();
          if(Position < 0L){
            throw Errors.FromCode(
              (int)(Position)
            );
          }
          return new PositionedItem<PolylineGeometry>(
            Reader.ReadZgWithIndices(),
            Position
          );
        } finally {
          if(Reader != null){
            ((IDisposable)(Reader)).Dispose();
          }
        }
      } finally {
        if(ReturnValue != null){
          ((IDisposable)(ReturnValue)).Dispose();
        }
      }
    }

    /// <summary>
    /// Guarded by disposed, so repeated calls return early; only the feature enumerator is
    /// released.
    /// </summary>
    public override void Dispose() {
      if(this.disposed){
        return;
      }
      IEnumerator<PositionedItem<PolylineGeometry>>
        MyField = this.features;
      if(MyField != null){
        MyField.Dispose();
      }
      this.disposed = true;
      GC.SuppressFinalize(
        this
      );
    }
  }
}
