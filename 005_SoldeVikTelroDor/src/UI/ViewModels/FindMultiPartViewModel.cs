/*
 * Builds three pages for the multipart-finding tool: an input selector, an extent selector seeded
 * with the tool's current extent, and an untitled group page that nests two boolean options and an
 * ID field. The input and extent parameters are fetched with GetParameter and cast to their
 * expected types, so a non-null parameter of another type throws InvalidCastException during
 * construction.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FindMultipart;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public sealed class FindMultiPartViewModel : ToolViewModel<FindMultipartFeaturesTool>
	{
		public FindMultiPartViewModel(FindMultipartFeaturesTool tool, IMapHolder mapSource) : base(tool, mapSource)
		{
			int num = 3;
			ParameterPageViewModel[] array = new ParameterPageViewModel[num];
			ParameterPageViewModel[] array2 = array;
			DataSourceSelectorViewModelEx inputSelector = InstanceHolder0979.CreateDataSourceSelector((IDataSourceCollection2)InstanceHolder1359.GetParameter(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58235)), mapSource, null);
			InstanceHolder0989.SetChangedBy(inputSelector, StatisticsPropertyType.InputDataPathChangedBy);
			array2[0] = inputSelector;
			num = 1;
			ExtentSelectorViewModel extentSelector = InstanceHolder1229.CreateExtentSelector((EnvelopeParameter)InstanceHolder1359.GetParameter(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 58277)), mapSource);
			// The extent selector is enabled and given the tool's extent before it is stored in
			// slot 1.
			InstanceHolder2189.SetEnabled(extentSelector, true);
			InstanceHolder1249.SetExtent(extentSelector, InstanceHolder2199.GetExtent(tool));
			array[num] = extentSelector;
			// This separate three-item array holds the sub-pages of the group that becomes slot 2;
			// it is not the page array.
			ParameterPageViewModel[] obj = new ParameterPageViewModel[3];
			BooleanViewModel firstOption = InstanceHolder1679.CreateBoolean(ProviderExtensions.GetValue<BooleanParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 60993)));
			InstanceHolder1689.SetState(firstOption, false);
			// Both boolean options are enabled only when a map source was supplied; with a null
			// mapSource they are still created but not enabled.
			InstanceHolder2209.SetEnabled(firstOption, mapSource != null);
			obj[0] = firstOption;
			BooleanViewModel secondOption = InstanceHolder1679.CreateBoolean(ProviderExtensions.GetValue<BooleanParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 61709)));
			InstanceHolder1689.SetState(secondOption, false);
			InstanceHolder2209.SetEnabled(secondOption, mapSource != null);
			obj[1] = secondOption;
			// The ID field page is created with a null name. Its two values are then copied from
			// the tool's settings, and two created objects are applied to it before it takes
			// sub-slot 2.
			StringViewModel val = InstanceHolder1099.CreateIdField(ProviderExtensions.GetValue<FieldParameter>(InstanceHolder0969.GetParameters(tool), StringResourceDecoder.Decrypt("", 62856)), null);
			InstanceHolder1689.SetState(val, false);
			InstanceHolder2239.SetValue(val, InstanceHolder2229.GetValue(InstanceHolder2219.GetSettings(tool)));
			InstanceHolder2259.SetValue(val, InstanceHolder2249.GetValue(InstanceHolder2219.GetSettings(tool)));
			InstanceHolder2279.Apply(val, InstanceHolder2269.Create());
			InstanceHolder2298.Apply(val, InstanceHolder2289.Create());
			obj[2] = val;
			num = 2;
			// The group has an empty title and wraps the three sub-pages as a single page in the
			// last slot.
			array[num] = InstanceHolder2308.CreateGroup(string.Empty, obj);
			InstanceHolder1019.SetPages(this, array);
		}
	}
}
