/*
 * Records one run of a scenario: its identity, parent link, waits, loop iteration, timing, verdict
 * and error text. SetVerdictAndError folds in whatever statuses and errors the scenario's actions
 * have recorded under this run's Id at call time. Reads go through a temporary instance and
 * CopyProperties. Writes put everything except the error into attributes, in a fixed order,
 * followed by an optional Error element.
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
	public class ScenarioExecution : IXmlSerializable
	{
		#region Constants

		public const string XML_ATTRIBUTE_ID = "Id";
		public const string XML_ATTRIBUTE_PARENT_ID = "ParentId";
		public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";
		public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";
		public const string XML_ATTRIBUTE_LOOP_ITERATION = "LoopIteration";
		public const string XML_ATTRIBUTE_START_TIME = "StartTime";
		public const string XML_ATTRIBUTE_END_TIME = "EndTime";
		public const string XML_ATTRIBUTE_VERDICT = "Verdict";
		public const string XML_ATTRIBUTE_ERROR = "Error";

		#endregion

		#region Constructors

		/// <summary>
		/// Each construction through this path gets a fresh id from RandomUtil.GetGUID.
		/// </summary>
		public ScenarioExecution()
		{
			this.Id = RandomUtil.GetGUID();
		}

		/// <summary>
		/// LoopIteration is set to -1 only here; the parameterless constructor leaves it at 0.
		/// </summary>
		public ScenarioExecution( string parentId ) : this()
		{
			this.LoopIteration = -1;
			this.ParentId = parentId;
		}

		/// <summary>
		/// This constructor does not chain to this(), so no new id is generated. Id comes from the
		/// copy, and a null copy leaves it null.
		/// </summary>
		public ScenarioExecution( ScenarioExecution copy )
		{
			this.CopyProperties(
				copy );
		}

		#endregion

		#region Properties

		public string Id { get; set; }
		public string ParentId { get; set; }
		public TestElementType Type { get { return TestElementType.Scenario; } }
		public int WaitBeforeStart { get; set; }
		public int WaitAfterEnd { get; set; }
		public int LoopIteration { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public ExecutionStatus Verdict { get; set; }
		public string Error { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// The verdict starts from the current value and is merged pairwise with each action's
		/// status through GetStatusDisplayPriority. Errors keep the existing text first, then each
		/// action's errors prefixed by the action name with no separator. For example, an action
		/// named Send reporting "Timeout" adds "SendTimeout". All entries are joined with
		/// Environment.NewLine.
		/// </summary>
		public static void SetVerdictAndError( ScenarioDefinition scenarioDefinition, ScenarioExecution scenarioExecution )
		{
			ExecutionStatus verdict = scenarioExecution.Verdict;
			var executionErrors = new System.Collections.Generic.List<string>();

			if ( string.IsNullOrEmpty( scenarioExecution.Error ) == false )
			{
				executionErrors.Add(
					scenarioExecution.Error );
			}

			// With no actions, the verdict stays the same and Error is only rejoined, which turns
			// a null Error into an empty string.
			if ( scenarioDefinition.ContainsAction == true )
			{
				foreach ( ActionDefinition actionDefinition in scenarioDefinition.Actions )
				{
					verdict = ExecutionStatusUtil.GetStatusDisplayPriority(
						verdict,
						actionDefinition.GetExecutionStatus( scenarioExecution.Id ) );

					executionErrors.AddRange(
						actionDefinition.GetExecutionErrors( scenarioExecution.Id ).Select(
							entry => string.Format(
								"{0}{1}",
								actionDefinition.Name,
								entry ) ) );
				}
			}

			scenarioExecution.Verdict = verdict;
			scenarioExecution.Error = string.Join(
				Environment.NewLine,
				executionErrors.ToArray() );
		}

		#endregion

		#region Private Methods

		private void CopyProperties( ScenarioExecution copy )
		{
			if ( copy != null )
			{
				this.Id = copy.Id;
				this.ParentId = copy.ParentId;
				this.WaitBeforeStart = copy.WaitBeforeStart;
				this.WaitAfterEnd = copy.WaitAfterEnd;
				this.LoopIteration = copy.LoopIteration;
				this.StartTime = copy.StartTime;
				this.EndTime = copy.EndTime;
				this.Verdict = copy.Verdict;
				this.Error = copy.Error;
			}
		}

		#endregion

		#region IXmlSerializable implementation

		/// <summary>
		/// IXmlSerializable expects null here; no schema is supplied.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml( XmlReader reader )
		{
			ScenarioExecution copy = ScenarioSuiteReaderUtil.ReadScenarioExecution(
				reader );

			this.CopyProperties(
				copy );
		}

		public void WriteXml( System.Xml.XmlWriter writer )
		{
			writer.WriteAttributeString(
				XML_ATTRIBUTE_ID,
				this.Id );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_PARENT_ID,
				this.ParentId );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_WAIT_BEFORE_START,
				this.WaitBeforeStart.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_WAIT_AFTER_END,
				this.WaitAfterEnd.ToString() );

			writer.WriteAttributeString(
				XML_ATTRIBUTE_LOOP_ITERATION,
				this.LoopIteration.ToString() );

			// Both times use the same format and are written even when never set, in which case
			// they are DateTime's default value.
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

			// Error is written as a child element, not an attribute, and only when it is
			// non-empty, although the constant's name says attribute.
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
