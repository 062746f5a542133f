using ArcGIS.Desktop.Framework.Contracts;
using System.Runtime.CompilerServices;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.CreateFishnet;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Tools.CreateFishnet;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class CreateFishnetViewModel : ToolViewModel<CreateFishnetTool>
    {
        private readonly FishnetCellShapeViewModel _fishCellsVM;

        private readonly OptionsViewModel _optionsVM;

        public CreateFishnetViewModel(CreateFishnetTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            ParameterPages = new ParameterPageViewModel[]
                {
                    // input and output
                    new DestinationSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, "outFishnet"), "[Feature]"),

                    // processing extent
                    new ExtentViewModel((EnvelopeParameter)tool.Parameters["processingExtent"], mapSource),

                    // fishnet cell shape                    
                    _fishCellsVM = new FishnetCellShapeViewModel(
                                //square
                                (LinearUnitParameter)tool.Parameters["rectangleWidth"],
                                (LinearUnitParameter)tool.Parameters["rectangleHeight"],
                                (NumericParameter)tool.Parameters["angle"],
                                (DoubleValueParameter)tool.Parameters["yAxisAngle"],

                                //row/column
                                (IntValueParameter)tool.Parameters["numColumns"],
                                (IntValueParameter)tool.Parameters["numRows"],

                                //rotated rectangles                             
                                (LinearUnitParameter)tool.Parameters["cellWidth1"],
                                (LinearUnitParameter)tool.Parameters["cellWidth2"],

                                //labels
                                (EnumValueParameter<IndexType>)tool.Parameters["hsnOriginLabel"],
                                (EnumValueParameter<IndexType>)tool.Parameters["hsnRotationLabel"],

                                //bounds                              
                                (EnvelopeParameter)tool.Parameters["processingExtent"],

                                //shape
                                (EnumValueParameter<FishnetCellShape>)tool.Parameters["cellShape"],

                                //hexagon scale
                                (EnumValueParameter<HexagonParameter>)tool.Parameters["hexscale"],

                                //dimension measurments
                                (EnumValueParameter<RectangleSideParameter>)tool.Parameters["measWidth"],
                                (EnumValueParameter<RectangleSideParameter>)tool.Parameters["measHeight"],

                                //output fields
                                (FieldParameter)tool.Parameters["output"],
                                (FieldParameter)tool.Parameters["templateJson"]),

                    // options
                    _optionsVM = new OptionsViewModel(mapSource,
                               (EnumValueParameter<FishnetCellShape>)tool.Parameters["cellShape"],
                               (EnumValueParameter<FishnetGeometryType>)tool.Parameters["geometryType"],
                               (DoubleValueParameter)tool.Parameters["processingExtentMode"],
                               (SourceItemList)tool.Parameters["processingExtentDataset"])
                };
        }

        protected override async  void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
        {
            base.OnParameterPropertyChanged(parameter, parameterPropertyName);

            await System.Threading.Tasks.Task.Delay(1);

            if (parameter.Name == "CreateFishnetMode")
            {
                if (parameterPropertyName == "Value")
                    _fishCellsVM?.FishnetCreationModeChanged();
            }

            _optionsVM?.FishnetProcessingModeChanged();
        }
    }
}
