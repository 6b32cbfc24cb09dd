/*
 * Records one run of a scenario suite: its identity, waits, timing, verdict and error text.
 * SetVerdictAndError merges into the execution whatever each scenario in the suite definition has
 * recorded under this run's Id. Reads parse a temporary instance and copy it in through
 * CopyProperties. Writes emit the attributes in a fixed order, then an Error element only when
 * there is error text.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
	public class ScenarioSuiteExecution : IXmlSerializable
	{
		#region Constants

		public const string XML_ATTRIBUTE_ID = "Id";
		public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";
		public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";
		public const string XML_ATTRIBUTE_START_TIME = "StartTime";
		public const string XML_ATTRIBUTE_END_TIME = "EndTime";
		public const string XML_ATTRIBUTE_VERDICT = "Verdict";
		public const string XML_ATTRIBUTE_ERROR = "Error";

		#endregion

		#region Constructors

		/// <summary>
		/// Each new instance built this way gets its own id from RandomUtil.GetGUID.
		/// </summary>
		public ScenarioSuiteExecution()
		{
			this.Id = RandomUtil.GetGUID();
		}

		/// <summary>
		/// No id is generated here; Id is taken from the copy, and a null copy leaves every
		/// property at its default.
		/// </summary>
		public ScenarioSuiteExecution( ScenarioSuiteExecution copy )
		{
			this.CopyProperties(
				copy );
		}

		#endregion

		#region Properties

		public string Id { get; set; }
		public TestElementType Type { get { return TestElementType.ScenarioSuite; } }
		public int WaitBeforeStart { get; set; }
		public int WaitAfterEnd { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public ExecutionStatus Verdict { get; set; }
		public string Error { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// The current verdict is combined with each scenario's status through
		/// GetStatusDisplayPriority, one scenario at a time. Existing error text comes first, then
		/// each scenario's errors prefixed directly by the scenario name. For example, a scenario
		/// named Login reporting "Failed" adds "LoginFailed". The lines are joined with
		/// Environment.NewLine.
		/// </summary>
		public static void SetVerdictAndError( ScenarioSuiteDefinition scenarioSuiteDefinition, ScenarioSuiteExecution scenarioSuiteExecution )
		{
			ExecutionStatus verdict = scenarioSuiteExecution.Verdict;
			var executionErrors = new System.Collections.Generic.List<string>();

			if ( string.IsNullOrEmpty( scenarioSuiteExecution.Error ) == false )
			{
				executionErrors.Add(
					scenarioSuiteExecution.Error );
			}

			// Without scenarios, the verdict is unchanged and a null Error becomes an empty string
			// after the join.
			if ( scenarioSuiteDefinition.ContainsScenario == true )
			{
				foreach ( ScenarioDefinition scenarioDefinition in scenarioSuiteDefinition.Scenarios )
				{
					verdict = ExecutionStatusUtil.GetStatusDisplayPriority(
						verdict,
						scenarioDefinition.GetExecutionStatus( scenarioSuiteExecution.Id ) );

					executionErrors.AddRange(
						scenarioDefinition.GetExecutionErrors( scenarioSuiteExecution.Id ).Select(
							entry => string.Format(
								"{0}{1}",
								scenarioDefinition.Name,
								entry ) ) );
				}
			}

			scenarioSuiteExecution.Verdict = verdict;
			scenarioSuiteExecution.Error = string.Join(
				Environment.NewLine,
				executionErrors.ToArray() );
		}

		#endregion

		#region Private Methods

		private void CopyProperties( ScenarioSuiteExecution copy )
		{
			if ( copy != null )
			{
				this.Id = copy.Id;
				this.WaitBeforeStart = copy.WaitBeforeStart;
				this.WaitAfterEnd = copy.WaitAfterEnd;
				this.StartTime = copy.StartTime;
				this.EndTime = copy.EndTime;
				this.Verdict = copy.Verdict;
				this.Error = copy.Error;
			}
		}

		#endregion

		#region IXmlSerializable implementation

		/// <summary>
		/// Returns null, which IXmlSerializable expects; no schema is provided.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml( XmlReader reader )
		{
			ScenarioSuiteExecution copy = ScenarioSuiteReaderUtil.ReadScenarioSuiteExecution(
				reader );

			this.CopyProperties(
				copy );
		}

		public void WriteXml( XmlWriter writer )
		{
			writer.WriteAttributeString(
				XML_ATTRIBUTE_ID,
				this.Id );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_WAIT_BEFORE_START,
				this.WaitBeforeStart.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_WAIT_AFTER_END,
				this.WaitAfterEnd.ToString() );

			// Unset times are still written, as DateTime's default value, in the shared standard
			// format.
			writer.WriteAttributeString(
				XML_ATTRIBUTE_START_TIME,
				this.StartTime.ToString(
					DateUtil.StandardFormat ) );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_END_TIME,
				this.EndTime.ToString(
					DateUtil.StandardFormat ) );
			writer.WriteAttributeString(
				XML_ATTRIBUTE_VERDICT,
				this.Verdict.ToString() );

			// The error goes out as a child element named "Error" and only when it is non-empty,
			// so an empty error leaves no trace in the output.
			if ( string.IsNullOrEmpty( this.Error ) == false )
			{
				writer.WriteElementString(
					XML_ATTRIBUTE_ERROR,
					this.Error );
			}
		}

		#endregion
	}
}
