/*
 * Validates the fishnet tool's parameters one at a time by adding errors and warnings to the
 * message log it is given. ValidateParameterInternal, the per-parameter override, reads the
 * CellShape choice and, for the default or rectangular shape, passes the parameter to
 * ValidateParameterAsync, which dispatches on the parameter's name. The HexagonParameter choice
 * decides which one of cell width, height or area is checked. The same log instance is returned.
 */
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    public sealed partial class CreateFishnetTool : ToolBase
    {
        private async Task<IMessageLog> ValidateParameterAsync(IParameter param, IMessageLog result)
        {
            // Dispatch is by exact parameter name; names not listed add nothing, so the log passes
            // through unchanged.
            switch (param.Name)
            {
                case "OutputFeatureClass":
                    // The output is checked against the source of the MaskLayer parameter; if they
                    // are incompatible, an error is added.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["MaskLayer"], param))
                    {
                        result.AddError(SoldeVik.TelroDor.Tools.Properties.Resources.XFISHNET_FACTORY_INVALID);
                    }
                    break;
                case "Extent":
                    result.AddError(new ExtentTextBuilder { extentParameter = (EnvelopeParameter)param }.BuildExtentText());
                    break;
                case "CellWidth":
                    // Cell width is checked only when HexagonParameter holds its default value.
                    // The height and area cases below each require a different value, so each mode
                    // checks one size parameter at most.
                    if (((EnumValueParameter<HexagonParameter>)Parameters["HexagonParameter"]).Value == default(HexagonParameter))
                    {
                        var sideLength = (LinearUnitParameter)param;
                        // An error is added only for an enabled parameter the user changed, and
                        // only when it is empty, zero or negative. For example, a width of 0
                        // errors and a width of 0.5 passes.
                        if (sideLength.IsEnabled && sideLength.IsChanged && (sideLength.IsEmpty2 || sideLength.Value <= 0))
                            result.AddError(SoldeVik.TelroDor.Tools.Properties.Resources.XFishnet_HEXAGON_ANGLE_ERROR);
                        Units sideUnits = sideLength.SelectedUnits;
                        // A linear unit over a geographic extent adds a warning rather than an
                        // error, so validation can still pass.
                        if (IsExtentGeographic() && UnitCatalog.LinearUnits.Contains(sideUnits))
                            result.AddWarning(SoldeVik.TelroDor.Tools.Properties.Resources.XFISHNET_INSCRIBED_CIRCLE_4_PLANAR);
                    }
                    break;
                case "CellHeight":
                    if (((EnumValueParameter<HexagonParameter>)Parameters["HexagonParameter"]).Value == HexagonParameter.INSCRIBED_CIRCLE_RADIUS)
                    {
                        var radius = (LinearUnitParameter)param;
                        if (radius.IsEnabled && radius.IsChanged && (radius.IsEmpty2 || radius.Value <= 0))
                            result.AddError(SoldeVik.TelroDor.Tools.Properties.Resources.XFISHNET_RADIUS_INVALID);
                        Units radiusUnits = radius.SelectedUnits;
                        if (IsExtentGeographic() && UnitCatalog.LinearUnits.Contains(radiusUnits))
                            result.AddWarning(SoldeVik.TelroDor.Tools.Properties.Resources.XFISHNET_INSCRIBED_CIRCLE_4_PLANAR);
                    }
                    break;
                case "CellArea":
                    // Unlike width and height, area carries no unit, so there is no
                    // geographic-extent warning here.
                    if (((EnumValueParameter<HexagonParameter>)Parameters["HexagonParameter"]).Value == HexagonParameter.AREA)
                    {
                        var area = (NumericParameter)param;
                        if (area.IsEnabled && area.IsChanged && (area.IsEmpty2 || area.Value <= 0))
                            result.AddError(SoldeVik.TelroDor.Tools.Properties.Resources.XFISHNET_AREA_INVALID);
                    }
                    break;
            }
            return await Task.FromResult(result);
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields first so the caller regains control before Parameters is read.
            await Task.Yield();
            FishnetCellShape cellShape = ((EnumValueParameter<FishnetCellShape>)Parameters["CellShape"]).Value;
            if (cellShape == default(FishnetCellShape))
            {
                return await ValidateParameterAsync(param, result);
            }
            if (cellShape == FishnetCellShape.RECTANGULAR)
            {
                return await ValidateParameterAsync(param, result);
            }
            // Any other cell shape skips every name-based check and returns the log unchanged.
            return result;
        }
    }
}
