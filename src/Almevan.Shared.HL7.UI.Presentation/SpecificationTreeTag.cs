/*
 * Lets a library tree node edit an HL7 specification stored in the inherited DocumentPackage. The
 * SpecificationDefinition property converts between that package and a definition object, and
 * Description edits by reading the definition, changing it and assigning it back so the change
 * reaches the package. Name instead writes to the LibraryDocument, which the constructor or
 * SetLibraryDocument supplies.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Container for specification properties
    /// </summary>
    public class SpecificationTreeTag : LibraryEntryTreeTag, ILibraryEntryTreeTagProvider
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SpecificationTreeTag()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="libraryDocument">Corresponding Library document</param>
        /// <param name="specificationDefinition">HL7 specification</param>
        public SpecificationTreeTag(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            // LibraryDocument is set first; the definition setter then works only through
            // DocumentPackage.
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
        }

        /// <summary>
        /// Reference to the specification definition
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                // A package that is already a SpecificationPackage yields its own definition; any
                // other package is wrapped in a new SpecificationPackage on each read, and that
                // wrapper is not kept.
                if (DocumentPackage is SpecificationPackage)
                {
                    return (DocumentPackage as SpecificationPackage).SpecificationDefinition;
                }

                return new SpecificationPackage(DocumentPackage).SpecificationDefinition;
            }
            set
            {
                if (DocumentPackage == null)
                {
                    // With no package yet, a new SpecificationPackage built from the value becomes
                    // the DocumentPackage.
                    DocumentPackage = new SpecificationPackage(value);
                }
                else if (DocumentPackage is SpecificationPackage)
                {
                    (DocumentPackage as SpecificationPackage).SpecificationDefinition = value;
                }
                else
                {
                    // Otherwise the definition is packed into a temporary SpecificationPackage
                    // whose Stream replaces the existing package's Stream, keeping the package
                    // object itself.
                    SpecificationPackage specificationPackage = new SpecificationPackage(value);
                    DocumentPackage.Stream = specificationPackage.Stream;
                }
            }
        }

        /// <summary>
        /// Specification name
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                // Apostrophes are removed and null becomes empty, so "Lab's ADT" is stored as
                // "Labs ADT"; without a LibraryDocument the name is dropped.
                value = value != null ? value.Replace("'", string.Empty) : string.Empty;

                if (LibraryDocument != null)
                {
                    LibraryDocument.Name = value;
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                if (SpecificationDefinition != null)
                {
                    return SpecificationDefinition.Description;
                }

                return string.Empty;
            }
            set
            {
                SpecificationDefinition specificationDefinition = SpecificationDefinition;
                if (specificationDefinition != null)
                {
                    specificationDefinition.Description = value;
                    // Assigning back sends the edited definition through the setter, so it reaches
                    // DocumentPackage whatever kind of package is held.
                    SpecificationDefinition = specificationDefinition;
                }
            }
        }

        /// <summary>
        /// Set the library documentation
        /// </summary>
        /// <param name="libraryDocument"></param>
        public void SetLibraryDocument(LibraryDocument libraryDocument)
        {
            LibraryDocument = libraryDocument;
        }
    }
}
