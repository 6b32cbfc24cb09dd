namespace Almevan.Connectors.HL7.Util
{
    using System;
    using Almevan.Shared.HL7.Specification;

    /// <summary>
    /// Provides arguments for import specification definition events.
    /// </summary>
    public class ImportSpecificationDefinitionEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new <see cref="ImportSpecificationDefinitionEventArgs"/>.
        /// </summary>
        public ImportSpecificationDefinitionEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new <see cref="ImportSpecificationDefinitionEventArgs" /> with the specified <see cref="SpecificationDefinition" />.
        /// </summary>
        /// <param name="specificationDefinition">The specificationDefinition object.</param>
        public ImportSpecificationDefinitionEventArgs(SpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the <see cref="SpecificationDefinition"/>.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get; set;
        }

        #endregion Properties
    }
}
