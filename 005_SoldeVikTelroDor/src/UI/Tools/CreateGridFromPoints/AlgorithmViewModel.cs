/*
 * Presents the algorithm choice and neighbor limit as one parameter page. The constructor passes
 * both parameters to the base page, wraps each in a selector, and registers validation under that
 * selector's property name.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.CreateGridFromPoints;

public sealed class AlgorithmViewModel : ParameterPageViewModel
{
  private readonly EnumValueParameter<IDWAlgorithmType> _algorithmTypeParameter;
  private readonly IntValueParameter _maxNeighborsParameter;

  public AlgorithmViewModel(EnumValueParameter<IDWAlgorithmType> algorithmTypeParameter, IntValueParameter maxNeighborsParameter)
    : base(new IParameter[] { algorithmTypeParameter, maxNeighborsParameter })
  {
    _algorithmTypeParameter = algorithmTypeParameter;

    _maxNeighborsParameter = maxNeighborsParameter;

    AlgorithmTypeViewModel = new EnumSelectorViewModel<IDWAlgorithmType>(_algorithmTypeParameter) { IsNullable = false };
    AddValidation(nameof(AlgorithmTypeViewModel), _algorithmTypeParameter);

    // A distance selector is reused for this integer count, with units hidden and an empty entry
    // disallowed.
    MaxNeighborsViewModel = new DistanceSelectorViewModel(_maxNeighborsParameter) { ShowUnits = false, AllowEmpty = false };
    AddValidation(nameof(MaxNeighborsViewModel), _maxNeighborsParameter);
  }

  public EnumSelectorViewModel<IDWAlgorithmType> AlgorithmTypeViewModel { get; }

  public DistanceSelectorViewModel MaxNeighborsViewModel { get; }

  /// <summary>
  /// Only the presence of a count is checked here, so a value of 0 still makes the page complete.
  /// </summary>
  public override bool Complete => !_algorithmTypeParameter.IsEmpty2 &&
                                   _maxNeighborsParameter.Value.HasValue;

  /// <summary>
  /// The filter drops a null or empty base error, so the result is then an empty string rather than
  /// a blank line.
  /// </summary>
  public override string Error => string.Join(Environment.NewLine,
    new[] { base.Error }
      .Where(e => !string.IsNullOrEmpty(e)));
}
