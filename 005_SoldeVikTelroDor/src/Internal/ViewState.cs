/*
 * Carries the origin, the reference envelope and the code that ViewStateCodec writes into its
 * message.
 */
namespace SoldeVik.TelroDor.Internal {
	internal sealed class ViewState {
		public double OriginX { get; set; }

		public double OriginY { get; set; }

		public double OriginZ { get; set; }

		public Envelope3 Reference { get; set; }

		public int Code { get; set; }
	}
}
