using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.Tools.Parameters;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{

    public class EliminateSliversViewModel : ToolViewModel<EliminateSliversTool>
    {
        public EliminateSliversViewModel(EliminateSliversTool tool, IMapHolder mapSource) : base(tool, mapSource)

        {
            var shapeFactors = (EnumValueParameter<ShapeFactorType>)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.ShapeFactors));
            var customShapeFactorPath = (DoubleValueParameter)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.CustomShapeFactorPath));
            var customShapeFactorField = (SpatialReferenceParameter)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.CustomShapeFactorField));
            var customShapeFactorWhereClause = (NumericParameter)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.CustomShapeFactorWhereClause));
            var modificationType = (EnumValueParameter<SliverModificationType>)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.ModificationType));
            var outputChecks = (FieldParameter)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.OutputChecks));
            var conflictingRunProgram = (FieldParameter)tool.Parameters.RetrieveParameter(nameof(EliminateSliversTool.ConflictingRunProgram));
            this.ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters.RetrieveParameter(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new PathSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), SingletonHolder1505.GetOutputFilter(tool)),
                new SelectionCriteriaViewModel(mapSource, shapeFactors, customShapeFactorPath, customShapeFactorWhereClause, customShapeFactorField),
                new EnumSelectorViewModel<SliverModificationType>(modificationType)
                {
                    ShowDescriptions = false
                },
                new SliverDependenciesViewModel(outputChecks, conflictingRunProgram, modificationType),
            };

        }
    }
}
