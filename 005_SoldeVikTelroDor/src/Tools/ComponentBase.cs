/*
 * Base for tool components. Each instance registers itself with SharedHolder039 when it is built.
 * Name, DisplayName and HelpId resolve the catalog tool registered for the runtime type.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools
{
    public abstract class ComponentBase : IDisplayable, INamed
    {
        protected ComponentBase()
        {
            // This runs in the base constructor, before any subclass constructor body, so the
            // registration receives an object that is not yet fully built.
            SharedHolder039.Register(this);
        }

        public string Name
        {
            get
            {
                return HelpTextProvider.GetName(this.ResolveComponent<ToolCatalog.ITool>());
            }
        }
        /// <summary>
        /// Name as exposed to user
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The resource key is Name followed by a fixed suffix.
                return this.GetLocalizedKey(null, StringResourceDecoder.Decrypt("", 61791));
            }
        }
        public int HelpId
        {
            get
            {
                return this.ResolveComponent<ToolCatalog.ITool>().HelpId;
            }
        }
    }
}
