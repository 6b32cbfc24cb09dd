using System.Collections.Generic;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// An e*Gate (Monk) message structure file (.ssc): its header, its delimiters, the global templates it references
    /// and its root element.
    /// </summary>
    public class STCMsgStruct
    {
        #region Constructors

        public STCMsgStruct()
        {
            Header = new MsgStructureHeader();
            Delimiters = new DelimiterStructure();
            GlobalTemplates = new Dictionary<string, STCMsgStruct>();
        }

        #endregion

        #region Properties

        public MsgStructureHeader Header { get; set; }

        public DelimiterStructure Delimiters { get; set; }

        /// <summary>
        /// Gets the global templates referenced by the structure, by reference path.
        /// </summary>
        public Dictionary<string, STCMsgStruct> GlobalTemplates { get; private set; }

        /// <summary>
        /// Gets or sets the root element of the structure definition.
        /// </summary>
        public MsgStructDefinitionElement RootStruct { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the message definition of the structure, adding the segments and fields it uses to the specification definition.
        /// </summary>
        public BaseMessageDefinition GetMessageDefinition(BaseSpecificationDefinition specificationDefinition)
        {
            var messageDefinition = new BaseMessageDefinition
            {
                MsgType = Header.MsgType,
                EventType = Header.EventType,
                MsgStructID = Header.MsgStructure,
                Description = Header.UserComment
            };
            if (RootStruct != null)
            {
                messageDefinition.SegmentGroupOrSegmentReferences = RootStruct.GetMessageDefinition(this, specificationDefinition);
            }
            return messageDefinition;
        }

        #endregion
    }
}
