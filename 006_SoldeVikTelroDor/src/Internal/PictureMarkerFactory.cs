/*
 * Builds CIM picture markers from image sources named by URL, which are resolved against a base
 * path fixed at construction. CreateMarker loads the requested image and falls back to a default
 * marker. Both go through LoadMarker, which reads the source, retries once with a resolved form of
 * the URL when the content check fails, deserializes a marker, and then sets its colour, image,
 * size and placement.
 */
using System;
using System.Text;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PictureMarkerFactory
    {
        internal const string DefaultPushpinUrl = "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png";

        private readonly string basePath;

        internal PictureMarkerFactory(string basePath)
        {
            this.basePath = basePath;
        }

        /// <summary>
        /// Applies the given scale but a zero Y offset and a fixed colour. It can still return
        /// null, because it goes through LoadMarker.
        /// </summary>
        internal CIMPictureMarker CreateDefaultMarker(float scale = 1f)
        {
            return LoadMarker(StringDecoder.Decode("", 59534), scale, 0f, ColorBuilder.Build(ColorSource.Instance));
        }

        internal CIMPictureMarker CreateMarker(string url, float scale, float offsetY, CIMColor color)
        {
            CIMPictureMarker cimPictureMarker = LoadMarker(url, scale, offsetY, color);
            // The fallback uses scale 1 and drops the requested scale, offset and colour. The
            // result can still be null if the default marker also fails to load.
            if (((cimPictureMarker == null) ? 0 : 1) == 0)
            {
                cimPictureMarker = CreateDefaultMarker(1f);
            }
            return cimPictureMarker;
        }

        /// <summary>
        /// Returns null instead of throwing for an empty URL, empty or failing content, a result
        /// that is not a picture marker, or any exception, which is logged.
        /// </summary>
        private CIMPictureMarker LoadMarker(string url, float scale, float offsetY, CIMColor color)
        {
            int num;
            if (SpatialReferenceStringChecker.IsEmpty(url))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                return null;
            }
            try
            {
                using (FileDownloader source = SourceOpener.ohr(url, this.basePath))
                {
                    string text = SourceReader.oht(source);
                    int num2;
                    if (SpatialReferenceStringChecker.IsEmpty(text))
                    {
                        num2 = 0;
                    }
                    else
                    {
                        num2 = 1;
                    }
                    if (num2 == 0)
                    {
                        return null;
                    }
                    // When the content check fails, the source is read once more with the URL
                    // passed through PathResolver.Resolve. That second text must be non-empty and
                    // pass the same check, or null is returned.
                    if ((!ContentValidator.Exists(text) ? 0 : 1) == 0)
                    {
                        using (FileDownloader fallbackSource = SourceOpener.ohr(PathResolver.Resolve(url), this.basePath))
                        {
                            text = SourceReader.oht(fallbackSource);
                            if (((!SpatialReferenceStringChecker.IsEmpty(text)) ? 0 : 1) != 0 || (!ContentValidator.Exists(text) ? 0 : 1) == 0)
                            {
                                return null;
                            }
                        }
                    }
                    // The as cast gives null when the deserialized object is not a
                    // CIMPictureMarker, which skips the setters and falls through to return null.
                    CIMPictureMarker cimPictureMarker = CimDeserializer.Deserialize(CimContext.Instance, text) as CIMPictureMarker;
                    if (((cimPictureMarker != null) ? 0 : 1) == 0)
                    {
                        MarkerColorizer.Apply(cimPictureMarker, color);
                        MarkerUrlSetter.Set(cimPictureMarker, MarkerImageReader.Read(text));
                        // The size is the converted value of 32 multiplied by scale, so a scale of
                        // 0.5 gives half of that converted size.
                        MarkerSizeSetter.Set(cimPictureMarker, UnitConverter.Convert(32d) * (double)scale);
                        MarkerOffsetXSetter.Set(cimPictureMarker, 0d);
                        MarkerRotationSetter.Set(cimPictureMarker, 0d);
                        MarkerOffsetYSetter.Set(cimPictureMarker, (double)offsetY);
                        MarkerVisibilitySetter.Set(cimPictureMarker, false);
                        return cimPictureMarker;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers only see a null marker.
                ErrorLogger.Log(ex);
            }
            return null;
        }
    }
}
