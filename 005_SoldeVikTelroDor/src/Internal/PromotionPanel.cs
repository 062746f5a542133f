/*
 * Shows a one-time promotion panel and records that it was shown in a registry flag whose key is
 * built from the add-in version. Initialize returns early once the flag is set, unless force is
 * passed. Otherwise it loads embedded JSON localizations, takes the first entry and replaces its
 * description. It then hands that entry to the promotion manager with the main window handle and
 * current dock, and forwards the manager's action requests to the handler below. The flag is
 * written only after all of this succeeds. Any exception is logged and leaves the flag unset, so a
 * later call tries again.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Windows.Interop;

using Promotion;

namespace SoldeVik.TelroDor.Internal;

internal static class PromotionPanel
{
    static readonly string promoContentBase, promoContentVersion;

    static RegistryFlag promotionShown;

    public static bool HasPromotions => promotionShown.Value;


    static PromotionPanel()
    {
        promoContentBase = $"Software\\{"Company"}\\{"XTools"}\\{XToolsGlobals.VersionInfo.Version}\\Promotion";
        promoContentVersion = "0.0.0.0";
        // Defaults to false, so the panel is shown on the first Initialize call for a version.
        promotionShown = new RegistryFlag(promoContentBase, promoContentVersion, false);
    }

    public static void Initialize(bool force = false)
    {
        try
        {
            if (!force && promotionShown.Value)
                return;

            var dummyContent = Tools.WhatsNew.Resource.Text;

            var settings = new DataContractJsonSerializerSettings
            {
                SerializeReadOnlyTypes = true,
                EmitTypeInformation = System.Runtime.Serialization.EmitTypeInformation.Never,
                KnownTypes = new Type[] { typeof(Promotion.Link), typeof(Promotion.ActionLink), typeof(Promotion.Card), typeof(Promotion.Localization), typeof(Promotion.BaseLink) },
            };

            Promotion.Localization localized = null;
            // First throws on an empty array, and the catch below then logs it.
            localized = JsonHelper.FromJson<Promotion.Localization[]>(dummyContent, settings).First();

            localized.Description = "You are using X-Tools Pro for free as a public sector employee.";


            var manager = PromotionManager.Instance;
            manager.ActionNeeded += Instance_ActionNeeded;

            var helper = new WindowInteropHelper(System.Windows.Application.Current.MainWindow);
            manager.Initialize(localized, helper.Handle, GetCurrentDock());

            // Set last so that a failure in any earlier step does not mark the panel as shown.
            promotionShown.Value = true;
        }
        catch (Exception ex)
        {
            M(ex, "Failed to initialize promoContentBase");
        }
    }

    private static void Instance_ActionNeeded(object sender, Promotion.ActionEventArgs e)
    {
        // Only this action name opens the extension manager, and other actions are ignored.
        if (e.ActionName == "ProExtensionManager")
        {
            PromotionCommands.OpenExtensionManager.Execute(null);
        }
    }
}
