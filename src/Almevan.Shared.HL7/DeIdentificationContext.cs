using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Entity.DeIdentification;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Almevan.Shared.HL7
{
	/// <summary>
	/// Contains all required information about the current de-identification context.
	/// </summary>
	public class DeIdentificationContext : GenericDeIdentificationContext
	{
		/// <summary>
		/// Contains the values of the processed fields for identical replacements.
		/// </summary>
		public override PersistentDictionary<DeIdentificationFieldGroupIdentifierBase, Almevan.Shared.Entity.DeIdentification.DeIdentificationValueDictionary> ProcessedElements
		{
			get
			{
				if (_processedElements == null)
				{
					_processedElements = new GenericPersistentDictionary(HL7PersistentDictionary.GetDefaultPath(), PersistentDictionarySaveFrequency.AfterClose, new DeIdentificationValueDictionaryProvider());
				}

				return _processedElements;
			}

			set { _processedElements = value; }
		}
	}
}
