/*
 * Assembles the sliver-elimination dialog from five pages: input features, output features, sliver
 * selection criteria, modification type and sliver fields. Parameters are read from the tool by
 * key and cast to their concrete types first, so a type mismatch fails while the view model is
 * being built. The modificationType parameter is handed to both the enum selector and the fields
 * page, so the two pages share the same object.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Tools.EliminateSlivers;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{

    public class EliminateSliversViewModel : ToolViewModel<EliminateSliversTool>
    {
        public EliminateSliversViewModel(EliminateSliversTool tool, IMapHolder mapSource) : base(tool, mapSource)

        {
            // Go by the keys, not the local names: customShapeFactorPath holds sliver_max_size,
            // customShapeFactorField holds measurement_spatial_reference and
            // customShapeFactorWhereClause holds max_area.
            var shapeFactors = (EnumValueParameter<ShapeFactorType>)tool.Parameters["sliver_type"];
            var customShapeFactorPath = (DoubleValueParameter)tool.Parameters["sliver_max_size"];
            var customShapeFactorField = (SpatialReferenceParameter)tool.Parameters["measurement_spatial_reference"];
            var customShapeFactorWhereClause = (NumericParameter)tool.Parameters["max_area"];
            var modificationType = (EnumValueParameter<SliverModificationType>)tool.Parameters["modification_type"];
            // outputChecks is the ID field parameter and conflictingRunProgram the origin field
            // parameter; both go only to the sliver fields page.
            var outputChecks = (FieldParameter)tool.Parameters[EliminateSliversTool.ParameterNames.IdFieldName];
            var conflictingRunProgram = (FieldParameter)tool.Parameters["origin_field_name"];
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters[EliminateSliversTool.ParameterNames.InputFeatures], mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(EliminateSliversTool.ParameterNames.OutputFeatures), SingletonHolder1505.GetOutputFilter(tool)),
                new SliverSelectionCriteriaViewModel(mapSource, shapeFactors, customShapeFactorPath, customShapeFactorWhereClause, customShapeFactorField),
                new EnumSelectorViewModel<SliverModificationType>(modificationType)
                {
                    ShowItemsToolTip = false
                },
                new SliverFieldsViewModel(outputChecks, conflictingRunProgram, modificationType),
            });

        }
    }
}
