using System.Collections.Generic;
using System.IO;
using Almevan.Shared.Util;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.HL7
{
  /// <summary>
  /// Custom dictionary with serialization/deserialization method.
  /// De-Identify feature relies on this class.
  /// Handles HL7 custom classes in the serialization.
  /// </summary>
  public class HL7PersistentDictionary : PersistentDictionary<DeIdentificationFieldGroupIdentifier, DeIdentificationValueDictionary>
  {
    #region [Fields (1)]

    private static string FILE_NAME = "persist.dic";

    #endregion

    #region [Constructors (1)] 

    /// <summary>
    /// Dictionary constructor.
    /// </summary>
    /// <param name="completeFilename">Path and file name for the text file.</param>
    /// <param name="saveFrequency">Save frequency of the dictionary to the file.</param>
    /// <param name="serializationProvider">Provider to use to serialize/deserialize the dictionary content.</param>
    public HL7PersistentDictionary(string completeFilename, PersistentDictionarySaveFrequency saveFrequency, IPersistentSerializationProvider serializationProvider)
      : base(completeFilename, saveFrequency, serializationProvider)
    {

    }
    #endregion
    #region [Public Methods]

    public static string GetDefaultPath()
    {
      return GetCompleteFilePath(FILE_NAME);      
    }

    #endregion
  }  
}
