/*
 * How a sample point count is given: maximum per feature, percentage or total.
 */
namespace SoldeVik.TelroDor.Tools.RandomSamplingPoints
{
	internal enum PointNumberUnits
	{
		MaxPerFeature = 0,
		Percentage = 1,
		Total = 2,
	}
}
