/*
 * Records one tool run for the XML history: id, start and finish ticks, status, return value, tool
 * description, parameters, environment values and messages. One constructor opens a record in the
 * Executing state from a tool definition and its parameters. The other builds a finished result
 * from a status and messages, and keeps only the exception's message as the return value.
 */
using System;

using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.History
{
	[Serializable]
	public class ExecutionResult
	{
		public ExecutionResult() { }

		public ExecutionResult(IToolDefinition tool, IParameterCollection parameters) { this.Id = tool.Name;
			// The nested Tool is made with its parameterless constructor, so its name, display
			// name and description stay unset here.
			this.Tool = new Tool();
			this.Status = ToolResult.Executing;
			this.Parameters = new ToolParameters(parameters);
		}

		public ExecutionResult(ToolResult status, ToolMessages messages, Exception error = null)
		{
			this.Status = status;
			this.Messages = messages;
			this.ReturnValue = error?.Message;
		}

		[System.Xml.Serialization.XmlAttribute(@"id")]
		public string Id { get; set; }

		[System.Xml.Serialization.XmlAttribute(@"start")]
		public long Start { get; set; }

		[System.Xml.Serialization.XmlAttribute(@"finish")]
		public long Finish { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public TimeSpan? Elapsed
		{
			// A Finish of zero or less means the run has no end time yet, so the result is null.
			// Otherwise the difference is in ticks: Start 10,000,000 and Finish 30,000,000 give 2
			// seconds.
			get { if (this.Finish <= 0) { return null; }
				return new TimeSpan(this.Finish - this.Start);
				}
		}

		[System.Xml.Serialization.XmlAttribute(@"status")]
		public ToolResult Status { get; set; }

		[System.Xml.Serialization.XmlAttribute(@"return_value")]
		public string ReturnValue { get; set; }

		[System.Xml.Serialization.XmlElement(@"tool")]
		public Tool Tool { get; set; }

		[System.Xml.Serialization.XmlElement(@"params")]
		public ToolParameters Parameters { get; set; }

		[System.Xml.Serialization.XmlElement(@"environments")]
		public ToolParameters Environments { get; set; }

		[System.Xml.Serialization.XmlElement(@"messages")]
		public ToolMessages Messages { get; set; }
	}
}
