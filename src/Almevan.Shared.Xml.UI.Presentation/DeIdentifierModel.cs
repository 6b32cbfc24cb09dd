using System.Collections.Generic;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The messages and settings of the XML de-identifier.
    /// </summary>
    public class DeIdentifierModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeIdentifierModel"/> class.
        /// </summary>
        public DeIdentifierModel(DeIdentificationSettings deIdentificationSettings)
        {
            DeIdentificationSettings = deIdentificationSettings ?? new DeIdentificationSettings();
            Messages = new List<IMessage>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The settings applied to the messages.
        /// </summary>
        public DeIdentificationSettings DeIdentificationSettings { get; set; }

        /// <summary>
        /// The messages to de-identify.
        /// </summary>
        public List<IMessage> Messages { get; private set; }

        #endregion
    }
}
