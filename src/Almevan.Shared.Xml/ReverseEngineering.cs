/*
 * Widens a specification schema so that it accepts a set of sample messages. The referenced
 * definition seeds a generated definition, and the generated definition's schema for the
 * referenced schema path is edited in place. Each message is matched to the root element of the
 * same name and its elements are walked against the schema's content model. Missing elements are
 * added as xs:string or new sequence types, and MaxOccurs is raised when exceeded. Missing
 * attributes are added, and attributes a message lacks become optional. MinOccurs is lowered to
 * the counts observed. Matching state lives in two dictionaries created afresh for each list of
 * sibling elements.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml
{
    public class ReverseEngineering
    {
        /// <summary>
        /// Creates empty referenced objects so ReverseMessages can read
        /// ReferencedSpecificationSchema.Path without a null check; Messages stays null, which is
        /// treated as no messages.
        /// </summary>
        public ReverseEngineering()
        {
            ReferencedSpecificationDefinition = new SpecificationDefinitionXml();
            ReferencedSpecificationSchema = new SpecificationSchemaReference();
        }

        public SpecificationDefinitionXml ReferencedSpecificationDefinition { get; set; }
        /// <summary>
        /// Set by ReverseMessages; all schema edits below go to GeneratedSpecificationSchema.
        /// </summary>
        public SpecificationDefinitionXml GeneratedSpecificationDefinition { get; set; }
        public SpecificationSchemaReference ReferencedSpecificationSchema { get; set; }
        public SpecificationSchemaReference GeneratedSpecificationSchema { get; set; }
        public List<Message> Messages { get; set; }

        public SpecificationDefinitionXml ReverseMessages()
        {
            GeneratedSpecificationDefinition = new SpecificationDefinitionXml(ReferencedSpecificationDefinition, true);
            // If no schema is found for the path, every message is ignored in ReverseMessage.
            GeneratedSpecificationSchema = GeneratedSpecificationDefinition.GetSpecificationSchemaReference(ReferencedSpecificationSchema.Path);

            if (Messages != null)
            {
                foreach (var message in Messages)
                {
                    ReverseMessage(message);
                }
            }

            return GeneratedSpecificationDefinition;
        }

        /// <summary>
        /// Messages without elements, or whose name matches no root element, are skipped rather
        /// than added as new roots.
        /// </summary>
        private void ReverseMessage(Message message)
        {
            if (message != null && message.ContainsElement 
                && GeneratedSpecificationSchema != null && GeneratedSpecificationSchema.SpecificationSchema != null)
            {
                // FirstOrDefault takes the first root element with the message's name.
                var element = GeneratedSpecificationSchema.SpecificationSchema.ContainsRootElement 
                    ? GeneratedSpecificationSchema.SpecificationSchema.RootElements.FirstOrDefault(p => p.Name == message.Name) 
                    : null;

                if (element != null)
                {
                    var item = GeneratedSpecificationSchema.SpecificationSchema.GetDefinition(element.Name);
                    CheckItemValidity(element, item, message.Name, message.Elements);
                }
            }
        }

        /// <summary>
        /// Matches one list of sibling message elements against the content model of the given
        /// element and type item, extends the schema where they do not fit, and recurses into each
        /// message element's children.
        /// </summary>
        private void CheckItemValidity(Element element, Item item, string parentName, List<MessageElement> messageElements)
        {
            if (item != null && messageElements != null)
            {
                // The content model is a sequence, choice or single element; without one nothing
                // in this list is checked.
                var elementChild = GeneratedSpecificationSchema.SpecificationSchema.GetElementChild(element, item);

                if (elementChild != null)
                {
                    // New per call, so occurrence counts and chosen choice branches cover only
                    // these siblings.
                    var elementUsage = new Dictionary<Element, ElementUsage>();
                    var choiceUsage = new Dictionary<Choice, ChoiceUsage>();

                    foreach (var messageElement in messageElements)
                    {
                        Item newItem = null;
                        var result = FindMessageElement(elementChild, messageElement, elementUsage, choiceUsage);

                        if (result.Type == FindMessageElementResultType.NotFound)
                        {
                            // A new element is appended only when the content model itself is a
                            // sequence.
                            if (elementChild is Sequence)
                            {
                                var sequence = elementChild as Sequence;
                                var type = "xs:string";

                                if (messageElement.ContainsElement)
                                {
                                    // An element with children gets its own complex type named
                                    // from the parent, e.g. child "Line" of message "Order" gives
                                    // type "Order_Line" with an empty sequence, which the
                                    // recursion below then fills.
                                    type = !string.IsNullOrEmpty(parentName)
                                        ? string.Format("{0}_{1}", parentName, messageElement.Name) : messageElement.Name;

                                    newItem = new Item { Name = type, Child = new Sequence() };
                                    GeneratedSpecificationSchema.SpecificationSchema.Items.Add(newItem);
                                }

                                var newElementChild = new Element { Name = messageElement.Name, Type = type };
                                sequence.Children.Add(newElementChild);
                                // Because the new element now sits in the sequence, later siblings
                                // with the same name find it through FindMessageElement.
                                result.Element = newElementChild;
                            }
                        }
                        else if (result.Type == FindMessageElementResultType.MaxOccursReached)
                        {
                            if (result.Element != null)
                            {
                                // Each occurrence beyond the limit raises it by one, e.g.
                                // MaxOccurs 1 becomes "2".
                                result.Element.MaxOccurs = (result.Element.GetMaxOccursValue() + 1).ToString();
                            }
                        }

                        if (newItem == null)
                        {
                            // For existing elements the type definition is looked up by type name;
                            // if none is found, this element's attributes and children are not
                            // checked.
                            newItem = GeneratedSpecificationSchema.SpecificationSchema.GetDefinition(result.Element.Type);
                        }

                        if (newItem != null)
                        {
                            if (messageElement.ContainsAttribute)
                            {
                                var attributes = GeneratedSpecificationSchema.SpecificationSchema.GetAttributes(result.Element, newItem);
                                // Holds every attribute name on the message element, including
                                // those already in the schema, for the pass below.
                                var addedNames = new HashSet<string>();

                                foreach (var attribute in messageElement.Attributes)
                                {
                                    addedNames.Add(attribute.Name);

                                    if (!attributes.Any(p => p.Name == attribute.Name))
                                    {
                                        var newAttribute = new Attribute { Name = attribute.Name, Type = "xs:string" };

                                        // New attributes go to the restriction list when the type
                                        // has one, otherwise to the plain attribute list.
                                        if (newItem.ContainsAttributeRestriction)
                                        {
                                            newItem.AttributeRestrictions.Add(newAttribute);
                                        }
                                        else
                                        {
                                            newItem.Attributes.Add(newAttribute);
                                        }
                                    }
                                }

                                // This list was fetched before additions, so only pre-existing
                                // schema attributes missing from this message are made optional.
                                foreach (var attribute in attributes)
                                {
                                    if (!addedNames.Contains(attribute.Name))
                                    {
                                        if (attribute.Use == AttributeUse.Required)
                                        {
                                            attribute.Use = AttributeUse.Optional;
                                        }
                                    }
                                }
                            }

                            if (messageElement.ContainsElement)
                            {
                                // The child element's own name becomes the parent name, so a
                                // grandchild "Qty" under "Line" gets type "Line_Qty".
                                CheckItemValidity(result.Element, newItem, messageElement.Name, messageElement.Elements);
                            }
                        }
                    }

                    // Runs after all siblings are matched, so minimums are compared with full
                    // counts.
                    CheckMinOccurence(elementChild, elementUsage, choiceUsage);
                }
            }
        }

        /// <summary>
        /// Depth-first search for the schema element matching a message element by name. A sequence
        /// tries its children in order and returns the first result that is not NotFound. A choice,
        /// once a branch is recorded, searches only its first recorded branch; otherwise the first
        /// branch that matches is recorded. An element counts occurrences in elementUsage and
        /// reports MaxOccursReached once its limit is hit.
        /// </summary>
        private FindMessageElementResult FindMessageElement(ElementChild elementChild, MessageElement messageElement, Dictionary<Element, ElementUsage> elementUsage, Dictionary<Choice, ChoiceUsage> choiceUsage)
        {
            if (elementChild is Sequence)
            {
                var sequence = elementChild as Sequence;

                if (sequence.ContainsChild)
                {
                    foreach (var child in sequence.Children)
                    {
                        var result = FindMessageElement(child, messageElement, elementUsage, choiceUsage);

                        if (result.Type != FindMessageElementResultType.NotFound)
                        {
                            return result;
                        }
                    }
                }
            }
            else if (elementChild is Choice)
            {
                var choice = elementChild as Choice;

                if (choice.ContainsChoice)
                {
                    if (choiceUsage.ContainsKey(choice))
                    {
                        var usage = choiceUsage[choice];
                        var choiceElementUsage = usage.ChoiceElements.Count > 0 ? usage.ChoiceElements[0] : null;
                        var child = choiceElementUsage != null ? choiceElementUsage.Choice : null;
                        var result = child != null ? FindMessageElement(child, messageElement, elementUsage, choiceUsage) : null;

                        if (result == null || result.Type != FindMessageElementResultType.NotFound)
                        {
                            return result;
                        }
                    }
                    else
                    {
                        foreach (var child in choice.Choices)
                        {
                            var result = FindMessageElement(child, messageElement, elementUsage, choiceUsage);

                            if (result.Type != FindMessageElementResultType.NotFound)
                            {
                                // Records the first branch that matched, fixing this choice to
                                // that branch for the remaining siblings.
                                choiceUsage.Add(choice, new ChoiceUsage(child, messageElement));
                                return result;
                            }
                        }
                    }
                }
            }
            else if (elementChild is Element)
            {
                var element = elementChild as Element;

                if (element.Name == messageElement.Name)
                {
                    if (elementUsage.ContainsKey(element))
                    {
                        var usage = elementUsage[element];

                        // E.g. with MaxOccurs 2 and Occurrence 2 the result is MaxOccursReached,
                        // and the count is not increased.
                        if (element.GetMaxOccursValue() > usage.Occurrence)
                        {
                            usage.MessageElements.Add(messageElement);
                            usage.Occurrence++;
                            return new FindMessageElementResult(element, FindMessageElementResultType.Valid);
                        }

                        return new FindMessageElementResult(element, FindMessageElementResultType.MaxOccursReached); ;
                    }

                    // The first match of an element starts its usage record.
                    elementUsage.Add(element, new ElementUsage(messageElement));
                    return new FindMessageElementResult(element, FindMessageElementResultType.Valid);
                }
            }

            return new FindMessageElementResult(FindMessageElementResultType.NotFound);
        }

        /// <summary>
        /// Lowers MinOccurs of elements and choices to the number of times they were used in this
        /// sibling list. For example, an element with MinOccurs 1 that never appeared becomes "0".
        /// For a choice inside a sequence, the count is the number of recorded branch uses. The
        /// method recurses only into choices that were used.
        /// </summary>
        private void CheckMinOccurence(ElementChild elementChild, Dictionary<Element, ElementUsage> elementUsage, Dictionary<Choice, ChoiceUsage> choiceUsage)
        {
            if (elementChild is Sequence)
            {
                var sequence = elementChild as Sequence;

                if (sequence.ContainsChild)
                {
                    foreach (var child in sequence.Children)
                    {
                        if (child is Element)
                        {
                            var element = child as Element;
                            var occurrence = elementUsage.ContainsKey(element) ? elementUsage[element].Occurrence : 0;

                            if (occurrence < element.GetMinOccursValue())
                            {
                                element.MinOccurs = occurrence.ToString();
                            }
                        }
                        else if (child is Choice)
                        {
                            var choice = child as Choice;
                            var occurrence = choiceUsage.ContainsKey(choice) ? choiceUsage[choice].ChoiceElements.Count : 0;

                            if (occurrence < choice.GetMinOccursValue())
                            {
                                choice.MinOccurs = occurrence.ToString();
                            }

                            if (choiceUsage.ContainsKey(choice))
                            {
                                CheckMinOccurence(choice, elementUsage, choiceUsage);
                            }
                        }
                    }
                }
            }
            else if (elementChild is Choice)
            {
                var choice = elementChild as Choice;

                // An unused choice is skipped here; its own minimum is handled where its parent
                // sequence lists it.
                if (choice.ContainsChoice && choiceUsage.ContainsKey(choice))
                {
                    var usage = choiceUsage[choice];

                    foreach (var child in choice.Choices)
                    {
                        if (child is Element)
                        {
                            var element = child as Element;
                            // Per-branch counts come from the usage entry whose Choice is this
                            // branch; a branch never taken counts as 0.
                            var choiceElementUsage = usage.ChoiceElements.FirstOrDefault(p => p.Choice == element);
                            var occurrence = choiceElementUsage != null ? choiceElementUsage.Occurrence : 0;

                            if (occurrence < element.GetMinOccursValue())
                            {
                                element.MinOccurs = occurrence.ToString();
                            }
                        }
                        else if (child is Choice)
                        {
                            var subChoice = child as Choice;
                            var choiceElementUsage = usage.ChoiceElements.FirstOrDefault(p => p.Choice == subChoice);
                            var occurrence = choiceElementUsage != null ? choiceElementUsage.Occurrence : 0;

                            if (occurrence < subChoice.GetMinOccursValue())
                            {
                                subChoice.MinOccurs = occurrence.ToString();
                            }

                            if (choiceUsage.ContainsKey(subChoice))
                            {
                                CheckMinOccurence(subChoice, elementUsage, choiceUsage);
                            }
                        }
                    }
                }
            }
        }
    }
}
