/*
 * Exposes two update-check options without storing state. Every get and set fetches the store
 * through UpdateSettingsStoreProvider and AddInSettingsProvider, then delegates to a matching
 * reader or writer. The values therefore live only in that store.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Tools.Settings
{
   [Customizable(CustomizableAttribute.CustomizationGroup.General, RegistryKey = "Update Notification")]
   internal sealed class UpdateNotificationSettings : ComponentBase
   {
      [CustomizableProperty(true, RegistryKey = "CheckNewVersionEnabled")]
      public bool EnableNewVersionCheck
      {
         get
         {
            return NewVersionCheckReader.Read(UpdateSettingsStoreProvider.GetStore(AddInSettingsProvider.GetSettings()));
         }
         set
         {
            NewVersionCheckWriter.Write(UpdateSettingsStoreProvider.GetStore(AddInSettingsProvider.GetSettings()), value);
         }
      }

      /// <summary>
      /// The attribute gives a default of 14 and Min = 1, and the setter passes value to
      /// CheckPeriodWriter unchanged.
      /// </summary>
      [CustomizableProperty(14, RegistryKey = "Period", Min = 1)]
      public int CheckPeriod
      {
         get
         {
            return CheckPeriodReader.Read(UpdateSettingsStoreProvider.GetStore(AddInSettingsProvider.GetSettings()));
         }
         set
         {
            CheckPeriodWriter.Write(UpdateSettingsStoreProvider.GetStore(AddInSettingsProvider.GetSettings()), value);
         }
      }
   }
}
