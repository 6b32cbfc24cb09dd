using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
	/// <summary>
	/// Used to store parameters from the de-identification list of datatypes.
	/// Each datatypes objects will be replaced by a segment and field de-identification if the feature is enabled.
	/// </summary>
	public class DeIdentificationDataType : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_ENABLED = "Enabled";
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_COMPONENT = "Component";

		public const string XML_ELEMENT_GENERATOR = "Generator";

		/// <summary>
		/// Used to store parameters from the de-identification list of datatypes.
		/// Each datatypes objects will be replaced by a segment and field de-identification if the feature is enabled.
		/// </summary>
		public DeIdentificationDataType()
		{
			Generator = Generator.CreateNew();
		}

		/// <summary>
		/// Used to store parameters from the de-identification list of datatypes.
		/// Each datatypes objects will be replaced by a segment and field de-identification if the feature is enabled.
		/// </summary>
		public DeIdentificationDataType(DeIdentificationDataType copy, bool copyGenerator, bool generateNewVariableId)
		{
			CopyProperties(copy, copyGenerator, generateNewVariableId);

			if (Generator == null)
			{
				Generator = new Generator();
			}
		}

		/// <summary>
		/// Is the condition enabled.
		/// </summary>
		public bool Enabled { get; set; }

		public string DataType { get; set; }

		public int Component { get; set; }

		public Generator Generator { get; set; }

		public string Position
		{
			get
			{
				return string.Format("{0}.{1}", DataType, Component);
			}
		}

		#region Methods

		/// <summary>
		/// Generates the list of DeIdentification for each used variables in the list of variable.
		/// </summary>
		/// <param name="specificationDefinition">The specificationDefinition to use.</param>
		/// <param name="dataTypes">The dataType list to use.</param>
		/// <returns>The list of new DeIdentification.</returns>
		public static List<DeIdentificationField> GetDeIdenticationFields(SpecificationDefinition specificationDefinition, List<DeIdentificationDataType> dataTypes)
		{
			return GetDeIdenticationFields(specificationDefinition, dataTypes, null);
		}

		/// <summary>
		/// Generates the list of DeIdentification for each used variables in the list of variable, given the messages type.
		/// </summary>
		/// <param name="specificationDefinition">The specificationDefinition to use.</param>
		/// <param name="dataTypes">The dataType list to use.</param>
		/// <param name="segments">The liste of segments to use for the deIdentification.</param>
		/// <returns>The list of new DeIdentification.</returns>
		public static List<DeIdentificationField> GetDeIdenticationFields(SpecificationDefinition specificationDefinition, List<DeIdentificationDataType> dataTypes, HashSet<string> segments)
		{
			List<DeIdentificationField> deIdentificationFields = new List<DeIdentificationField>();

			// Source validation for the function usage.
			if (specificationDefinition != null && dataTypes != null && dataTypes.Count > 0 && specificationDefinition.Segments != null)
			{
				// The dictionary to keep track of vairable ids usage.
				Dictionary<string, int> variableIdsUsage = new Dictionary<string, int>();
				foreach (DeIdentificationDataType dataType in dataTypes)
				{
					foreach (string id in dataType.Generator.GetVariableIds())
					{
						variableIdsUsage[id] = 0;
					}
				}

				foreach (KeyValuePair<string, SegmentDefinition> segment in specificationDefinition.Segments)
				{
					if (segments == null || segments.Contains(segment.Key))
					{
						if (segment.Value.FieldReferences != null)
						{
							for (int indexFieldLink = 0; indexFieldLink < segment.Value.FieldReferences.Count; indexFieldLink++)
							{
								FieldDefinition componentType = specificationDefinition.GetField(segment.Value.FieldReferences[indexFieldLink].DataType);

								foreach (DeIdentificationDataType dataType in dataTypes.Where(p => p.DataType == segment.Value.FieldReferences[indexFieldLink].DataType))
								{
									List<GeneratorPreprocessor> preprocessors = dataType.Generator.ContainsPreprocessor ? dataType.Generator.Preprocessors.Select(p => new GeneratorPreprocessor(p)).ToList() : null;
									List<Variable> variables = CopyVariables(dataType, variableIdsUsage);

									deIdentificationFields.Add(new DeIdentificationField(segment.Key, indexFieldLink + 1, dataType.Component, dataType.Generator.Format, preprocessors, variables, dataType.Generator.Precondition));
								}

								if (componentType != null && componentType.FieldReferences != null)
								{
									for (int indexComponentLink = 0; indexComponentLink < componentType.FieldReferences.Count; indexComponentLink++)
									{
										foreach (DeIdentificationDataType dataType in dataTypes.Where(p => p.DataType == componentType.FieldReferences[indexComponentLink].DataType))
										{
											List<GeneratorPreprocessor> preprocessors = dataType.Generator.ContainsPreprocessor ? dataType.Generator.Preprocessors.Select(p => new GeneratorPreprocessor(p)).ToList() : null;
											List<Variable> variables = CopyVariables(dataType, variableIdsUsage);

											deIdentificationFields.Add(new DeIdentificationField(segment.Key, indexFieldLink + 1, indexComponentLink + 1, dataType.Component, dataType.Generator.Format, preprocessors, variables, dataType.Generator.Precondition));
										}
									}
								}
							}
						}
					}
				}
			}

			return deIdentificationFields;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			DeIdentificationDataType deIdentificationDataType = obj as DeIdentificationDataType;
			if (deIdentificationDataType == null)
			{
				return false;
			}

			return Enabled == deIdentificationDataType.Enabled &&
				DataType == deIdentificationDataType.DataType &&
				Component == deIdentificationDataType.Component;
		}

		public override int GetHashCode()
		{
			return Enabled.GetHashCode() ^ (DataType != null ? DataType.GetHashCode() : 0) ^ Component;
		}

		private void CopyProperties(DeIdentificationDataType copy, bool copyGenerator, bool generateNewVariableId)
		{
			// Source validation for the function usage.
			if (copy != null)
			{
				Enabled = copy.Enabled;
				DataType = copy.DataType;
				Component = copy.Component;

				if (copyGenerator)
				{
					Generator = new Generator(copy.Generator, generateNewVariableId);
				}
			}
		}

		private static List<Variable> CopyVariables(DeIdentificationDataType dataType, Dictionary<string, int> variableIdsUsage)
		{
			List<Variable> variables = new List<Variable>();
			if (dataType.Generator.ContainsVariable)
			{
				foreach (Variable variable in dataType.Generator.Variables)
				{
					Variable newVariable = Variable.CreateCopy(variable, ObjectIdCreationType.ToggleObjectIdCreation);
					newVariable.Id = string.Format("{0}-{1}", variable.Id, variableIdsUsage.ContainsKey(variable.Id) ? ++variableIdsUsage[variable.Id] : 1);
					variables.Add(newVariable);
				}
			}

			return variables;
		}
		#endregion

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			DeIdentificationDataType dataType = DeIdentificationSettingsReaderUtil.ReadDeIdentificationDataType(reader);
			CopyProperties(dataType, true, false);
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
			writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());

			if (Generator != null)
			{
				XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
			}
		}
		#endregion
	}
}
