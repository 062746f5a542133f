/*
 * Defines a BindableBase view model whose only member is an empty constructor, so it holds no
 * state.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Controls;

using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.Geometry;

using SoldeVik.Mvvm.Common;



namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class EnvelopeViewModel : BindableBase
  {
    public EnvelopeViewModel()
    {
    }

  }
}
