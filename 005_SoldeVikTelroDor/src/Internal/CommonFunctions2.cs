using System;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

// Adds the items of a dynamic menu (the change-data-source menu): a clickable item with its handler and argument, a separator.
internal static class CommonFunctions2
{
    public static void AddMenuItem(DynamicMenu menu, string header, string caption, string imagePath, string tooltip, string disabledTooltip,
        bool isChecked, bool isEnabled, bool isBeginGroup, Delegate handler, object argument) =>
        menu.Add(header, imagePath, caption, tooltip, disabledTooltip, isChecked, isEnabled, isBeginGroup, handler, argument);

    public static void AddMenuSeparator(DynamicMenu menu) => menu.AddSeparator();
}
