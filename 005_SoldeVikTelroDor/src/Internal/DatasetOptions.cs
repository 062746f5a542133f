/*
 * Groups the settings that describe an acceptable dataset: its dataset type, allowed geometry
 * types and file filters, each freely settable and null until assigned.
 */
using System.Collections.Generic;
using System.Windows;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

	public sealed class DatasetOptions
	{
		public XtDatasetType DatasetType { get; set; }

		public IReadOnlyList<GeometryType> GeometryTypes { get; set; }

		public IReadOnlyList<IFileFilter> FileFilters { get; set; }
	}
