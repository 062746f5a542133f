/*
 * Builds an untitled report item whose value joins the product, host application and system
 * descriptions. The texts are separated by a blank line, or by a single line break when
 * compressed.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting {
	public class ReportHeaderBuilder : IReportPartBuilder {
		private static readonly string DefaultSeparator = string.Concat(Environment.NewLine, Environment.NewLine);
		private static readonly string CompressedSeparator = Environment.NewLine;

		/// <summary>
		/// Set once at construction and false by default. For example, texts A, B and C join as
		/// "A\r\n\r\nB\r\n\r\nC" on Windows, or "A\r\nB\r\nC" when compressed.
		/// </summary>
		private readonly bool compressed;

		public ReportHeaderBuilder(bool compressed = false) {
			this.compressed = compressed;
		}

		public Task<ReportItem> Build() {
			string[] temp = new string[] {
				XT.GetProductDescription(),
				ArcGISInfo.GetAppDescription(),
				XT.GetSystemDescription()
			};
			ReportItem part = new ReportItem();
			part.Value = string.Join(compressed ? CompressedSeparator : DefaultSeparator, temp);
			return Task.FromResult(part);
		}
	}
}
