using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    /// <summary>
    /// Environment variable.
    /// </summary>
    public class EnvironmentVariable : Variable
    {
        #region Members
        private const string XML_ELEMENT_ENVIRONMENT_VALUE = "EnvironmentValue";
        private List<EnvironmentValue> _values;
        #endregion

        #region Properties
        /// <summary>
        /// Environment values.
        /// </summary>
        public List<EnvironmentValue> Values
        {
            get
            {
                return _values ?? (_values = new List<EnvironmentValue>());
            }
            set
            {
                _values = value;
            }
        }

        /// <summary>
        /// Indicates whether there are environment values.
        /// </summary>
        public bool ContainsValues
        {
            get
            {
                return _values != null && Values.Any();
            }
        }

        /// <summary>
        /// Active environment.
        /// </summary>
        public DevelopmentEnvironment ActiveEnvironment { get; set; }

        /// <summary>
        /// Variable type.
        /// </summary>
        public override VariableType Type
        {
            get
            {
                return VariableType.EnvironmentVariable;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Almevan.Shared.EnvironmentVariable" /> class.
        /// </summary>
        public EnvironmentVariable()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Almevan.Shared.EnvironmentVariable" /> class, 
        /// copying the properties of an existing environment variable.
        /// </summary>
        /// <param name="copy">Existing environment variable.</param>
        /// <param name="createId">how to handle the Id</param>
        public EnvironmentVariable(EnvironmentVariable copy, ObjectIdCreationType createId)
            : this()
        {
            CopyProperties(copy, createId);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Instantiates the environment variable.
        /// </summary>
        /// <param name="generator">Generator.</param>
        /// <param name="generatorContext">Generator context.</param>
        /// <param name="variableContext">Variable context.</param>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;

            if (ActiveEnvironment == null)
            {
                throw new ArgumentException("The environment variable generator requires an active environment, but no active environment was set.");
            }

            if (ContainsValues)
            {
                var value = Values.Find(x => x.EnvironmentId == ActiveEnvironment.Id);
                InstantiatedObject = (value != null) ? value.Value : "<not-defined>";
            }

            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Removes environments from the variable's list of values that don't exist in the passed in
        /// list of development environments.
        /// </summary>
        /// <param name="environments">Development environments.</param>
        public void PruneEnvironments(IEnumerable<DevelopmentEnvironment> environments)
        {
            if (!ContainsValues)
            {
                return;
            }

            Values = Values.Where(environmentValue => environments.Any(environment => environment.Id == environmentValue.EnvironmentId)).ToList();
        }
        #endregion

        #region XML Serialization
        /// <summary>
        /// Writes this object as XML.
        /// </summary>
        /// <param name="writer">Writer.</param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);

            if (ContainsValues)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ENVIRONMENT_VALUE, Values);
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Copies the properties of an existing variable to this object.
        /// </summary>
        /// <param name="variable">Existing variable.</param>
        /// <param name="createId">how to handle the id</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);

            var environmentVariable = variable as EnvironmentVariable;
            if (environmentVariable != null)
            {
                Values = environmentVariable.Values?.Select(x => new EnvironmentValue(x)).ToList();
                InstantiatedObject = environmentVariable.InstantiatedObject;
                ActiveEnvironment = environmentVariable.ActiveEnvironment;
            }
        }
        #endregion
    }
}
