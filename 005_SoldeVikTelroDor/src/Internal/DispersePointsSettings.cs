/*
 * Carries the options for a point-dispersal run: layer distance, minimum spacing, method and
 * pattern, requested parameters, field names, and where the output goes.
 */
using SoldeVik.TelroDor.Core;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class DispersePointsSettings : SourceProperties
	{
		public Distance Layer { get; set; }

		public double MinimumSpacing { get; set; }

		public DispersePointsMethod Method { get; set; }

		public DispersePointsPattern Pattern { get; set; }

		/// <summary>
		/// Only code inside the assembly can replace this dictionary; its keys decide which extra
		/// fields get filled.
		/// </summary>
		public IReadOnlyDictionary<DispersePointsParameter, string> Parameters { get; internal set; }

		public bool UseSelection { get; set; }

		public string NameField { get; set; }

		public string GroupField { get; set; }

		public string SuffixField { get; set; }

		// The lines output (from each dispersed point to its original place), when one is asked for.
		public bool CreateOutput { get; set; }

		public string Workspace { get; set; }

		public string FeatureDataset { get; set; }

		public string OutputName { get; set; }
	}
}
