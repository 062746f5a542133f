/*
 * Holds the tool notification options stored under "ToolNotifications" as Show and Sounds
 * sub-objects, plus static helpers for default sound paths and the list of selectable sound files.
 * SoundSettings refers to two of these helpers only by name strings in its attributes. The default
 * success and failure paths join Slot265.GetSoundFolder() with a fixed file name, and on any
 * exception they log it and return ". Error". GetSoundFiles searches the sound folder and its
 * subfolders once per supported extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Tools.Settings
{
   [Customizable(CustomizableAttribute.CustomizationGroup.General, RegistryKey = "ToolNotifications")]
   internal sealed class NotificationsSettings : ComponentBase
   {
      /// <summary>
      /// This array is public and mutable, and each entry drives one recursive search in
      /// GetSoundFiles; every entry keeps its leading dot because it is appended to a fixed pattern
      /// prefix.
      /// </summary>
      public static string[] SupportedAudioTypes = { ".wav", ".wave", ".aif", ".aifc", ".aiff", ".snd" };

      public static string GetDefaultSoundFolder()
      {
         // Starts from the Windows folder path and applies one Transform and one Compose step,
         // each with two fixed strings.
         return InstanceHolder1598.Compose(InstanceHolder04110.Transform(Environment.GetFolderPath(Environment.SpecialFolder.Windows), StringResourceDecoder.Decrypt("", 61856), StringResourceDecoder.Decrypt("", 61603)), StringResourceDecoder.Decrypt("", 59636), StringResourceDecoder.Decrypt("", 61083));
      }

      [CustomizableProperty(null, DontSortValues = true)]
      public ShowSettings Show { get; set; }

      [CustomizableProperty(null)]
      public SoundSettings Sounds { get; set; }

      public static string GetDefaultSuccessSound()
      {
         return GetDefaultSuccessSoundInternal();
      }

      /// <summary>
      /// An exception from the folder lookup or Path.Combine is logged and replaced by the literal
      /// ". Error", so callers always get a non-null string.
      /// </summary>
      private static string GetDefaultSuccessSoundInternal()
      {
         try
         {
            return Path.Combine(Slot265.GetSoundFolder(), "tada.wav");
         }
         catch (Exception ex)
         {
            SingletonHolder0384.LogError(ex, "No match case");
         }
         return ". Error";
      }

      public static string GetDefaultFailureSound()
      {
         return GetDefaultFailureSoundInternal();
      }

      /// <summary>
      /// Same fallback as the success sound, with chord.wav as the file name.
      /// </summary>
      private static string GetDefaultFailureSoundInternal()
      {
         try
         {
             return Path.Combine(Slot265.GetSoundFolder(), "chord.wav");
         }
         catch (Exception ex)
         {
             SingletonHolder0384.LogError(ex, "No match case");
         }
         return ". Error";
      }

      private static string[] GetSoundFiles()
      {
         string path;
         // A missing folder returns null rather than an empty array.
         if (!Directory.Exists(path = Slot265.GetSoundFolder()))
         {
            return null;
         }
         List<string> list = new List<string>();
         SearchOption searchOption = SearchOption.AllDirectories;
         string[] array = SupportedAudioTypes;
         for (int i = 0; i < array.Length; i++)
         {
            string searchPattern = array[i];
            list.AddRange(Directory.EnumerateFiles(path, string.Concat(StringResourceDecoder.Decrypt("", 59853), searchPattern), searchOption));
         }
         // Sorting happens after all extensions are gathered, so the list is ordered by full path
         // instead of grouped by extension; each path is then transformed with two fixed strings.
         list.Sort();
         return list.Select((string x) => InstanceHolder04110.Transform(x, StringResourceDecoder.Decrypt("", 59340), StringResourceDecoder.Decrypt("", 60684))).ToArray();
      }
   }

   #region ShowSettings

   internal sealed class ShowSettings
   {
      [CustomizableProperty(true, DefaultValue = true)]
      public bool ForXToolsProTools { get; set; }

       [CustomizableProperty(true, DefaultValue = false)]
      public bool ForGeoprocessingTools { get; set; }

       [CustomizableProperty(true, DefaultValue = true)]
      public bool ClearNotifications { get; set; }
   }

   #endregion

   #region SoundSettings

   internal sealed class SoundSettings
   {
      [CustomizableProperty(true, DefaultValue = true)]
      public bool PlaySound { get; set; }

      /// <summary>
      /// Both getter names point to private static methods declared in NotificationsSettings, not
      /// in this class.
      /// </summary>
      [CustomizableProperty(null, DefaultValueGetterName = "GetDefaultSuccessSoundInternal", ValuesGetterName = "GetSoundFiles")]
      public string SuccessSound { get; set; }

      [CustomizableProperty(null, DefaultValueGetterName = "GetDefaultFailureSoundInternal", ValuesGetterName = "GetSoundFiles")]
      public string FailureSound { get; set; }
   }

   #endregion
}
