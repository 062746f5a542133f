/*
 * Extension methods that write values to a BinaryWriter, first rejecting a null writer (and, where
 * one is taken, a null geometry or envelope) with ArgumentNullException.
 */
using System;
using System.IO;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryWriterExtensions
{
  public static void WriteInt64Array(this BinaryWriter writer, long[] values)
  {
    if (writer == null)
      throw new ArgumentNullException(StringResourceDecoder.Decrypt("7ńʦͧϪчԭ֫٭ܫ߭", 60659));
    // Each element is written as eight bytes with no count in front, so a reader must already know
    // the length.
    for (int index = 0; index < values.Length; index++)
      writer.Write(values[index]);
  }

  public static void WriteGeometry(this BinaryWriter writer, Geometry geometry)
  {
    if (writer == null)
      throw new ArgumentNullException(StringResourceDecoder.Decrypt("7ńʦɬΩ֫Яӱۯرᕷ晹Ꙛⱽ♿㑁㩃佅ᡇᩉ㩋⅍匏㥑灓㽕⑷桹⭛㩝莑⥣㽥ȧ̩⭫㕭", 62922));
    if (geometry == null)
      throw new ArgumentNullException(StringResourceDecoder.Decrypt("7ńȵ̧ͧЪ̨Ѯԭ۱֭֫ݳٯας߱䭳晵晷杹᩻⭽畿瑁㡃㡅券⹉ᡋ", 60520));
    // The geometry is passed to one helper, and that result is then written to the writer by
    // another.
    SingletonHolder85.Invoke(SingletonHolder84.Invoke(geometry), writer);
  }

  public static void WriteEnvelope(this BinaryWriter writer, Envelope envelope)
  {
    if (writer == null)
      throw new ArgumentNullException(StringResourceDecoder.Decrypt("7ńʦɬΩ֫Яӱۯرᕷ晹Ꙛⱽ♿㑁㩃佅ᡇᩉ㩋⅍匏㥑灓㽕⑷桹⭛㩝莑⥣㽥ȧ̩⭫㩭桯Ｗ", 63141));
    if (envelope == null)
      throw new ArgumentNullException(StringResourceDecoder.Decrypt("7ńȵ̧ͧЪ̨Ѯԭ۱֭֫ݳٯας߱䭳晵晷杹᩻⭽畿瑁㡃㡅券⹉ᡋ", 59518));
    // Four values are written in this fixed order, and a reader must follow the same order to
    // rebuild the envelope.
    writer.Write(InstanceHolder28011.Invoke(envelope));
    writer.Write(InstanceHolder28111.Invoke(envelope));
    writer.Write(InstanceHolder27811.Invoke(envelope));
    writer.Write(InstanceHolder27911.Invoke(envelope));
  }
}
