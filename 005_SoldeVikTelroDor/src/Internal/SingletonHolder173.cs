using System;
using System.Globalization;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using Attribute = ArcGIS.Desktop.Editing.Attributes.Attribute;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An attribute's current value as text in the user's culture (read on the host's thread).
/// </summary>
internal static class SingletonHolder173
{
    public static Task<string> GetValueTextAsync(Attribute attribute) => QueuedTask.Run(() => attribute.CurrentValue is IFormattable value ? value.ToString(null, CultureInfo.CurrentCulture) : attribute.CurrentValue?.ToString());
}
