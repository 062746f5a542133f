/*
 * Eight comparison operands, from Equal at 0 through Is and In at 6 and 7.
 */
namespace SoldeVik.UI.Xaml.Common
{
  public enum ComparsionOperand
  {
    Equal = 0,
    NotEqual = 1,
    GreaterThan = 2,
    SmallerThan = 3,
    GreaterOrEqual = 4,
    SmallerOrEqual = 5,
    Is = 6,
    In = 7,
  }
}
