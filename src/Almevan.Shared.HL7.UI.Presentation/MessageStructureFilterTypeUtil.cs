using System.Collections.Generic;
using Almevan.Connectors.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public static class MessageStructureFilterTypeUtil
    {
        /// <summary>
        /// The names the message structure's Show list gives the values (each value has two names; the one a value prints as
        /// is the runtime's pick).
        /// </summary>
        private static readonly Dictionary<MessageStructureFilterType, string> ShowNames = new Dictionary<MessageStructureFilterType, string>
        {
            { MessageStructureFilterType.ShowContent, nameof(MessageStructureFilterType.ShowContent) },
            { MessageStructureFilterType.ShowEmpty, nameof(MessageStructureFilterType.ShowEmpty) },
            { MessageStructureFilterType.ShowOptional, nameof(MessageStructureFilterType.ShowOptional) },
            { MessageStructureFilterType.ShowRequired, nameof(MessageStructureFilterType.ShowRequired) }
        };

        public static string GetDisplayName(this MessageStructureFilterType type)
        {
            return ResourceUtil.GetResource(UI.Presentation.Resources.Resource.ResourceManager, "lblMessageStructureFilterType_" + ShowNames[type]);
        }
    }
}
