/*
 * Declares the tool item for FindMultipartFeaturesTool by closing the generic ToolItem base over
 * it.
 */
using SoldeVik.TelroDor.Tools.FindMultipart;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures;

public class FindMultipartFeaturesItem : ToolItem<FindMultipartFeaturesTool>;
