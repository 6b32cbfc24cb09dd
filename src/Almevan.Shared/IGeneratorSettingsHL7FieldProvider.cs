/*
 * Lists HL7 structure names for generator settings level by level: segments, then fields,
 * components and subcomponents, each level keyed by the ones above it.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
    public interface IGeneratorSettingsHL7FieldProvider
    {
        List<string> GetSegments();
        List<string> GetFields(string segment);
        List<string> GetComponents(string segment, int field);
        List<string> GetSubComponents(string segment, int field, int component);

        /// <summary>
        /// The KVP variants pair each name with an int, and only the component and subcomponent
        /// levels take the addHyphen flag.
        /// </summary>
        List<KeyValuePair<string, int>> GetKVPFields(string segment);
        List<KeyValuePair<string, int>> GetKVPComponents(string segment, int field,bool addHyphen);
        List<KeyValuePair<string, int>> GetKVPSubComponents(string segment, int field, int component, bool addHyphen);
    }
}
