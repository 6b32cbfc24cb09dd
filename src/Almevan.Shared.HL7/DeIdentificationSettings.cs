/*
 * Holds the de-identification setup as two lists: fields, and data types from which more fields
 * can be generated. Defaults come from a per-version factory picked by HL7 version string.
 * AddGeneratedField expands the enabled data types into fields placed ahead of the user's own, and
 * Clone can leave those generated fields out again. ResetNamesAndIds fills in blank names and
 * refreshes the ids of every field. The settings persist through IXmlSerializable: writing emits a
 * Version attribute and only the non-empty lists, and reading takes its result from a reader
 * utility.
 */
using Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings;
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
	/// Used to store parameters from the de-identification features.
	/// </summary>
	public class DeIdentificationSettings : IXmlSerializable
	{
		public const string VERSION = "4.6";

		public const string XML_ATTRIBUTE_VERSION = "Version";

		public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
		public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";

		#region Properties

		private List<DeIdentificationField> _fields;
		/// <summary>
		/// The getter creates the list on first use, so callers never see null, even after the
		/// setter was given null.
		/// </summary>
		public List<DeIdentificationField> Fields
		{
			get
			{
				if (_fields == null)
				{
					_fields = new List<DeIdentificationField>();
				}

				return _fields;
			}

			set { _fields = value; }
		}

		public bool ContainsField
		{
			get
			{
				// The backing field is tested first so that asking the question does not allocate
				// an empty list through the getter; the result is true only when at least one
				// field exists.
				return _fields != null && Fields.Count > 0;
			}
		}

		private List<DeIdentificationDataType> _dataTypes;
		public List<DeIdentificationDataType> DataTypes
		{
			get
			{
				if (_dataTypes == null)
				{
					_dataTypes = new List<DeIdentificationDataType>();
				}

				return _dataTypes;
			}
			set { _dataTypes = value; }
		}

		public bool ContainsDataType
		{
			get
			{
				return _dataTypes != null && DataTypes.Count > 0;
			}
		}

		#endregion

		#region methodes

		public static DeIdentificationSettings CreateDefaultDeIdentificationSettings(string hL7Version)
		{
			// Versions without a dedicated set share a neighbour: "2.7.1" uses the 2.7 defaults,
			// "2.8.1" and "2.8.2" use 2.8, and any other string, including null, falls back to
			// 2.6.
			switch (hL7Version)
			{
				case "2.1":
					return DefaultDeIdentificationSettings_2_1.CreateDefaultSettings();

				case "2.2":
					return DefaultDeIdentificationSettings_2_2.CreateDefaultSettings();

				case "2.3":
					return DefaultDeIdentificationSettings_2_3.CreateDefaultSettings();

				case "2.3.1":
					return DefaultDeIdentificationSettings_2_3_1.CreateDefaultSettings();

				case "2.4":
					return DefaultDeIdentificationSettings_2_4.CreateDefaultSettings();

				case "2.5":
					return DefaultDeIdentificationSettings_2_5.CreateDefaultSettings();

				case "2.5.1":
					return DefaultDeIdentificationSettings_2_5_1.CreateDefaultSettings();

				case "2.6":
					return DefaultDeIdentificationSettings_2_6.CreateDefaultSettings();

				case "2.7":
				case "2.7.1":
					return DefaultDeIdentificationSettings_2_7.CreateDefaultSettings();

				case "2.8":
				case "2.8.1":
				case "2.8.2":
					return DefaultDeIdentificationSettings_2_8.CreateDefaultSettings();

				default:
					return DefaultDeIdentificationSettings_2_6.CreateDefaultSettings();
			}
		}

		/// <summary>
		/// Clones a DeIdentificationSettings.
		/// </summary>
		/// <param name="includeGeneratedField">Does the clone inludes the generated DeIdentificationFields. Set true to inlclude it.</param>
		/// <returns>A new instance of DeIdentificationSettings that matches the original.</returns>
		public DeIdentificationSettings Clone(bool includeGeneratedField)
		{
			DeIdentificationSettings clone = new DeIdentificationSettings();

			if (ContainsField)
			{
				foreach (DeIdentificationField field in Fields)
				{
					// Generated fields are copied only on request, while every data type is copied
					// below, so the generated fields can be rebuilt from them later.
					if (!field.IsGenerated || includeGeneratedField)
					{
						clone.Fields.Add(new DeIdentificationField(field, true, false));
					}
				}
			}

			if (ContainsDataType)
			{
				foreach (DeIdentificationDataType dataType in DataTypes)
				{
					clone.DataTypes.Add(new DeIdentificationDataType(dataType, true, false));
				}
			}

			return clone;
		}

		/// <summary>
		/// Adds to the start of the Fields list the generated fields of this list of data type.
		/// </summary>
		/// <param name="specificationDefinition">The current specificationDefinition.</param>
		public void AddGeneratedField(SpecificationDefinition specificationDefinition)
		{
			if (specificationDefinition != null && ContainsDataType)
			{
				// Only enabled data types are expanded into fields.
				List<DeIdentificationField> deIdentificationFields = DeIdentificationDataType.GetDeIdenticationFields(specificationDefinition, DataTypes.Where(x => x.Enabled).ToList());

				// Generated fields go before any existing ones; with an empty list, appending
				// gives the same order.
				if (ContainsField)
				{
					Fields.InsertRange(0, deIdentificationFields);
				}
				else
				{
					Fields.AddRange(deIdentificationFields);
				}
			}
		}

		/// <summary>
		/// Resets names and variable ids to default values according to their indexes.
		/// Example: DeId-1 for name and GUID+GUID_LOAD+FIELD_INDEX+1.
		/// </summary>
		public void ResetNamesAndIds()
		{
			if (ContainsField)
			{
				for (int i = 0; i < Fields.Count; i++)
				{
					// Validates if the name is empty to set a default one.
					if (string.IsNullOrWhiteSpace(Fields[i].Name))
					{
						// The index is one-based in the name: a blank name at index 2 becomes
						// "DeId-3", while names that are already set are kept.
						Fields[i].Name = string.Format("DeId-{0}", i + 1);
					}

					// Resets Generator and variable IDs to default values.
					Fields[i].ResetGeneratorAndVariableIds();
				}
			}
		}
		#endregion

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			// No schema is supplied; the layout is defined by WriteXml and the reader utility.
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			DeIdentificationSettings deIdentificationSettings = DeIdentificationSettingsReaderUtil.ReadDeIdentificationSettings(reader);

			// When nothing is loaded, the current lists stay as they are; otherwise both are
			// replaced by the loaded instances.
			if (deIdentificationSettings != null)
			{
				Fields = deIdentificationSettings.Fields;
				DataTypes = deIdentificationSettings.DataTypes;
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

			// Empty lists are left out of the output entirely, while the Version attribute is
			// always written.
			if (ContainsField)
			{
				XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DE_IDENTIFICATION_FIELD, Fields);
			}

			if (ContainsDataType)
			{
				XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE, DataTypes);
			}
		}
		#endregion
	}
}
