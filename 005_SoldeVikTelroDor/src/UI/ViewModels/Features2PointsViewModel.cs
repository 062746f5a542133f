/*
 * Builds the four parameter pages for the features-to-points tool. Each page is bound to
 * parameters fetched by key from the tool's parameter collection. The pages are stored by index,
 * and the finished array is handed to SetPages as the last step.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FeaturesToPoints;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public sealed class Features2PointsViewModel : ToolViewModel<FeaturesToPointsUiTool>
	{
		public Features2PointsViewModel(FeaturesToPointsUiTool tool, IMapHolder mapSource) : base(tool, mapSource)
		{
			// The count fixes the number of slots, and every index from 0 to 3 is filled below
			// before SetPages runs, so no slot is left null.
			int num = 4;
			ParameterPageViewModel[] array = new ParameterPageViewModel[num];
			ParameterPageViewModel[] array2 = array;
			DataSourceSelectorViewModelEx inputSelector = InstanceHolder0979.CreateDataSourceSelector(ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62718)), mapSource, null);
			// Associates the input selector with the InputDataPathChangedBy statistics property
			// before it is stored in slot 0; array2 refers to the same array as array, so this
			// write lands in array.
			InstanceHolder0989.SetChangedBy(inputSelector, StatisticsPropertyType.InputDataPathChangedBy);
			array2[0] = inputSelector;
			array[1] = InstanceHolder1029.CreateOutputSelector(ProviderExtensions.GetValue<IDatasetSource>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59665)), StringResourceDecoder.Decrypt("", 57421));
			// The third page takes four parameters, two range values and two enum values, and
			// presents them as one options page.
			array[2] = InstanceHolder2089.CreatePointOptions(ProviderExtensions.GetValue<IRangeParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62710)), ProviderExtensions.GetValue<IRangeParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63272)), ProviderExtensions.GetValue<EnumValueParameter<PointCategory>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59301)), ProviderExtensions.GetValue<EnumValueParameter<PointDirection>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59769)));
			array[3] = InstanceHolder1099.CreateIdField(ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62107)), InstanceHolder1189.GetFieldName(InstanceHolder2099.GetIdField(tool)));
			InstanceHolder1019.SetPages(this, array);
		}
	}
}
