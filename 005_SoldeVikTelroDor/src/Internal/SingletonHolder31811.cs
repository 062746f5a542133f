using System.Threading.Tasks;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The metro dialog shown in a window, once its lookup is done.
/// </summary>
internal static class SingletonHolder31811
{
    public static BaseMetroDialog dmet(Task<BaseMetroDialog> dialog) => dialog.GetAwaiter().GetResult();
}
