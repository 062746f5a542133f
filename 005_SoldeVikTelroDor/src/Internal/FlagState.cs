/*
 * Holds the one switch that MaskCodec reads when building its header.
 */
namespace SoldeVik.TelroDor.Internal {
	internal sealed class FlagState {
		public bool IsEnabled { get; set; }
	}
}
