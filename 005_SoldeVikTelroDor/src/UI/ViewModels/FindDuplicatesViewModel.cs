/*
 * Builds the seven parameter pages for the duplicate-finding tool: input and output selectors, a
 * list of fields to compare, a sortable list of fields, duplicate-handling options, geometry
 * comparison settings and an ID field. Each page reads its parameters from the tool by key. The
 * input selector and both field selectors each get a statistics property through SetChangedBy.
 * SetPages receives the array only after all seven slots are filled.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FindDuplicates;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public class FindDuplicatesViewModel : ToolViewModel<FindDuplicatesTool>
	{
		public FindDuplicatesViewModel(FindDuplicatesTool tool, IMapHolder mapSource)
			: base(tool, mapSource)
		{
			// Seven slots are indexed 0 to 6; num is reused later as an index, so its value here
			// only sizes the array.
			int num = 7;
			ParameterPageViewModel[] array = new ParameterPageViewModel[num];
			ParameterPageViewModel[] array2 = array;
			DataSourceSelectorViewModelEx inputSelector = InstanceHolder0979.CreateDataSourceSelector(ProviderExtensions.GetValue<IDataSourceCollection2>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63635)), mapSource, null);
			InstanceHolder0989.SetChangedBy(inputSelector, StatisticsPropertyType.InputDataPathChangedBy);
			array2[0] = inputSelector;
			array[1] = InstanceHolder1029.CreateOutputSelector(ProviderExtensions.GetValue<IDatasetSource>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59754)), StringResourceDecoder.Decrypt("", 57642));
			num = 2;
			// Both field selectors are created with false as the second argument, so the compare
			// page and the sort page share that setting.
			FieldsSelectorViewModel compareFields = InstanceHolder1609.CreateFieldsSelector(ProviderExtensions.GetValue<ISelectedFieldsParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 57637)), false);
			// The compare list and the sort list report under different statistics properties,
			// FieldsToCompareChangedBy and FieldsToSortChangedBy, so a change to one is recorded
			// apart from a change to the other.
			InstanceHolder1479.SetChangedBy(compareFields, StatisticsPropertyType.FieldsToCompareChangedBy);
			array[num] = compareFields;
			num = 3;
			FieldsSelectorSortableViewModel sortFields = InstanceHolder2129.CreateSortableFieldsSelector(ProviderExtensions.GetValue<ISelectedFieldsParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 57911)), false);
			InstanceHolder1479.SetChangedBy(sortFields, StatisticsPropertyType.FieldsToSortChangedBy);
			array[num] = sortFields;
			// Besides four parameters, the options page takes two settings objects read from the
			// tool, so what it shows depends on tool state as well as on parameters.
			array[4] = InstanceHolder2159.CreateDuplicateOptions(ProviderExtensions.GetValue<EnumValueParameter<ActionType>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63234)), ProviderExtensions.GetValue<EnumValueParameter<OutputRecordsOption>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61273)), ProviderExtensions.GetValue<EnumValueParameter<GroupingIndexType>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61760)), ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61494)), InstanceHolder2139.GetSettings(tool), InstanceHolder2149.GetSettings(tool));
			// The geometry page receives two ZMComparison enum parameters, a linear unit and a
			// double value, each read under its own key.
			array[5] = InstanceHolder2169.CreateGeometryComparison(ProviderExtensions.GetValue<EnumValueParameter<ZMComparison>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58484)), ProviderExtensions.GetValue<EnumValueParameter<ZMComparison>>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 59652)), ProviderExtensions.GetValue<LinearUnitParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 63414)), ProviderExtensions.GetValue<TelroDor.Tools.Parameters.DoubleValueParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62018)));
			array[6] = InstanceHolder1099.CreateIdField(ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62296)), InstanceHolder1189.GetFieldName(InstanceHolder2179.GetIdField(tool)));
			InstanceHolder1019.SetPages(this, array);
		}
	}
}
