using SoldeVik.TelroDor.UI.Tools.Features2Points;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the features to points page that sets the points' type, interval and direction.
/// </summary>
internal static class InstanceHolder2089
{
    public static PointTypeViewModel CreatePointOptions(IRangeParameter intervalLengthParameter, IRangeParameter intervalCountParameter,
        EnumValueParameter<PointCategory> pointTypeParameter, EnumValueParameter<PointDirection> pointDirectionParameter)
        => new PointTypeViewModel(intervalLengthParameter, intervalCountParameter, pointTypeParameter, pointDirectionParameter);
}
