/*
 * Supplies a tool component's category caption, description, help link, title and internal name.
 * It resolves the catalog tool registered for the component's runtime type, or looks up localized
 * strings. Description and HelpUrl build resource keys from the inherited Name plus a fixed suffix
 * through GetLocalizedKey. Category and InternalName instead need the registration to implement
 * ToolCatalog.ICategorizedTool.
 */
using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.Internal
{
    public abstract class CategorizedComponent : ComponentBase, IToolMetadata, IDisplayable, INamed, ITitled
    {
        public string Category
        {
            get
            {
                // The raw category of the resolved tool is passed through CaptionOf, so this and
                // the gallery groups show the same caption.
                return CaptionOf(this.ResolveComponent<ToolCatalog.ICategorizedTool>().Category);
            }
        }
        // The caption of a tool category, as the tools and the main gallery's groups show it.
        internal static string CaptionOf(ToolCatalog.ToolCategory2 category)
        {
            // The key is a fixed prefix followed by the category's string form. It is read for the
            // current culture from ResourceManagerHost's manager rather than the default one.
            return StringHelpers.LocalizeWith(
                    $"{StringResourceDecoder.Decrypt("シᥭㅉり包⍭㭯゙㙱⍳㵵㕷㽹㭻㭽゙㙱⥳㽵ㅷ㭹??㕟", 62694)}{category}",
                    ResourceManagerHost.ResourceManager);
        }
        public string Description
        {
            get
            {
                return this.GetLocalizedKey(null, StringResourceDecoder.Decrypt("临䱶⑸‱ㄺぼ㭾䥠ㅂ慄⍦?穪捬儮Ⅰ汲ㅴ捶┸??摚", 62583));
            }
        }
        public string HelpUrl
        {
            get
            {
                return this.GetLocalizedKey(null, StringResourceDecoder.Decrypt("临䱶⑸‱ㄺ好㭾ༀ?.", 58056));
            }
        }

        /// <summary>
        /// Title only mirrors DisplayName from ComponentBase.
        /// </summary>
        public string Title => DisplayName;

        public string InternalName
        {
            get
            {
                return HelpTextProvider.GetName(this.ResolveComponent<ToolCatalog.ICategorizedTool>());
            }
        }

        protected CategorizedComponent()
        {
        }
    }
}
