/*
 * Describes one de-identification rule for a message position made of segment, field, component
 * and sub-component, together with the Generator that produces its replacement value. Instances
 * come from the default constructor, from a copy, from XML read through the settings reader, or
 * from the constructors used by data-type expansion, which mark the rule as generated and name it
 * after its position.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class DeIdentificationField : DeIdentificationFieldBase, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_GENERATOR = "Generator";

        public DeIdentificationField()
        {
            Enabled = true;
            Generator = Almevan.Shared.Generator.CreateNew();
            GenerateName();
            ResetGeneratorAndVariableIds();
        }

        /// <summary>
        /// When copyGenerator is false or copy is null, CopyProperties leaves Generator unset, so a
        /// fresh one is created and its ids are reset here.
        /// </summary>
        public DeIdentificationField(DeIdentificationField copy, bool copyGenerator, bool generateNewId)
        {
            CopyProperties(copy, copyGenerator, generateNewId);
            if (Generator == null)
            {
                Generator = new Generator();
                ResetGeneratorAndVariableIds();
            }
        }

        /// <summary>
        /// Used for rules expanded from data types: IsGenerated is set, the generator is assembled
        /// from the given parts, and the name becomes GENERATED_ followed by the position.
        /// </summary>
        public DeIdentificationField(string segment, int field, int component, string format, List<GeneratorPreprocessor> preprocessors, List<Variable> variables, JsScript precondition)
        {
            IsGenerated = true;
            Enabled = true;
            Segment = segment;
            Field = field;
            Component = component;
            Generator = new Generator
            {
                Format = format,
                Preprocessors = preprocessors,
                Variables = variables,
                Precondition = precondition
            };
            GenerateName();
            ResetGeneratorAndVariableIds();
        }

        /// <summary>
        /// The chained constructor named the field while SubComponent was still 0, so the name and
        /// ids are rebuilt once it is set.
        /// </summary>
        public DeIdentificationField(string segment, int field, int component, int subComponent, string format, List<GeneratorPreprocessor> preprocessors, List<Variable> variables, JsScript precondition) : this(segment, field, component, format, preprocessors, variables, precondition)
        {
            SubComponent = subComponent;
            GenerateName();
            ResetGeneratorAndVariableIds();
        }

        public string Segment { get; set; }
        public int Field { get; set; }
        public int Component { get; set; }
        public int SubComponent { get; set; }

        public string Position => HL7Util.GetPositionFromSubComponent(Segment, Field, Component, SubComponent);

        /// <summary>
        /// Equality ignores Generator and IsGenerated; the name is compared through the base
        /// class's EqualName, and GetHashCode uses NameForComparison to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DeIdentificationField p = obj as DeIdentificationField;
            if ((object)p == null)
            {
                return false;
            }

            return (Enabled == p.Enabled) && EqualName(p.Name) && (Segment == p.Segment) && (Field == p.Field) && (Component == p.Component) && (SubComponent == p.SubComponent) && (IsId == p.IsId);
        }

        public override int GetHashCode()
        {
            return Enabled.GetHashCode() ^ NameForComparison.GetHashCode() ^ (Segment?.GetHashCode() ?? 0) ^ Field ^ Component ^ SubComponent ^ IsId.GetHashCode();
        }

        /// <summary>
        /// Uses a new GUID when Position is null or empty, so the name always gets a suffix after
        /// GENERATED_.
        /// </summary>
        private void GenerateName()
        {
            string position = Position;
            Name = String.Format("GENERATED_{0}",
                                 !String.IsNullOrEmpty(position) ? position : System.Guid.NewGuid().ToString());
        }

        /// <summary>
        /// With generateNewId, an underscore and a new GUID are appended to the copied name, and
        /// the flag is passed on to the Generator copy as well.
        /// </summary>
        private void CopyProperties(DeIdentificationField copy, bool copyGenerator, bool generateNewId)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                Name = copy.Name + (generateNewId ? $"_{System.Guid.NewGuid()}" : "");
                Segment = copy.Segment;
                Field = copy.Field;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
                IsId = copy.IsId;
                IsGenerated = copy.IsGenerated;
                if (copyGenerator)
                {
                    Generator = new Generator(copy.Generator, generateNewId);
                    ResetGeneratorAndVariableIds();
                }
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads into a separate instance, then copies it in with its generator and without new
        /// ids, so the stored name and ids survive a round trip.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var que = DeIdentificationSettingsReaderUtil.ReadDeIdentificationField(reader);
            CopyProperties(que, true, false);
        }

        /// <summary>
        /// Booleans and numbers are written through ToString, the name is trimmed, and the
        /// Generator element is left out when Generator is null.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name?.Trim());
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_ID, IsId.ToString());

            if (Generator != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
            }
        }

        #endregion
    }
}
