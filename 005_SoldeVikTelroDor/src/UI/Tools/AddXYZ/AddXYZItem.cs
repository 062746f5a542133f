/*
 * Exposes AddXYZTool as a UI tool item, adding nothing beyond the base ToolItem constructor.
 */
using SoldeVik.TelroDor.Tools.AddXYZ;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.AddXYZ
{
    public class AddXYZItem : ToolItem<AddXYZTool>
    {
        #region Ctor

        public AddXYZItem() : base() { }

        #endregion
    }
}
