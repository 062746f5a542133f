/*
 * Builds the fishnet tool's dialog from four pages: output, processing extent, cell shape and
 * options. Each page is fed parameters pulled by name from the tool and cast to their concrete
 * types. The cell shape and options pages are also kept in fields because they share parameters
 * such as CellShape and Extent with other pages, so a parameter change has to make them refresh.
 * That refresh runs in the parameter-change override, after the base handler.
 */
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
        /// <summary>
        /// Assigned inside the AddPages argument list, so it stays null until that expression runs;
        /// the change handler checks for null before using it.
        /// </summary>
        private readonly FishnetCellShapeViewModel _fishCellsVM;

        /// <summary>
        /// Same rule as the cell shape field: null until its assignment in the constructor runs.
        /// </summary>
        private readonly OptionsViewModel _optionsVM;

        public CreateFishnetViewModel(CreateFishnetTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // Every cast on the indexer throws InvalidCastException if the named parameter has
            // another type, so renaming or retyping a parameter in the tool breaks building this
            // dialog.
            AddPages(
                    // input and output
                    new DataSourceSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, "OutputFeatureClass"), tool.Name),

                    // processing extent
                    new ExtentSelectorViewModel((EnvelopeParameter)tool.Parameters["Extent"], mapSource),

                    // fishnet cell shape                    
                    _fishCellsVM = new FishnetCellShapeViewModel(
                                //hexagon edge, inscribed circle radius, area, cell angle
                                (LinearUnitParameter)tool.Parameters["CellWidth"],
                                (LinearUnitParameter)tool.Parameters["CellHeight"],
                                (NumericParameter)tool.Parameters["CellArea"],
                                (DoubleValueParameter)tool.Parameters["xtCellAngleHidden"],

                                //row/column
                                (IntValueParameter)tool.Parameters["xtRows"],
                                (IntValueParameter)tool.Parameters["xtColumns"],

                                //rows and columns sizes
                                (LinearUnitParameter)tool.Parameters["xtRowsWidth"],
                                (LinearUnitParameter)tool.Parameters["xtColumnsWidth"],

                                //labels
                                (EnumValueParameter<IndexType>)tool.Parameters["xtColumnsIndexTypeHidden"],
                                (EnumValueParameter<IndexType>)tool.Parameters["xtRowsIndexTypeHidden"],

                                //bounds                              
                                (EnvelopeParameter)tool.Parameters["Extent"],

                                //shape
                                (EnumValueParameter<FishnetCellShape>)tool.Parameters["CellShape"],

                                //hexagon scale
                                (EnumValueParameter<HexagonParameter>)tool.Parameters["HexagonParameter"],

                                //dimension measurments
                                (EnumValueParameter<RectangleSideParameter>)tool.Parameters["xtRowsWidthHidden"],
                                (EnumValueParameter<RectangleSideParameter>)tool.Parameters["xtColumnsWidthHidden"],

                                //output fields
                                (FieldParameter)tool.Parameters["xtRowsLeftDepStrHidden"],
                                (FieldParameter)tool.Parameters["xtColumnsLeftDepStrHidden"]),

                    // options
                    _optionsVM = new OptionsViewModel(mapSource,
                               (EnumValueParameter<FishnetCellShape>)tool.Parameters["CellShape"],
                               (EnumValueParameter<FishnetGeometryType>)tool.Parameters["FishnetGeometryType"],
                               (DoubleValueParameter)tool.Parameters["xtFishnetAngleHidden"],
                               (SourceItemList)tool.Parameters["MaskLayer"]));
        }

        /// <summary>
        /// Declared async void, so the caller does not wait and the refresh steps run after the
        /// handler has already returned.
        /// </summary>
        protected override async  void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
        {
            base.OnParameterPropertyChanged(parameter, parameterPropertyName);

            // Yields once, so the refresh calls run in a later continuation instead of inside the
            // notification that triggered them.
            await System.Threading.Tasks.Task.Delay(1);

            // The cell shape page is refreshed only when the Value of CellShape changes; other
            // properties of that parameter, and all other parameters, skip it.
            if (parameter.Name == "CellShape")
            {
                if (parameterPropertyName == "Value")
                    _fishCellsVM?.Refresh();
            }

            // The options page also reads CellShape, so it is refreshed after every parameter
            // property change, whatever the parameter.
            _optionsVM?.Refresh();
        }
    }
}
