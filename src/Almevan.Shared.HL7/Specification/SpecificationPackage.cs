/*
 * Wraps a SpecificationDefinition as a DocumentPackage that can switch between an object form and
 * a stream form. The SpecificationDefinition getter parses the inherited Stream on first access
 * and caches the result. GetStream goes the other way, serialising the definition into a new
 * MemoryStream when no Stream is present.
 */
using System.IO;
using Almevan.Shared.HL7.Util;

namespace Almevan.Shared.HL7.Specification
{
    public class SpecificationPackage : DocumentPackage
    {
        #region Properties

        private SpecificationDefinition _specificationDefinition;

        #endregion

        #region Constructors

        public SpecificationPackage()
        {
        }

        public SpecificationPackage(SpecificationDefinition specificationDefinition) =>
            _specificationDefinition = specificationDefinition;

        public SpecificationPackage(Stream stream) => Stream = stream;

        public SpecificationPackage(DocumentPackage documentPackage) => CopyProperty(documentPackage);

        #endregion

        #region Properties

        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                // Once loaded or assigned, the cached definition is returned even if Stream
                // changes later.
                if (_specificationDefinition != null) return _specificationDefinition;

                // A null or zero-length stream yields null rather than a load attempt.
                if (Stream != null && Stream.Length > 0)
                {
                    _specificationDefinition = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(Stream);
                    return _specificationDefinition;
                }

                return null;
            }
            set => _specificationDefinition = value;
        }

        #endregion

        #region Methods

        public override void CopyProperty(DocumentPackage source)
        {
            base.CopyProperty(source);

            // The definition reference is shared with the source, not cloned.
            if (source is SpecificationPackage specificationPackage && this != null)
                _specificationDefinition = specificationPackage._specificationDefinition;
        }

        public override MemoryStream GetStream()
        {
            MemoryStream memoryStream = null;
            // An existing Stream takes precedence over the definition, so a package built from a
            // stream returns that stream rather than re-serialising.
            if (Stream != null)
            {
                memoryStream = Stream as MemoryStream;
            }
            else if (SpecificationDefinition != null)
            {
                // Reached only when no Stream is set; reading SpecificationDefinition here returns
                // the assigned or cached definition.
                memoryStream = new MemoryStream();
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(SpecificationDefinition, memoryStream);
            }

            return memoryStream;
        }

        #endregion
    }
}
