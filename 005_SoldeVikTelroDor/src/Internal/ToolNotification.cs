/*
 * Notification that shows the shared tool info form instance when clicked.
 */
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ToolNotification : Notification
    {
        protected override void OnClick()
        {
            ToolInfoForm.ShowForm(ToolInfoForm.Instance);
        }
    }
}
