/*
 * Describes a tool in the XML history by name, display name and description. The parameterless
 * constructor lets XmlSerializer create it, and the other copies all three fields from tool
 * metadata.
 */
using System;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.History
{
	[Serializable]
	public class Tool
	{
		public Tool() { }

		public Tool(IToolMetadata tool) { this.Name = tool.Name;
			this.DisplayName = tool.DisplayName;
			this.Description = tool.Description;
		}

		[System.Xml.Serialization.XmlAttribute(@"name")]
		public string Name { get; set; }

		[System.Xml.Serialization.XmlElement(@"displayName")]
		public string DisplayName { get; set; }

		[System.Xml.Serialization.XmlElement(@"description")]
		public string Description { get; set; }
	}
}
