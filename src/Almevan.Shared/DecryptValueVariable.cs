using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represents a variable which decrypts data.
    /// </summary>
    public class DecryptValueVariable : Variable
    {
        #region Constant Fields

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_REFERENCE"/> constant used to bind the <see cref="Reference"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_REFERENCE = "Reference";

        /// <summary>
        /// Defines the <see cref="XML_ATTRIBUTE_ENCRYPTION_KEY"/> constant used to bind the <see cref="EncryptionKey"/> property.
        /// </summary>
        public const string XML_ATTRIBUTE_ENCRYPTION_KEY = "EncryptionKey";

        #endregion
        #region CTORs

        /// <summary>
        /// Initializes a new instance of the <see cref="DecryptValueVariable"/> class.
        /// </summary>
        public DecryptValueVariable()
        {
        }

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        /// <param name="copy">Variable to copy.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        public DecryptValueVariable(DecryptValueVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion
        #region Prop

        /// <summary>
        /// Gets the variable type.
        /// </summary>
        public override VariableType Type { get { return VariableType.DecryptValue; } }

        /// <summary>
        /// Reference used to compute the encrypted value.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Encryption key used by the encription.
        /// </summary>
        public string EncryptionKey { get; set; }

        #endregion
        #region Meths [Variable]

        /// <summary>
        /// Gets the list of generator names referenced by the variable.
        /// </summary>
        /// <returns>List of generator names.</returns>
        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> generatorNames = base.GetReferencedGeneratorNames();

            if (!string.IsNullOrEmpty(EncryptionKey))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(EncryptionKey));
            }

            return generatorNames;
        }


        /// <summary>
        /// Produces a new instatiated object.
        /// </summary>
        /// <param name="generator">Generator owning the variable.</param>
        /// <param name="generatorContext">Context in which the operation is performed.</param>
        /// <param name="variableContext">Context containing variable value.</param>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;

            if (!string.IsNullOrEmpty(Reference))
            {
                string encryptionKey = !string.IsNullOrEmpty(EncryptionKey) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(EncryptionKey) : EncryptionKey;
                InstantiatedObject = string.IsNullOrEmpty(encryptionKey) ? StringUtil.Decrypt(Reference) : EncryptionUtil.Decrypt(Reference, encryptionKey);
            }

            variableContext.AddVariable(this);
        }

        /// <summary>
        /// Writes a variable to an XML writer.
        /// </summary>
        /// <param name="writer">XML writer.</param>
        /// <remarks>The attribute type is already written.</remarks>        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            
            if (!string.IsNullOrEmpty(Reference))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE, Reference);
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_ENCRYPTION_KEY, EncryptionKey);
        }

        #endregion
        #region Meths [Protected]

        /// <summary>
        /// Copy given source instance properties values to current instance.
        /// </summary>
        /// <param name="variable">Source instance.</param>
        /// <param name="createId">Indicates if the ID should be copied or a new one created.</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);

            DecryptValueVariable src = variable as DecryptValueVariable;

            if (src != null)
            {
                this.Reference = src.Reference;
                this.EncryptionKey = src.EncryptionKey;
                this.InstantiatedObject = src.InstantiatedObject;
            }
        }

        #endregion
    }
}
