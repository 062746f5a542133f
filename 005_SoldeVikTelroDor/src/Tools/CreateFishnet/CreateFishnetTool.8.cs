using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    public sealed partial class CreateFishnetTool : ToolBase
    {
        private async Task<IMessageLog> ValidateParameterAsync(IParameter param, IMessageLog result)
        {
            switch (param.Name)
            {
                case "externalPath":
                    if (!await ValidateFactoryAsync(Parameters[FactoryConstructor], param))
                    {
                        result.AddError(Constants.XFISHNET_FACTORY_INVALID);
                    }
                    break;
                case "external":
                    result.AddError(await ValidateExtentAsync((EnvelopeParameter)param));
                    break;
                case "open":
                    if (((EnumValueParameter<HexagonParameter>)Parameters[HexagonOrientation]).Value == default(HexagonParameter))
                    {
                        var sideLength = (LinearUnitParameter)param;
                        if (sideLength.IsEnabled && sideLength.IsChanged && (sideLength.IsEmpty2 || sideLength.Value <= 0))
                            result.AddError(Constants.XFishnet_HEXAGON_ANGLE_ERROR);
                        Units sideUnits = sideLength.SelectedUnits;
                        if (IsGeographic && sideUnits < Units.UnitLinear && sideUnits != Units.UnitNaUnit)
                            result.AddWarning(Constants.XFISHNET_INSCRIBED_CIRCLE_4_PLANAR);
                    }
                    break;
                case "create":
                    if (((EnumValueParameter<HexagonParameter>)Parameters[HexagonOrientation]).Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS)
                    {
                        var radius = (LinearUnitParameter)param;
                        if (radius.IsEnabled && radius.IsChanged && (radius.IsEmpty2 || radius.Value <= 0))
                            result.AddError(Constants.XFISHNET_RADIUS_INVALID);
                        Units radiusUnits = radius.SelectedUnits;
                        if (IsGeographic && radiusUnits < Units.UnitLinear && radiusUnits != Units.UnitNaUnit)
                            result.AddWarning(Constants.XFISHNET_INSCRIBED_CIRCLE_4_PLANAR);
                    }
                    break;
                case "execute":
                    if (((EnumValueParameter<HexagonParameter>)Parameters[HexagonOrientation]).Value == HexagonParameter.AREA)
                    {
                        var area = (NumericParameter)param;
                        if (area.IsEnabled && area.IsChanged && (area.IsEmpty2 || area.Value <= 0))
                            result.AddError(Constants.XFISHNET_AREA_INVALID);
                    }
                    break;
            }
            return await Task.FromResult(result);
        }

        private async Task<IMessageLog> CreateCellsAsync(IMessageLog result, IParameter param)
        {
            await Task.Yield();
            FishnetCellShape cellShape = ((EnumValueParameter<FishnetCellShape>)Parameters[CreateShape]).Value;
            if (cellShape == default(FishnetCellShape))
            {
                return await RunCreateShape(result, param);
            }
            if (cellShape == FishnetCellShape.RECTANGULAR)
            {
                return await RunGPCreateFishnet(result, param);
            }
            return result;
        }
    }
}
