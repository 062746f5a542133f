/*
 * Enums and contracts for statistics: what changed a data source, fields or spatial reference,
 * datastore kinds, run results, and property groups and states. It also defines rules that apply
 * values and aggregators that fold values into a current result.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.Statistics
{
	public enum DataSourceChangedByType
	{
		Catalog = 0,
		DocumentLocation = 1,
		HomeGBD = 2,
		History = 3,
		Favorites = 4,
		Keyboard = 5,
		MapContent = 6,
		Selection = 7,
	}

	public enum DatastoreType
	{
		EGDB = 0,
		FGDB = 1,
		Service = 2,
		Memory = 3,
		Shapefile = 4,
		RasterWorkspace = 5,
		File = 6,
		Other = 7,
	}

	public enum FieldsChangedByType
	{
		ListOfFields = 0,
		Keyboard = 1,
	}

	public interface IStatisticsPropertyRules
	{
		void Apply(object value);
		IReadOnlyDictionary<string, object> GetData();
	}

	/// <summary>
	/// Aggregate takes values one at a time, and CurrentValue exposes the running result.
	/// </summary>
	public interface IStatisticsValueAggregator
	{
		void Aggregate(object value);
		object CurrentValue { get; }
	}

	public enum RunResultType
	{
		Success = 0,
		Failure = 1,
		Cancel = 2,
	}

	public enum SpatialReferenceChangedByType
	{
		Map = 0,
		MapLayers = 1,
		Catalog = 2,
		Cleared = 3,
	}

	public enum SpatialReferenceSource
	{
		Input = 0,
		FeatureDataset = 1,
		Redefined = 2,
	}

	public enum StatisticsPropertiesGroupType
	{
		UI = 0,
		Executor = 1,
		Command = 2,
	}

	public enum StatisticsPropertiesState
	{
		Pending = 0,
		Committed = 1,
		Written = 2,
	}
}
