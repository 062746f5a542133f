/*
 * Returns an ImageSource for an image key and caches each hit in one of two dictionaries, chosen
 * by the large flag. On the first call that misses the cache, it builds a key-to-name map from a
 * comma-separated embedded resource. It then maps the key to a resource name, falling back to
 * defaultImageKey or to a sentinel that yields null. The name plus a size suffix is looked up in
 * the current application's resources, and only non-null results are cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal
{
   internal static class IconCache
   {
      /// <summary>
      /// Built once, on the first call that gets past the cache checks, and never rebuilt
      /// afterwards.
      /// </summary>
      internal static Dictionary<string, string> resourceNames;
      /// <summary>
      /// Holds images requested with large = true; the small-size requests use secondaryImages.
      /// </summary>
      internal static Dictionary<string, ImageSource> primaryImages;
      internal static Dictionary<string, ImageSource> secondaryImages;

      internal static ImageSource GetImage(string imageKey, string imageKeyType, string defaultImageKey, bool large = true)
      {
         string imagePath;
         ImageSource result;
         ImageSource result2;
         if (primaryImages == null)
         {
            primaryImages = new Dictionary<string, ImageSource>();
         }
         if (secondaryImages == null)
         {
            secondaryImages = new Dictionary<string, ImageSource>();
         }
         // Only the dictionary for the requested size is checked, so a key cached as large still
         // goes through the full lookup when it is asked for small.
         if (large)
         {
            if (primaryImages.ContainsKey(imageKey))
            {
               if (primaryImages.TryGetValue(imageKey, out result))
               {
                  if (result != null)
                  {
                     return result;
                  }
               }
            }
         }
         else if (secondaryImages.ContainsKey(imageKey))
         {
            if (secondaryImages.TryGetValue(imageKey, out result2))
            {
               if (result2 != null)
               {
                  return result2;
               }
            }
         }
         if (resourceNames == null)
         {
            resourceNames = new Dictionary<string, string>();
            // The stream is taken from the assembly that defines Item; if the resource is missing,
            // the map gets only the single entry added below.
            using (Stream stream = typeof(Item).Assembly.GetManifestResourceStream(StringResourceDecoder.Decrypt("", 63038)))
            {
               if (stream != null)
               {
                  using (StreamReader reader = new StreamReader(stream))
                  {
                     string line;
                     while ((line = reader.ReadLine()) != null)
                     {
                        string[] parts = line.Split(',', StringSplitOptions.None);
                        // Lines that do not split into exactly two fields, such as a blank line or
                        // "a,b,c", are skipped; a repeated first field keeps its first value.
                        if (parts.Length == 2)
                        {
                           if (!resourceNames.ContainsKey(parts[0]))
                           {
                              InstanceHolder4766.Store(resourceNames, StaticInstanceHolder254.Normalize(parts[0]), StaticInstanceHolder254.Normalize(parts[1]));
                           }
                        }
                     }
                  }
               }
               // This one fixed key is added when the resource did not supply it, whether or not
               // the stream existed.
               if (!resourceNames.ContainsKey(StringResourceDecoder.Decrypt("", 61919)))
               {
                  SingletonHolder1915.Store(resourceNames, StringResourceDecoder.Decrypt("", 61919), StringResourceDecoder.Decrypt("", 59167));
               }
            }
         }
         if (!resourceNames.TryGetValue(imageKey, out imagePath))
         {
            // For an unmapped key, a match on either of two fixed patterns uses defaultImageKey
            // directly as the path without looking it up in the map; any other key gets the
            // sentinel path.
            imagePath = (SingletonHolder2835.Matches(imageKey, StringResourceDecoder.Decrypt("", 57900)) || SingletonHolder2835.Matches(imageKey, StringResourceDecoder.Decrypt("", 59920))) ? defaultImageKey : StringResourceDecoder.Decrypt("", 58340);
         }
         // The sentinel path returns null before the resource lookup, and nothing is cached, so
         // such keys are resolved again on every call.
         if (SingletonHolder2835.Matches(imagePath, StringResourceDecoder.Decrypt("", 58340)))
         {
            return null;
         }
         // Different suffixes make the same path produce distinct resource keys for the large and
         // small sizes.
         string suffix = large ? StringResourceDecoder.Decrypt("", 62534) : StringResourceDecoder.Decrypt("", 63154);
         ImageSource imageSource = InstanceHolder2867.FindResource(SingletonHolder30411.GetResources(SingletonHolder0404.GetCurrent()), string.Concat(imagePath, suffix)) as ImageSource;
         // A missing resource, or one that is not an ImageSource, is not cached and is looked up
         // again next time.
         if (imageSource != null)
         {
            if (large)
            {
               primaryImages[imageKey] = imageSource;
            }
            else
            {
               secondaryImages[imageKey] = imageSource;
            }
            return imageSource;
         }
         return null;
      }
   }
}
