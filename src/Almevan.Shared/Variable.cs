using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// Base class of the variables of a generator: each variable produces one value
    /// (InstantiatedObject) that the generator puts into its format.
    /// </summary>
    public abstract class Variable : IXmlSerializable
    {
        #region FIELDS

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ELEMENT_STRING = "string";
        public const string XML_ELEMENT_CHAR = "char";
        public const string XML_ELEMENT_BOOL = "bool";
        public const string XML_ELEMENT_INT = "int";
        public const string XML_ELEMENT_LONG = "long";
        public const string XML_ELEMENT_DOUBLE = "double";
        public const string XML_ELEMENT_DATE_TIME = "DateTime";

        #endregion


        #region PROPERTIES

        /// <summary>
        /// Identifier of the variable (unique inside a document, key of the VariableContext)
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Type of the variable
        /// </summary>
        public abstract VariableType Type { get; }

        /// <summary>
        /// Value produced by the last instantiation
        /// </summary>
        public object InstantiatedObject { get; set; }

        /// <summary>
        /// Default minimum limitation of the variables having a range
        /// </summary>
        public virtual int DefaultLimitationMin { get { return 0; } }

        /// <summary>
        /// Default maximum limitation of the variables having a range
        /// </summary>
        public virtual int DefaultLimitationMax { get { return 0; } }

        #endregion


        #region CONSTRUCTORS

        protected Variable()
        {
            Id = RandomUtil.GetGUID();
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Minimum limitation to set when the limitation is turned on (the default one) or off (0)
        /// </summary>
        public int GetDefaultLimitationMin(bool useLimitation)
        {
            return useLimitation ? DefaultLimitationMin : 0;
        }

        /// <summary>
        /// Maximum limitation to set when the limitation is turned on (the default one) or off (0)
        /// </summary>
        public int GetDefaultLimitationMax(bool useLimitation)
        {
            return useLimitation ? DefaultLimitationMax : 0;
        }

        /// <summary>
        /// Creates a new variable of the given type with its default values
        /// </summary>
        public static Variable GetDefaultInstance(VariableType type)
        {
            switch (type)
            {
                case VariableType.String: return new StringVariable();
                case VariableType.LoremIpsum: return new LoremIpsumVariable();
                case VariableType.Boolean: return new BooleanVariable();
                case VariableType.Numeric: return new NumericVariable();
                case VariableType.DateTime: return new DateTimeVariable();
                case VariableType.Table: return new TableVariable();
                case VariableType.SQLQuery: return new SQLQueryVariable();
                case VariableType.TextFile: return new TextFileVariable();
                case VariableType.ExcelFile: return new ExcelFileVariable();
                case VariableType.Substring: return new SubstringVariable();
                case VariableType.UnstructuredData: return new UnstructuredDataVariable();
                case VariableType.KeepOriginal: return new KeepOriginalVariable();
                case VariableType.EncryptValue: return new EncryptValueVariable();
                case VariableType.DecryptValue: return new DecryptValueVariable();
                case VariableType.HL7Field: return new HL7FieldVariable();
                case VariableType.XmlField: return new XmlFieldVariable();
                case VariableType.DirectoryListing: return new DirectoryListingVariable();
                case VariableType.EnvironmentVariable: return new EnvironmentVariable();
                default: return new StaticVariable();
            }
        }

        /// <summary>
        /// Creates a copy of the variable (same type, same properties)
        /// </summary>
        public static Variable CreateCopy(Variable variable, ObjectIdCreationType createId)
        {
            if (variable == null)
            {
                return null;
            }

            Variable result = GetDefaultInstance(variable.Type);
            result.CopyProperties(variable, createId);
            return result;
        }

        /// <summary>
        /// Names of the generators referenced in the properties of the variable
        /// </summary>
        public virtual List<string> GetReferencedGeneratorNames()
        {
            return new List<string>();
        }

        /// <summary>
        /// Produces the value of the variable and registers it in the variable context
        /// </summary>
        public abstract void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext);

        /// <summary>
        /// Produces the possible values of the variable; a variable without a list of values produces its single value
        /// </summary>
        public virtual void ListPossibleValues(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            Instantiate(generator, generatorContext, variableContext);
        }

        /// <summary>
        /// Writes a simple value (sequence value …) as an element named after its type, as the generator readers read it back.
        /// </summary>
        protected void WriteObject(XmlWriter writer, Type type, object value)
        {
            if (value == null)
            {
                return;
            }

            if (type == typeof(char)) { writer.WriteElementString(XML_ELEMENT_CHAR, value.ToString()); }
            else if (type == typeof(bool)) { writer.WriteElementString(XML_ELEMENT_BOOL, value.ToString()); }
            else if (type == typeof(int)) { writer.WriteElementString(XML_ELEMENT_INT, ((int)value).ToString(CultureInfo.InvariantCulture)); }
            else if (type == typeof(long)) { writer.WriteElementString(XML_ELEMENT_LONG, ((long)value).ToString(CultureInfo.InvariantCulture)); }
            else if (type == typeof(double)) { writer.WriteElementString(XML_ELEMENT_DOUBLE, ((double)value).ToString("R", CultureInfo.InvariantCulture)); }
            else if (type == typeof(DateTime)) { writer.WriteElementString(XML_ELEMENT_DATE_TIME, XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind)); }
            else { writer.WriteElementString(XML_ELEMENT_STRING, Convert.ToString(value, CultureInfo.InvariantCulture)); }
        }

        protected virtual void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            if (variable != null)
            {
                bool newId = createId == ObjectIdCreationType.New || createId == ObjectIdCreationType.NewId || createId == ObjectIdCreationType.GenerateNewId;
                Id = newId ? RandomUtil.GetGUID() : variable.Id;
            }
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                Variable variable = GeneratorReaderUtil.ReadVariable(reader);
                CopyProperties(variable, ObjectIdCreationType.UseSameId);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id?.Trim());
        }

        #endregion
    }
}
