/*
 * Holds the two file extension constants, writes a KmlDataset to a path as unindented XML, and
 * maps a KmlGeometryKind to a decoded string, rejecting any other kind.
 */
using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal static class KmlFiles
  {
    #region Fields

    public const string KmlExtension = ".kml";
    public const string KmzExtension = ".kmz";

    #endregion

    #region Methods

    public static void SaveTo(this IKmlDocument? document, string path)
    {
      // Only a KmlDataset is written; null or any other IKmlDocument returns silently and leaves
      // the path untouched.
      if (document is KmlDataset d)
      {
        d.ToXml().Save(path, SaveOptions.DisableFormatting);
      }
    }

    public static string ToKmlString(KmlGeometryKind kind)
    {
      switch (kind)
      {
        case KmlGeometryKind.KML:
          return StringResourceDecoder.Decrypt("", 60543);
        case KmlGeometryKind.KMZ:
          return StringResourceDecoder.Decrypt("", 58786);
        default:
          // Any kind other than KML or KMZ, such as an undefined value cast to the enum, throws
          // with the kind inside the message.
          throw new ArgumentException($"{StringResourceDecoder.Decrypt("", 57481)}{kind}{StringResourceDecoder.Decrypt("", 61460)}");
      }
    }

    #endregion
  }
}
