/*
 * Ribbon button that runs an AboutItem, created by the ItemButton base, and repeats that item's
 * caption as its label.
 */
using System.Windows;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Service.About;
using static SoldeVik.TelroDor.UI.Service.About.AboutItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class AboutButton : ItemButton<AboutItem>
{
    public AboutButton()
    {
        Caption = item.Caption;
    }
}
