using Almevan.Shared.Entity.JavascriptEngine;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Jurassic;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    /// <summary>
    /// The context of a javascript rule run on a HL7 message: scripts reach the message, the segment and the data type instance
    /// (field, component or sub-component) being processed, and the profile, as context.message, context.segment,
    /// context.dataType and context.profile.
    /// </summary>
    public class HL7MessageJavascriptEngineContext : IJurassicJavascriptEngineContext
    {
        #region Fields

        private readonly SpecificationDefinition _specificationDefinition;
        private readonly Message.Message _message;
        private readonly Segment _segment;
        private readonly IDataTypeInstance _dataTypeInstance;

        #endregion

        #region Constructors

        public HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message)
            : this(specificationDefinition, message, null, null)
        {
        }

        public HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message, Segment segment)
            : this(specificationDefinition, message, segment, null)
        {
        }

        public HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message, Segment segment, Field field, IDataTypeInstance dataTypeInstance)
            : this(specificationDefinition, message, segment, dataTypeInstance)
        {
        }

        public HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message, Segment segment, Field field, Component component, IDataTypeInstance dataTypeInstance)
            : this(specificationDefinition, message, segment, dataTypeInstance)
        {
        }

        public HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message, Segment segment, Field field, Component component, SubComponent subComponent, IDataTypeInstance dataTypeInstance)
            : this(specificationDefinition, message, segment, dataTypeInstance)
        {
        }

        private HL7MessageJavascriptEngineContext(SpecificationDefinition specificationDefinition, Message.Message message, Segment segment, IDataTypeInstance dataTypeInstance)
        {
            _specificationDefinition = specificationDefinition;
            _message = message;
            _segment = segment;
            _dataTypeInstance = dataTypeInstance;
        }

        #endregion

        #region Script Properties

        /// <summary>
        /// The message processed.
        /// </summary>
        public MessageObjectInstance message { get; private set; }

        /// <summary>
        /// The segment processed, if any.
        /// </summary>
        public SegmentObjectInstance segment { get; private set; }

        /// <summary>
        /// The field, component or sub-component processed, if any.
        /// </summary>
        public DataTypeObjectInstance dataType { get; private set; }

        /// <summary>
        /// The profile of the message, if any.
        /// </summary>
        public SpecificationDefinitionObjectInstance profile { get; private set; }

        #endregion

        /// <summary>
        /// Creates the script objects of the context in the engine before the user's script runs.
        /// </summary>
        public void WithEngine(ScriptEngine engine)
        {
            message = _message != null ? new MessageObjectInstance(engine, _message) : null;
            segment = _segment != null ? new SegmentObjectInstance(engine, _message, _segment) : null;
            dataType = _dataTypeInstance != null ? DataTypeObjectInstance.Create(engine, _message, _dataTypeInstance) : null;
            profile = _specificationDefinition != null ? new SpecificationDefinitionObjectInstance(engine, _specificationDefinition) : null;

            engine.SetGlobalValue("HL7", new HL7ParserObjectInstance(engine));
            engine.SetGlobalValue("Profiles", new SpecificationDefinitionsObjectInstance(engine));
        }
    }
}
