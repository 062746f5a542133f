/*
 * Enums for tool parameters: data type, direction, requirement and editing type. The editing type
 * values use separate bits and can be combined.
 */
using System;

namespace SoldeVik.TelroDor.Parameters
{
	[Serializable]
	public enum DataType
	{
		FeatureClass = 0,
		ShapeFile = 1,
		Table = 2,
		Workspace = 3,
	}

	public enum ParameterDirection
	{
		Input = 0,
		Output = 1,
	}

	public enum ParameterType
	{
		Required = 0,
		Optional = 1,
		Derived = 2,
	}

	[Flags]
	public enum XtParameterEditingType
	{
		Readonly = 1,
		Existing = 2,
		New = 4,
	}
}
