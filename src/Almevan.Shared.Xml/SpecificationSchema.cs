/*
 * Holds one specification schema (its data types, items, root elements, element and attribute
 * groups, documentation and vocabulary), reads and writes it as XML, and resolves names across the
 * schemas it references. Every named lookup searches this schema's own lists first and then the
 * referenced schemas depth first, sharing one visited set per call so that cyclic references end
 * and the first match wins. Inheritance is resolved on demand: attribute and content-model queries
 * follow an item's or element's Base (or Type) through GetDefinition and merge the ancestor's
 * entries in front of the local ones, with local names taking precedence. SearchElement builds on
 * these merges to walk content models breadth first, and RemoveItem re-bases derived items before
 * deleting. Collections are created lazily, and the Contains properties test the backing field so
 * that queries do not allocate empty lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// Schemas point at each other through SpecificationSchemaReference entries, so an instance is
    /// usually one node in a graph that may contain cycles; every recursive member below carries a
    /// visited set for that reason.
    /// </summary>
    public class SpecificationSchema : IXmlSerializable
    {
        /// <summary>
        /// XML names shared by ReadXml and WriteXml; ReadXml compares them to LocalName exactly, so
        /// the match is case-sensitive and ignores namespaces.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ELEMENT_DOCUMENTATION = "Documentation";
        public const string XML_ELEMENT_REFERENCED_SCHEMA = "ReferencedSchema";
        public const string XML_ELEMENT_DATA_TYPE = "DataType";
        public const string XML_ELEMENT_ITEM = "Item";
        public const string XML_ELEMENT_ROOT_ELEMENT = "RootElement";
        public const string XML_ELEMENT_ELEMENT_GROUP = "ElementGroup";
        public const string XML_ELEMENT_ATTRIBUTE_GROUP = "AttributeGroup";
        public const string XML_ELEMENT_VOCABULARY = "Vocabulary";

        /// <summary>
        /// Backing fields stay null until a getter or setter touches them; the Contains properties
        /// rely on that to answer without allocating.
        /// </summary>
        private List<string> _documentations;
        private List<SpecificationSchemaReference> _referencedSchemas;
        private List<DataType> _dataTypes;
        private List<Item> _items;
        private List<Element> _rootElements;
        private List<ElementGroup> _elementGroups;
        private List<AttributeGroup> _attributeGroups;
        /// <summary>
        /// Read directly by the copy constructor and WriteXml so that neither creates an empty
        /// vocabulary as a side effect of looking.
        /// </summary>
        private Vocabulary _vocabulary;

        /// <summary>
        /// Used before ReadXml fills the instance; Name stays null until then.
        /// </summary>
        public SpecificationSchema()
        {
        }

        public SpecificationSchema(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Copies another schema. processedSchemas is shared through the whole copy, and each
        /// reference receives a flag that is true only when its schema has not been visited yet in
        /// this copy, so a schema reached twice or through a cycle is not copied again. With
        /// copySpecificationSchema false the references are left out entirely. Lists and the
        /// vocabulary are created in the copy only when the source has content, keeping the lazy
        /// layout.
        /// </summary>
        public SpecificationSchema(SpecificationSchema copy, bool copySpecificationSchema, HashSet<SpecificationSchema> processedSchemas)
        {
            processedSchemas.Add(copy);
            if (copy != null)
            {
                Name = copy.Name;

                if (copy.ContainsDocumentation)
                {
                    // A new list over the same strings; strings are immutable, so the copy shares
                    // nothing that can change.
                    Documentations = new List<string>(copy.Documentations);
                }

                if (copySpecificationSchema && copy.ContainsReferencedSchema)
                {
                    foreach (SpecificationSchemaReference entry in copy.ReferencedSchemas)
                    {
                        // The Contains check runs before the nested constructor adds anything, so
                        // a schema already copied elsewhere in this operation gets false here.
                        ReferencedSchemas.Add(new SpecificationSchemaReference(entry, !processedSchemas.Contains(entry.SpecificationSchema), processedSchemas));
                    }
                }

                if (copy.ContainsDataType)
                {
                    foreach (DataType entry in copy.DataTypes)
                    {
                        // Data types, items, root elements and groups are copied one by one
                        // through their own copy constructors, so the new schema does not share
                        // these objects with the source.
                        DataTypes.Add(new DataType(entry));
                    }
                }

                if (copy.ContainsItem)
                {
                    foreach (Item entry in copy.Items)
                    {
                        Items.Add(new Item(entry));
                    }
                }

                if (copy.ContainsRootElement)
                {
                    foreach (Element entry in copy.RootElements)
                    {
                        RootElements.Add(new Element(entry));
                    }
                }

                if (copy.ContainsElementGroup)
                {
                    foreach (ElementGroup entry in copy.ElementGroups)
                    {
                        ElementGroups.Add(new ElementGroup(entry));
                    }
                }

                if (copy.ContainsAttributeGroup)
                {
                    foreach (AttributeGroup entry in copy.AttributeGroups)
                    {
                        AttributeGroups.Add(new AttributeGroup(entry));
                    }
                }

                // Copy the vocabularies when present
                if (copy._vocabulary != null)
                {
                    _vocabulary = new Vocabulary(copy.Vocabulary);
                }
            }
        }

        /// <summary>
        /// Set only by the constructors and ReadXml; WriteXml writes it as the Name attribute.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Never returns null: a missing list is created on first read, and assigning null simply
        /// returns the property to that lazy state.
        /// </summary>
        public List<string> Documentations
        {
            get
            {
                if (_documentations == null)
                {
                    _documentations = new List<string>();
                }
                return _documentations;
            }
            set
            {
                _documentations = value;
            }
        }

        /// <summary>
        /// Tests the field before the property so an untouched schema reports false without
        /// creating an empty list; every Contains property below follows the same pattern.
        /// </summary>
        public bool ContainsDocumentation
        {
            get
            {
                return _documentations != null && Documentations.Count > 0;
            }
        }

        public List<SpecificationSchemaReference> ReferencedSchemas
        {
            get
            {
                if (_referencedSchemas == null)
                {
                    _referencedSchemas = new List<SpecificationSchemaReference>();
                }
                return _referencedSchemas;
            }
            set
            {
                _referencedSchemas = value;
            }
        }

        public bool ContainsReferencedSchema
        {
            get
            {
                return _referencedSchemas != null && ReferencedSchemas.Count > 0;
            }
        }

        public List<DataType> DataTypes
        {
            get
            {
                if (_dataTypes == null)
                {
                    _dataTypes = new List<DataType>();
                }
                return _dataTypes;
            }
            set
            {
                _dataTypes = value;
            }
        }

        public bool ContainsDataType
        {
            get
            {
                return _dataTypes != null && DataTypes.Count > 0;
            }
        }

        public List<Item> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new List<Item>();
                }
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public bool ContainsItem
        {
            get
            {
                return _items != null && Items.Count > 0;
            }
        }

        public List<Element> RootElements
        {
            get
            {
                if (_rootElements == null)
                {
                    _rootElements = new List<Element>();
                }
                return _rootElements;
            }
            set
            {
                _rootElements = value;
            }
        }

        public bool ContainsRootElement
        {
            get
            {
                return _rootElements != null && RootElements.Count > 0;
            }
        }

        public List<ElementGroup> ElementGroups
        {
            get
            {
                if (_elementGroups == null)
                {
                    _elementGroups = new List<ElementGroup>();
                }
                return _elementGroups;
            }
            set
            {
                _elementGroups = value;
            }
        }

        public bool ContainsElementGroup
        {
            get
            {
                return _elementGroups != null && ElementGroups.Count > 0;
            }
        }

        public List<AttributeGroup> AttributeGroups
        {
            get
            {
                if (_attributeGroups == null)
                {
                    _attributeGroups = new List<AttributeGroup>();
                }
                return _attributeGroups;
            }
            set
            {
                _attributeGroups = value;
            }
        }

        public bool ContainsAttributeGroup
        {
            get
            {
                return _attributeGroups != null && AttributeGroups.Count > 0;
            }
        }

        /// <summary>
        /// Getter only, so unlike the lists it cannot be replaced, only filled by ReadXml or the
        /// copy constructor. Any read, including those made by GetTypes and
        /// GetVocabularyRestriction, creates the instance, and from then on WriteXml writes a
        /// Vocabulary element.
        /// </summary>
        public Vocabulary Vocabulary
        {
            get
            {
                // Vocabularies is never null
                if (_vocabulary == null)
                {
                    _vocabulary = new Vocabulary();
                }

                return _vocabulary;
            }
        }

        /// <summary>
        /// Each public lookup starts a fresh visited set; the private overloads share that set
        /// across the recursion into referenced schemas.
        /// </summary>
        public Item GetDefinition(string type)
        {
            return GetDefinition(type, new HashSet<SpecificationSchema>());
        }

        public ElementGroup GetElementGroup(string name)
        {
            return GetElementGroup(name, new HashSet<SpecificationSchema>());
        }

        public AttributeGroup GetAttributeGroup(string name)
        {
            return GetAttributeGroup(name, new HashSet<SpecificationSchema>());
        }

        public VocabularyRestriction GetVocabularyRestriction(string name)
        {
            return GetVocabularyRestriction(name, new HashSet<SpecificationSchema>());
        }

        /// <summary>
        /// Older merge that returns plain attributes, neither copied nor tagged with their source.
        /// Element contributions are appended in order (attributes, restrictions, groups), while
        /// each item contribution is inserted at index 0, so later ones land in front: element [e],
        /// item attributes [a], item restriction [r] and one group [g] give [g, r, a, e]. Only
        /// item.Base is followed, never the element's Type or Base.
        /// </summary>
        [Obsolete]
        public List<Attribute> GetAttributes(Element element, Item item)
        {
            List<Attribute> results = new List<Attribute>();

            if (element != null)
            {
                if (element.ContainsAttribute)
                {
                    results.AddRange(element.Attributes);
                }

                if (element.ContainsAttributeRestriction)
                {
                    results.AddRange(element.AttributeRestrictions);
                }

                if (element.ContainsAttributeGroupReference)
                {
                    foreach (AttributeGroupReference entry in element.AttributeGroupReferences)
                    {
                        AttributeGroup attributeGroup = GetAttributeGroup(entry.Ref);
                        if (attributeGroup != null && attributeGroup.ContainsAttribute)
                        {
                            results.AddRange(attributeGroup.Attributes);
                        }
                    }
                }
            }

            if (item != null)
            {
                if (item.ContainsAttribute)
                {
                    results.InsertRange(0, item.Attributes);
                }

                if (item.ContainsAttributeRestriction)
                {
                    results.InsertRange(0, item.AttributeRestrictions);
                }

                if (item.ContainsAttributeGroupReference)
                {
                    foreach (AttributeGroupReference entry in item.AttributeGroupReferences)
                    {
                        AttributeGroup attributeGroup = GetAttributeGroup(entry.Ref);
                        if (attributeGroup != null && attributeGroup.ContainsAttribute)
                        {
                            results.InsertRange(0, attributeGroup.Attributes);
                        }
                    }
                }

                // Base attributes go ahead of everything gathered so far, skipping any whose Name
                // is already present, so a local definition hides the inherited one. The recursive
                // call passes no element, so ancestors contribute item-level attributes only.
                Item baseItem = GetDefinition(item.Base);
                if (baseItem != null)
                {
                    List<Attribute> baseAttributes = GetAttributes(null, baseItem);
                    results.InsertRange(0, baseAttributes.Where(baseAttribute => !results.Any(result => result.Name == baseAttribute.Name)));
                }
            }

            return results;
        }

        /// <summary>
        /// Same order as GetAttributeSources, with the source wrappers removed.
        /// </summary>
        public List<Attribute> GetAttributes(Element element)
        {
            return GetAttributeSources(element).Select(entry => entry.Attribute).ToList();
        }

        /// <summary>
        /// Collects the attributes an element ends up with, each wrapped with where it came from.
        /// The element's own attributes and restrictions are wrapped as they are; attribute group
        /// members are copies flagged IsCopy whose source is the group. Inherited attributes come
        /// from the element's Type, or from its Base when Type is empty, resolved across referenced
        /// schemas.
        /// </summary>
        public List<AttributeSource> GetAttributeSources(Element element)
        {
            List<AttributeSource> results = new List<AttributeSource>();

            if (element != null)
            {
                if (element.ContainsAttribute)
                {
                    results.AddRange(CreateAttributeSource(element.Attributes, element, false));
                }

                if (element.ContainsAttributeRestriction)
                {
                    results.AddRange(CreateAttributeSource(element.AttributeRestrictions, element, false));
                }

                if (element.ContainsAttributeGroupReference)
                {
                    foreach (AttributeGroupReference entry in element.AttributeGroupReferences)
                    {
                        // Group references resolve through referenced schemas too; an unknown Ref
                        // or an empty group adds nothing rather than failing.
                        AttributeGroup attributeGroup = GetAttributeGroup(entry.Ref);
                        if (attributeGroup != null && attributeGroup.ContainsAttribute)
                        {
                            results.AddRange(CreateAttributeSource(attributeGroup.Attributes, attributeGroup, true));
                        }
                    }
                }

                // Type takes priority over Base when looking for what the element inherits from.
                string type = !string.IsNullOrEmpty(element.Type) ? element.Type : element.Base;
                Item baseItem = GetDefinition(type);
                if (baseItem != null)
                {
                    // Ancestors are read with copyAttributes true, so inherited entries are fresh
                    // copies and editing them leaves the base definition untouched. Example: a
                    // base item with id and name and an element with name and size give id (copy),
                    // name (local), size; the inherited name is dropped because a local one
                    // exists.
                    List<AttributeSource> baseAttributes = GetAttributeSources(baseItem, true);
                    results.InsertRange(0, baseAttributes.Where(baseAttribute => !results.Any(result => result.Attribute.Name == baseAttribute.Attribute.Name)));
                }
            }

            return results;
        }

        public List<Attribute> GetAttributes(Item item)
        {
            return GetAttributeSources(item).Select(entry => entry.Attribute).ToList();
        }

        /// <summary>
        /// Default overload: the item's own attributes and restrictions are wrapped as the original
        /// objects, not copies.
        /// </summary>
        public List<AttributeSource> GetAttributeSources(Item item)
        {
            return GetAttributeSources(item, false);
        }

        /// <summary>
        /// copyAttributes decides only whether the item's own attributes and restrictions are
        /// copied; group members and everything inherited are always copied. Because recursion runs
        /// through Base, the farthest ancestor's attributes come first, then each level down, then
        /// the item's own.
        /// </summary>
        public List<AttributeSource> GetAttributeSources(Item item, bool copyAttributes)
        {
            List<AttributeSource> results = new List<AttributeSource>();

            if (item != null)
            {
                if (item.ContainsAttribute)
                {
                    results.AddRange(CreateAttributeSource(item.Attributes, item, copyAttributes));
                }

                if (item.ContainsAttributeRestriction)
                {
                    results.AddRange(CreateAttributeSource(item.AttributeRestrictions, item, copyAttributes));
                }

                if (item.ContainsAttributeGroupReference)
                {
                    foreach (AttributeGroupReference entry in item.AttributeGroupReferences)
                    {
                        AttributeGroup attributeGroup = GetAttributeGroup(entry.Ref);
                        if (attributeGroup != null && attributeGroup.ContainsAttribute)
                        {
                            results.AddRange(CreateAttributeSource(attributeGroup.Attributes, attributeGroup, true));
                        }
                    }
                }

                // Base is resolved by name through GetDefinition, so it may live in a referenced
                // schema; a null, empty or unknown Base ends the chain.
                Item baseItem = GetDefinition(item.Base);
                if (baseItem != null)
                {
                    List<AttributeSource> baseAttributes = GetAttributeSources(baseItem, true);
                    results.InsertRange(0, baseAttributes.Where(baseAttribute => !results.Any(result => result.Attribute.Name == baseAttribute.Attribute.Name)));
                }
            }

            return results;
        }

        /// <summary>
        /// Returns the content model an item actually has once inheritance is merged in. Child wins
        /// over ChildRestriction when both are set. Local restrictions and items without
        /// inheritance keep their own content as is; for other inheritance types the base content,
        /// itself resolved recursively, is merged into a new Sequence, so neither source definition
        /// is changed.
        /// </summary>
        public ElementChild GetElementChild(Item item)
        {
            if (item == null)
            {
                return null;
            }

            ElementChild currentElementChild = item.Child ?? item.ChildRestriction;
            InheritanceType inheritanceType = item.GetInheritanceType();
            if (inheritanceType == InheritanceType.LocalRestriction || inheritanceType == InheritanceType.NoInheritance)
            {
                return currentElementChild;
            }

            Item baseItem = GetDefinition(item.Base);
            ElementChild baseElementChild = GetElementChild(baseItem);
            // An absent or empty base contributes nothing, so the local content is returned
            // unwrapped, which may be null.
            if (baseElementChild == null ||
                (baseElementChild is Sequence && !((Sequence)baseElementChild).ContainsChild) ||
                (baseElementChild is Choice && !((Choice)baseElementChild).ContainsChoice))
            {
                return currentElementChild;
            }

            // The local sequence's children are placed in the result as the same objects; only
            // inherited entries are copied below.
            Sequence sequence = new Sequence();

            if (currentElementChild is Sequence)
            {
                // Copy the children of the current sequence
                sequence.Children.AddRange(((Sequence)currentElementChild).Children);
            }
            else if (currentElementChild is Choice)
            {
                // Keep the local restriction choice
                sequence.Children.Add(currentElementChild);
            }

            if (baseElementChild is Sequence)
            {
                Sequence baseSequence = baseElementChild as Sequence;
                if (baseSequence.ContainsChild)
                {
                    // Recompute order of attribute based on the parent order
                    // If type is already present in local definition, do not override it
                    for (int index = 0; index < baseSequence.Children.Count; index++)
                    {
                        // Each kept base entry is inserted at its index in the base sequence, so
                        // inherited entries keep their base positions and local ones follow.
                        // Example: base [A, B, C] and local [B, D] start as [B, D]; A goes to 0
                        // giving [A, B, D], B is skipped because it is already named locally, and
                        // C goes to 2 giving [A, B, C, D]. Only Element entries are compared by
                        // Name; nested sequences, choices and group references from the base are
                        // always added.
                        ElementChild baseElementChildEntry = baseSequence.Children[index];
                        if (!(baseElementChildEntry is Element) || !sequence.Children.Any(entry => entry is Element && ((Element)entry).Name == ((Element)baseElementChildEntry).Name))
                        {
                            // Do not reverence existing object if not changed
                            ElementChild copyOf = ElementChild.CopyOf(baseElementChildEntry);
                            // Marks the copy and everything beneath it so callers can tell
                            // inherited content from local content.
                            SetElementChildIsCopy(copyOf);
                            sequence.Children.Insert(index, copyOf);
                        }
                    }
                }
            }
            else if (baseElementChild is Choice)
            {
                // Do not reverence existing object if not changed
                ElementChild copyOf = ElementChild.CopyOf(baseElementChild);
                SetElementChildIsCopy(copyOf);
                // A base choice is kept as one entry at the front, ahead of the local content.
                sequence.Children.Insert(0, copyOf);
            }

            return sequence;
        }

        /// <summary>
        /// Same merge as the item overload, starting from an element. The base is named by Type, or
        /// by Base when Type is empty, and the inheritance type is asked of the element with this
        /// schema passed in.
        /// </summary>
        public ElementChild GetElementChild(Element element)
        {
            if (element == null)
            {
                return null;
            }

            // As for items, Child takes precedence over ChildRestriction.
            ElementChild currentElementChild = element.Child ?? element.ChildRestriction;
            InheritanceType inheritanceType = element.GetInheritanceType(this);
            if (inheritanceType == InheritanceType.LocalRestriction || inheritanceType == InheritanceType.NoInheritance)
            {
                return currentElementChild;
            }

            string type = !string.IsNullOrEmpty(element.Type) ? element.Type : element.Base;
            Item baseItem = GetDefinition(type);
            // The resolved base goes through the item overload, so its whole inheritance chain is
            // merged before it meets the element's own content.
            ElementChild baseElementChild = GetElementChild(baseItem);
            if (baseElementChild == null ||
                (baseElementChild is Sequence && !((Sequence)baseElementChild).ContainsChild) ||
                (baseElementChild is Choice && !((Choice)baseElementChild).ContainsChoice))
            {
                return currentElementChild;
            }

            Sequence sequence = new Sequence();

            if (currentElementChild is Sequence)
            {
                // Copy the children of the current sequence
                sequence.Children.AddRange(((Sequence)currentElementChild).Children);
            }
            else if (currentElementChild is Choice)
            {
                // Keep the local restriction choice
                sequence.Children.Add(currentElementChild);
            }

            if (baseElementChild is Sequence)
            {
                Sequence baseSequence = baseElementChild as Sequence;
                if (baseSequence.ContainsChild)
                {
                    // Recompute order of attribute based on the parent order
                    // If type is already present in local definition, do not override it
                    for (int index = 0; index < baseSequence.Children.Count; index++)
                    {
                        ElementChild baseElementChildEntry = baseSequence.Children[index];
                        // Same positional merge as for items; an element already named locally
                        // keeps its local definition.
                        if (!(baseElementChildEntry is Element) || !sequence.Children.Any(entry => entry is Element && ((Element)entry).Name == ((Element)baseElementChildEntry).Name))
                        {
                            // Do not reverence existing object if not changed
                            ElementChild copyOf = ElementChild.CopyOf(baseElementChildEntry);
                            SetElementChildIsCopy(copyOf);
                            sequence.Children.Insert(index, copyOf);
                        }
                    }
                }
            }
            else if (baseElementChild is Choice)
            {
                // Do not reverence existing object if not changed
                ElementChild copyOf = ElementChild.CopyOf(baseElementChild);
                SetElementChildIsCopy(copyOf);
                // The base choice sits before any local content in the result.
                sequence.Children.Insert(0, copyOf);
            }

            return sequence;
        }

        /// <summary>
        /// Older merge still called by SearchElement. It follows only Base (never an element's
        /// Type), takes Child from the element when set and otherwise from the item, and returns
        /// any ChildRestriction outright without merging. Inherited entries are not flagged IsCopy,
        /// and an inherited choice is inserted without copying.
        /// </summary>
        [Obsolete]
        public ElementChild GetElementChild(Element element, Item item)
        {
            string type = element != null ? element.Base : item != null ? item.Base : string.Empty;
            ElementChild currentElementChild = element != null && element.Child != null ? element.Child : item != null ? item.Child : null;
            ElementChild currentElementChildRestriction = element != null && element.ChildRestriction != null ? element.ChildRestriction : item != null ? item.ChildRestriction : null;

            // No base means nothing to inherit: the local child is returned as is, possibly null.
            if (string.IsNullOrEmpty(type))
            {
                return currentElementChild;
            }

            if (currentElementChildRestriction != null)
            {
                return currentElementChildRestriction;
            }

            Item baseItem = GetDefinition(type);
            ElementChild baseElementChild = GetElementChild(baseItem);

            // A local sequence is copied into the result through the Sequence copy constructor;
            // otherwise an empty sequence is started when there is anything to merge.
            Sequence sequence = currentElementChild is Sequence ? new Sequence((Sequence)currentElementChild) :
                currentElementChild != null || baseElementChild != null ? new Sequence() : null;


            if (baseElementChild != null)
            {
                if (baseElementChild is Sequence)
                {
                    Sequence baseSequence = baseElementChild as Sequence;
                    if (baseSequence.ContainsChild)
                    {
                        // Recompute order of attribute based on the parent order
                        // If type is already present in local definition, do not override it
                        for (int index = 0; index < baseSequence.Children.Count; index++)
                        {
                            ElementChild baseElementChildEntry = baseSequence.Children[index];
                            if (!(baseElementChildEntry is Element) || !sequence.Children.Any(entry => entry is Element && ((Element)entry).Name == ((Element)baseElementChildEntry).Name))
                            {
                                sequence.Children.Insert(index, ElementChild.CopyOf(baseElementChildEntry));
                            }
                        }
                    }
                }
                else if (baseElementChild is Choice)
                {
                    sequence.Children.Insert(0, baseElementChild);
                }
            }

            // A local choice goes last, after the inherited entries.
            if (currentElementChild is Choice)
            {
                sequence.Children.Add(currentElementChild);
            }

            return sequence;
        }

        /// <summary>
        /// Gathers the values allowed by a vocabulary restriction together with those of every
        /// restriction it names as a base. Both the Bases list and the single Base are used, bases
        /// are expanded recursively through GetVocabularyRestriction, and a Value already collected
        /// is not added again, so the first object with that Value is kept. Example: base values A
        /// and C with local values C and B collect A, C (the base object) and B, returned as A, B,
        /// C.
        /// </summary>
        public List<VocabularyRestrictionValue> GetVocabularyValues(VocabularyRestriction vocabularyRestriction)
        {
            List<VocabularyRestrictionValue> results = new List<VocabularyRestrictionValue>();

            // Copies Bases so the single Base can be appended without touching the restriction's
            // own list.
            List<string> bases = vocabularyRestriction.ContainsBase ? new List<string>(vocabularyRestriction.Bases) : new List<string>();
            if (!string.IsNullOrEmpty(vocabularyRestriction.Base))
            {
                bases.Add(vocabularyRestriction.Base);
            }

            foreach (string entry in bases)
            {
                VocabularyRestriction baseRestriction = GetVocabularyRestriction(entry);
                // Base names that resolve to nothing are passed over.
                if (baseRestriction != null)
                {
                    foreach (VocabularyRestrictionValue value in GetVocabularyValues(baseRestriction))
                    {
                        if (!results.Any(p => p.Value == value.Value))
                        {
                            results.Add(value);
                        }
                    }
                }
            }

            if (vocabularyRestriction.ContainsValue)
            {
                foreach (VocabularyRestrictionValue value in vocabularyRestriction.Values)
                {
                    if (!results.Any(p => p.Value == value.Value))
                    {
                        results.Add(value);
                    }
                }
            }

            // The result is sorted by Value instead of keeping the base-then-local order of
            // collection.
            return results.OrderBy(p => p.Value).ToList();
        }

        /// <summary>
        /// Lists every named type visible from this schema as name/object pairs: items, then data
        /// types, then vocabulary restrictions keyed by Id, then the same from each referenced
        /// schema. Names are not merged, so a name defined in two schemas appears twice.
        /// </summary>
        public List<KeyValuePair<string, object>> GetTypes()
        {
            return GetTypes(new HashSet<SpecificationSchema>());
        }

        /// <summary>
        /// Pairs each item and data type with the schema that declares it: this schema first, then
        /// referenced schemas depth first.
        /// </summary>
        public List<KeyValuePair<SpecificationSchema, Item>> GetItems()
        {
            return GetItems(new HashSet<SpecificationSchema>());
        }

        /// <summary>
        /// Direct derivations only: items and data types whose Base equals the given name.
        /// </summary>
        public List<Item> GetItemsBasedOn(string baseItemName)
        {
            return GetItemsBasedOn(baseItemName, false);
        }

        /// <summary>
        /// With recursive true, each match is followed by the items based on it, so for B based on
        /// A and C based on B, asking for A gives [B, C].
        /// </summary>
        public List<Item> GetItemsBasedOn(string baseItemName, bool recursive)
        {
            return GetItemsBasedOn(baseItemName, recursive, new HashSet<SpecificationSchema>());
        }

        /// <summary>
        /// Finds elements whose Name contains the search text (ordinal, case-sensitive) by walking
        /// content models breadth first, and stops once maxResult entries are found; a maxResult of
        /// zero or less, or an empty name, gives an empty list. In ElementName mode the walk starts
        /// from the root elements. Otherwise every item or data type whose own name matches is a
        /// result with no element, and the content of the others seeds the walk. Each result
        /// carries a schema, an item and the chain of containers leading to the element.
        /// </summary>
        public List<SearchElementEntry> SearchElement(string name, SearchElementType searchType, int maxResult)
        {
            List<SearchElementEntry> results = new List<SearchElementEntry>();
            if (maxResult > 0 && !string.IsNullOrEmpty(name))
            {
                // True only in ElementName mode, where elements are expanded whether or not they
                // match.
                bool isFirstProcessedElement = false;
                // A type already expanded is not expanded again, which keeps recursive content
                // models from looping and stops the same type being walked from several places.
                HashSet<Item> processedItems = new HashSet<Item>();

                // Non-generic queue of SearchElementHierarchy entries; each is cast back when
                // dequeued.
                Queue queue = new Queue();
                if (searchType == SearchElementType.ElementName)
                {
                    isFirstProcessedElement = true;

                    if (ContainsRootElement)
                    {
                        // Prepare the work queue for name search
                        foreach (Element entry in RootElements)
                        {
                            queue.Enqueue(new SearchElementHierarchy(this, entry, new List<ElementChild>()));
                        }
                    }
                }
                else
                {
                    // Prepare the work queue for type search
                    foreach (KeyValuePair<SpecificationSchema, Item> entry in GetItems())
                    {
                        // Checked per item, so seeding stops adding results once the cap is
                        // reached while it may still queue content.
                        if (results.Count < maxResult)
                        {
                            if (!string.IsNullOrEmpty(entry.Value.Name) && entry.Value.Name.Contains(name))
                            {
                                results.Add(new SearchElementEntry(entry.Key, entry.Value, null, null));
                            }
                            else
                            {
                                ElementChild elementChild = GetElementChild(null, entry.Value);
                                if (elementChild != null)
                                {
                                    QueueElement(entry.Key, entry.Value, elementChild, queue, new List<ElementChild>());
                                }
                            }
                        }
                    }
                }

                while (results.Count < maxResult && queue.Count > 0)
                {
                    SearchElementHierarchy currentSearchElementHierarchy = queue.Dequeue() as SearchElementHierarchy;

                    // Search in element name
                    bool searchInDefinition = isFirstProcessedElement;
                    // Decides expansion: in ElementName mode everything except an exact match is
                    // expanded; in type mode only elements whose name contains the text without
                    // equalling it are expanded, and non-matching ones end their branch.
                    if (!string.IsNullOrEmpty(currentSearchElementHierarchy.Element.Name) && currentSearchElementHierarchy.Element.Name.Contains(name))
                    {
                        results.Add(new SearchElementEntry(currentSearchElementHierarchy.SpecificationSchema, currentSearchElementHierarchy.Item, currentSearchElementHierarchy.Element, currentSearchElementHierarchy.Parents));
                        searchInDefinition = currentSearchElementHierarchy.Element.Name != name;
                    }

                    // Search in element base
                    if (searchInDefinition)
                    {
                        // The element's Type is looked up across referenced schemas; an element
                        // with no known type, or whose type was already expanded, ends its branch.
                        Item elementItem = GetDefinition(currentSearchElementHierarchy.Element.Type);
                        ElementChild elementChild = elementItem != null && !processedItems.Contains(elementItem) ? GetElementChild(currentSearchElementHierarchy.Element, elementItem) : null;
                        if (elementChild != null)
                        {
                            processedItems.Add(elementItem);

                            // Each branch gets its own copy of the parent chain, extended with the
                            // element being expanded, so sibling entries never share a path.
                            List<ElementChild> parents = new List<ElementChild>(currentSearchElementHierarchy.Parents);
                            parents.Add(currentSearchElementHierarchy.Element);
                            // Queued entries keep the schema and item of the entry they came from,
                            // not those of the type being expanded.
                            QueueElement(currentSearchElementHierarchy.SpecificationSchema, currentSearchElementHierarchy.Item, elementChild, queue, parents);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Removes an item and keeps the hierarchy connected: items directly based on it are first
        /// re-pointed at its own Base. Example: with C based on B and B based on A, removing B sets
        /// C.Base to A. Returns true when some schema in the reference graph held the item and
        /// removed it; the re-basing is done even when nothing is removed.
        /// </summary>
        public bool RemoveItem(Item item)
        {
            // Update the specification schema elements
            foreach (Item entry in GetItemsBasedOn(item.Name))
            {
                entry.Base = item.Base;
            }

            return RemoveItem(item, new HashSet<SpecificationSchema>());
        }

        /// <summary>
        /// Looks in items before data types by exact Name, then in each referenced schema depth
        /// first; the shared visited set means each schema is searched at most once per lookup, and
        /// the first definition found wins. Returns null for an empty or unknown type.
        /// </summary>
        private Item GetDefinition(string type, HashSet<SpecificationSchema> processedSchemas)
        {
            if (!string.IsNullOrEmpty(type))
            {
                Item item = ContainsItem ? Items.FirstOrDefault(p => p.Name == type) : null;
                if (item != null)
                {
                    return item;
                }

                DataType dataType = ContainsDataType ? DataTypes.FirstOrDefault(p => p.Name == type) : null;
                if (dataType != null)
                {
                    return dataType;
                }

                if (ContainsReferencedSchema)
                {
                    foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                    {
                        if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                        {
                            // Marked before recursing, so a reference leading back into this
                            // branch is skipped.
                            processedSchemas.Add(entry.SpecificationSchema);

                            Item deepItem = entry.SpecificationSchema.GetDefinition(type, processedSchemas);
                            if (deepItem != null)
                            {
                                return deepItem;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same search order as GetDefinition, over element groups; there is no empty-name check
        /// here, so the name is always compared with the group names.
        /// </summary>
        private ElementGroup GetElementGroup(string name, HashSet<SpecificationSchema> processedSchemas)
        {
            ElementGroup elementGroup = ContainsElementGroup ? ElementGroups.FirstOrDefault(p => p.Name == name) : null;
            if (elementGroup != null)
            {
                return elementGroup;
            }

            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                {
                    if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                    {
                        processedSchemas.Add(entry.SpecificationSchema);
                        ElementGroup deepElementGroup = entry.SpecificationSchema.GetElementGroup(name, processedSchemas);
                        if (deepElementGroup != null)
                        {
                            return deepElementGroup;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Attribute-group counterpart of GetElementGroup, with the same first-match and visit-once
        /// rules.
        /// </summary>
        private AttributeGroup GetAttributeGroup(string name, HashSet<SpecificationSchema> processedSchemas)
        {
            AttributeGroup attributeGroup = ContainsAttributeGroup ? AttributeGroups.FirstOrDefault(p => p.Name == name) : null;
            if (attributeGroup != null)
            {
                return attributeGroup;
            }

            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                {
                    if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                    {
                        processedSchemas.Add(entry.SpecificationSchema);
                        AttributeGroup deepAttributeGroup = entry.SpecificationSchema.GetAttributeGroup(name, processedSchemas);
                        if (deepAttributeGroup != null)
                        {
                            return deepAttributeGroup;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Restrictions are matched by Id rather than by name. Reading Vocabulary here creates an
        /// empty vocabulary on a schema that had none.
        /// </summary>
        private VocabularyRestriction GetVocabularyRestriction(string name, HashSet<SpecificationSchema> processedSchemas)
        {
            if (!string.IsNullOrEmpty(name))
            {
                VocabularyRestriction restriction = Vocabulary.ContainsRestriction ? Vocabulary.Restrictions.FirstOrDefault(p => p.Id == name) : null;
                if (restriction != null)
                {
                    return restriction;
                }

                if (ContainsReferencedSchema)
                {
                    foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                    {
                        if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                        {
                            processedSchemas.Add(entry.SpecificationSchema);
                            VocabularyRestriction deepRestriction = entry.SpecificationSchema.GetVocabularyRestriction(name, processedSchemas);
                            if (deepRestriction != null)
                            {
                                return deepRestriction;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private List<KeyValuePair<string, object>> GetTypes(HashSet<SpecificationSchema> processedSchemas)
        {
            List<KeyValuePair<string, object>> results = new List<KeyValuePair<string, object>>();

            if (ContainsItem)
            {
                foreach (Item item in Items)
                {
                    results.Add(new KeyValuePair<string, object>(item.Name, item));
                }
            }

            if (ContainsDataType)
            {
                foreach (DataType dataType in DataTypes)
                {
                    results.Add(new KeyValuePair<string, object>(dataType.Name, dataType));
                }
            }

            if (Vocabulary.ContainsRestriction)
            {
                foreach (VocabularyRestriction restriction in Vocabulary.Restrictions)
                {
                    results.Add(new KeyValuePair<string, object>(restriction.Id, restriction));
                }
            }

            // Referenced schemas add their entries after this schema's own, each schema visited
            // once through the shared set.
            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                {
                    if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                    {
                        processedSchemas.Add(entry.SpecificationSchema);
                        results.AddRange(entry.SpecificationSchema.GetTypes(processedSchemas));
                    }
                }
            }

            return results;
        }

        private List<KeyValuePair<SpecificationSchema, Item>> GetItems(HashSet<SpecificationSchema> processedSchemas)
        {
            List<KeyValuePair<SpecificationSchema, Item>> results = new List<KeyValuePair<SpecificationSchema, Item>>();

            if (ContainsItem)
            {
                foreach (Item item in Items)
                {
                    results.Add(new KeyValuePair<SpecificationSchema, Item>(this, item));
                }
            }

            if (ContainsDataType)
            {
                foreach (DataType dataType in DataTypes)
                {
                    results.Add(new KeyValuePair<SpecificationSchema, Item>(this, dataType));
                }
            }

            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                {
                    if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                    {
                        processedSchemas.Add(entry.SpecificationSchema);
                        results.AddRange(entry.SpecificationSchema.GetItems(processedSchemas));
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Each recursive step runs on the schema that holds the match with a fresh visited set, so
        /// that search covers that schema and its references again.
        /// </summary>
        private List<Item> GetItemsBasedOn(string baseItemName, bool recursive, HashSet<SpecificationSchema> processedSchemas)
        {
            List<Item> results = new List<Item>();

            if (!string.IsNullOrEmpty(baseItemName))
            {
                if (ContainsItem)
                {
                    foreach (Item item in Items)
                    {
                        if (item.Base == baseItemName)
                        {
                            results.Add(item);

                            if (recursive)
                            {
                                results.AddRange(GetItemsBasedOn(item.Name, recursive, new HashSet<SpecificationSchema>()));
                            }
                        }
                    }
                }

                if (ContainsDataType)
                {
                    foreach (DataType dataType in DataTypes)
                    {
                        if (dataType.Base == baseItemName)
                        {
                            results.Add(dataType);

                            if (recursive)
                            {
                                results.AddRange(GetItemsBasedOn(dataType.Name, recursive, new HashSet<SpecificationSchema>()));
                            }
                        }
                    }
                }

                if (ContainsReferencedSchema)
                {
                    foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                    {
                        if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema))
                        {
                            processedSchemas.Add(entry.SpecificationSchema);
                            results.AddRange(entry.SpecificationSchema.GetItemsBasedOn(baseItemName, recursive, processedSchemas));
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Flattens a content model into queued elements: an Element is queued as is, while
        /// sequences, choices and element group references are opened and their children queued,
        /// each container adding itself to the parent chain. Empty containers and unresolved group
        /// references add nothing, and other child kinds are ignored. An element's own nested
        /// content is not opened here; SearchElement expands it later through the element's type.
        /// </summary>
        private void QueueElement(SpecificationSchema specificationSchema, Item item, ElementChild elementChild, Queue queue, List<ElementChild> parents)
        {
            if (elementChild is Element)
            {
                Element element = elementChild as Element;
                queue.Enqueue(new SearchElementHierarchy(specificationSchema, item, element, new List<ElementChild>(parents)));
            }
            else if (elementChild is Sequence)
            {
                Sequence sequence = elementChild as Sequence;
                if (sequence.ContainsChild)
                {
                    // A fresh list per container, so the chain passed down does not alter the
                    // caller's.
                    List<ElementChild> p = new List<ElementChild>(parents);
                    p.Add(sequence);

                    foreach (ElementChild entry in sequence.Children)
                    {
                        QueueElement(specificationSchema, item, entry, queue, p);
                    }
                }
            }
            else if (elementChild is Choice)
            {
                Choice choice = elementChild as Choice;
                if (choice.ContainsChoice)
                {
                    List<ElementChild> p = new List<ElementChild>(parents);
                    p.Add(choice);

                    foreach (ElementChild entry in choice.Choices)
                    {
                        QueueElement(specificationSchema, item, entry, queue, p);
                    }
                }
            }
            else if (elementChild is ElementGroupReference)
            {
                ElementGroupReference elementGroupReference = elementChild as ElementGroupReference;
                // The group is resolved across referenced schemas, and its single Child is then
                // flattened like any other content.
                ElementGroup referecedElementGroup = GetElementGroup(elementGroupReference.Ref);

                if (referecedElementGroup != null)
                {
                    List<ElementChild> p = new List<ElementChild>(parents);
                    p.Add(elementGroupReference);

                    QueueElement(specificationSchema, item, referecedElementGroup.Child, queue, p);
                }
            }
        }

        /// <summary>
        /// Adds itself to the visited set first, so referenced schemas pointing back here are not
        /// searched again. Tries Items, then DataTypes, then each referenced schema, stopping at
        /// the first successful removal.
        /// </summary>
        private bool RemoveItem(Item itemToRemove, HashSet<SpecificationSchema> processedSchemas)
        {
            processedSchemas.Add(this);

            if (ContainsItem && Items.Remove(itemToRemove))
            {
                return true;
            }

            // A DataType is tried in Items first and then in DataTypes; other items are never
            // looked for in DataTypes.
            if (itemToRemove is DataType && ContainsDataType && DataTypes.Remove((DataType)itemToRemove))
            {
                return true;
            }

            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference entry in ReferencedSchemas)
                {
                    if (entry.SpecificationSchema != null && !processedSchemas.Contains(entry.SpecificationSchema) && entry.SpecificationSchema.RemoveItem(itemToRemove, processedSchemas))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets IsCopy on a content node and everything below it: sequence children, choice
        /// options, and an element's Child and ChildRestriction. Null is ignored, so absent
        /// children need no check; other node kinds, such as group references, are flagged without
        /// descending.
        /// </summary>
        private static void SetElementChildIsCopy(ElementChild currentElementChild)
        {
            if (currentElementChild != null)
            {
                currentElementChild.IsCopy = true;

                if (currentElementChild is Sequence)
                {
                    Sequence sequence = (Sequence)currentElementChild;
                    if (sequence.ContainsChild)
                    {
                        foreach (ElementChild entry in sequence.Children)
                        {
                            SetElementChildIsCopy(entry);
                        }
                    }
                }
                else if (currentElementChild is Choice)
                {
                    Choice choice = (Choice)currentElementChild;
                    if (choice.ContainsChoice)
                    {
                        foreach (ElementChild entry in choice.Choices)
                        {
                            SetElementChildIsCopy(entry);
                        }
                    }
                }
                else if (currentElementChild is Element)
                {
                    Element element = (Element)currentElementChild;
                    SetElementChildIsCopy(element.Child);
                    SetElementChildIsCopy(element.ChildRestriction);
                }
            }
        }

        /// <summary>
        /// Lazy projection: each enumeration makes new Attribute copies flagged IsCopy.
        /// </summary>
        private static IEnumerable<Attribute> CopyAttributes(IEnumerable<Attribute> attributes)
        {
            return attributes.Select(entry => new Attribute(entry) { IsCopy = true });
        }

        /// <summary>
        /// With copyAttributes each attribute is cloned and flagged IsCopy, and the wrapper keeps
        /// the clone, the owning object and the original; without it the original attribute is
        /// wrapped directly. The sequence is lazy, and the callers here consume it at once with
        /// AddRange.
        /// </summary>
        private static IEnumerable<AttributeSource> CreateAttributeSource(IEnumerable<Attribute> attributes, object source, bool copyAttributes)
        {
            if (copyAttributes)
            {
                return attributes.Select(entry => new AttributeSource(new Attribute(entry) { IsCopy = true }, source, entry));
            }

            return attributes.Select(entry => new AttributeSource(entry));
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null as IXmlSerializable permits; the element layout is defined by ReadXml and
        /// WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads a schema element: its Name attribute, then any number of child elements in any
        /// order, appended to the existing lists rather than replacing them. When the reader is not
        /// positioned on an element, the instance is left unchanged.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, which moves past the start tag; an empty
                // element has no end tag, so ReadEndElement must be skipped for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes are available only while the reader is still on the start tag.
                Name = reader[XML_ATTRIBUTE_NAME];

                // Read the element start
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Read all elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // The loop relies on each branch consuming its whole child element, so the
                        // next MoveToContent lands on a sibling or on the parent's end tag.
                        if (reader.LocalName == XML_ELEMENT_DOCUMENTATION)
                        {
                            Documentations.Add(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_REFERENCED_SCHEMA)
                        {
                            SpecificationSchemaReference referencedSchema = new SpecificationSchemaReference();
                            referencedSchema.ReadXml(reader);
                            ReferencedSchemas.Add(referencedSchema);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE)
                        {
                            DataType dataType = new DataType();
                            dataType.ReadXml(reader);
                            DataTypes.Add(dataType);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ITEM)
                        {
                            Item item = new Item();
                            item.ReadXml(reader);
                            Items.Add(item);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ROOT_ELEMENT)
                        {
                            Element rootElement = new Element();
                            rootElement.ReadXml(reader);
                            RootElements.Add(rootElement);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ELEMENT_GROUP)
                        {
                            ElementGroup elementGroup = new ElementGroup();
                            elementGroup.ReadXml(reader);
                            ElementGroups.Add(elementGroup);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ATTRIBUTE_GROUP)
                        {
                            AttributeGroup attributeGroup = new AttributeGroup();
                            attributeGroup.ReadXml(reader);
                            AttributeGroups.Add(attributeGroup);
                        }
                        else if (reader.LocalName == XML_ELEMENT_VOCABULARY)
                        {
                            // Create if necessary the vocabularies
                            Vocabulary.ReadXml(reader);
                        }
                        else
                        {
                            // Skip unknown element
                            reader.Skip();
                        }
                    }

                    // Read the element end
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes content inside an element the caller has already opened, as IXmlSerializable
        /// expects. The Name attribute goes first because attributes must come before any child
        /// content. Sections are written in a fixed order while ReadXml accepts any order, so a
        /// round trip keeps the content but may regroup interleaved input.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Write the element attribute
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);

            // Write elements
            if (ContainsDocumentation)
            {
                foreach (string documentation in Documentations)
                {
                    writer.WriteElementString(XML_ELEMENT_DOCUMENTATION, documentation);
                }
            }

            if (ContainsReferencedSchema)
            {
                foreach (SpecificationSchemaReference referencedSchema in ReferencedSchemas)
                {
                    writer.WriteStartElement(XML_ELEMENT_REFERENCED_SCHEMA);
                    // References are wrapped here rather than through XmlUtil and written with
                    // their two-argument WriteXml.
                    referencedSchema.WriteXml(writer, false);
                    writer.WriteEndElement();
                }
            }

            if (ContainsDataType)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DATA_TYPE, DataTypes);
            }

            if (ContainsItem)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ITEM, Items);
            }

            if (ContainsRootElement)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ROOT_ELEMENT, RootElements);
            }

            if (ContainsElementGroup)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ELEMENT_GROUP, ElementGroups);
            }

            if (ContainsAttributeGroup)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ATTRIBUTE_GROUP, AttributeGroups);
            }

            // Tests the field so a vocabulary is written only when one exists; any earlier read of
            // the Vocabulary property, including one made by a lookup, has already created it.
            if (_vocabulary != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_VOCABULARY, Vocabulary);
            }
        }

        #endregion
    }
}
