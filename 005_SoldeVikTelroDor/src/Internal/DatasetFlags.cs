/*
 * Carries three plain boolean flags for read-only, required and hidden state, all false until set.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

	internal sealed class DatasetFlags
	{
		public bool IsReadOnly { get; set; }

		public bool IsRequired { get; set; }

		public bool IsHidden { get; set; }
	}
