/*
 * A data contract that holds a file version and, for English and Russian, nested string
 * dictionaries keyed at two levels. Members are written in the order version, en, ru. IsValid
 * needs a non-null, non-empty en section and does not check ru.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SoldeVik.TelroDor.Tools.Video
{
	[Serializable]
	[DataContract]
	public sealed class VideoUrls
	{

		[DataMember(Order = 1)]
		public string FileVersion = string.Empty;

		/// <summary>
		/// En
		/// </summary>
		[DataMember(Name = "en", Order = 2)]
		public Dictionary<string, Dictionary<string, string>> En { get; set; } = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Ru
		/// </summary>
		[DataMember(Name = "ru", Order = 3)]
		public Dictionary<string, Dictionary<string, string>> Ru { get; set; } = new Dictionary<string, Dictionary<string, string>>();

		public bool IsValid() { return this.En != null && this.En.Any(); }
	}
}
