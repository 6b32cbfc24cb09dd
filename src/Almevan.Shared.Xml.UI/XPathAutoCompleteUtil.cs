/*
 * Fills a Telerik text box's suggest-mode autocomplete list with XPath candidates drawn from a
 * specification's schemas, and sizes its drop-down to fit. Grid cell editors are set up through
 * the CellEditorInitialized methods, which fill the list once and subscribe the caller's
 * ValueChanged handler. That handler is expected to call the matching ValueChanged method, which
 * refills the list on each edit. Standalone RadTextBoxControl instances use
 * ManageFieldTextBoxControlValueChanged, which reads Text instead of the editor Value. Every
 * refill clears the list first, so suggestions always reflect only the current text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Almevan.Shared.Xml.UI
{
    public static class XPathAutoCompleteUtil
    {
        /// <summary>
        /// Acts only when the active editor is a RadTextBoxControlEditor whose element is a
        /// RadTextBoxControlElement; any other editor is left untouched.
        /// </summary>
        public static void ManageFieldCellEditorInitialized(IInputEditor activeEditor, SpecificationDefinitionXml specificationDefinition, System.EventHandler textBoxControlEditorValueChangedEventHandler)
        {
            if (activeEditor is RadTextBoxControlEditor && ((RadTextBoxControlEditor)activeEditor).EditorElement is RadTextBoxControlElement)
            {
                var xpathEditor = (RadTextBoxControlEditor)activeEditor;
                var element = (RadTextBoxControlElement)xpathEditor.EditorElement;

                element.AutoCompleteMode = AutoCompleteMode.Suggest;
                PopulateFieldXPathAutoComplete(xpathEditor.Value, element.AutoCompleteItems, specificationDefinition);
                SetAutoCompleteDropDownSize(element.AutoCompleteDropDown, element.Size.Width, element.AutoCompleteItems.Count);

                // Removing the handler before adding it keeps exactly one subscription of this
                // delegate, even if the same editor instance is initialized more than once.
                xpathEditor.ValueChanged -= textBoxControlEditorValueChangedEventHandler;
                xpathEditor.ValueChanged += textBoxControlEditorValueChangedEventHandler;
            }
        }

        public static void ManageFieldTextBoxControlEditorValueChanged(object sender, SpecificationDefinitionXml specificationDefinition)
        {
            if (sender is RadTextBoxControlEditor && ((RadTextBoxControlEditor)sender).EditorElement is RadTextBoxControlElement)
            {
                var xpathEditor = (RadTextBoxControlEditor)sender;
                var element = (RadTextBoxControlElement)xpathEditor.EditorElement;

                PopulateFieldXPathAutoComplete(xpathEditor.Value, element.AutoCompleteItems, specificationDefinition);
                SetAutoCompleteDropDownSize(element.AutoCompleteDropDown, element.Size.Width, element.AutoCompleteItems.Count);
            }
        }

        /// <summary>
        /// Follows the same sequence as the field version, but fills the list through the data-type
        /// populate method.
        /// </summary>
        public static void ManageDataTypeCellEditorInitialized(IInputEditor activeEditor, SpecificationDefinitionXml specificationDefinition, System.EventHandler textBoxControlEditorValueChangedEventHandler)
        {
            if (activeEditor is RadTextBoxControlEditor && ((RadTextBoxControlEditor)activeEditor).EditorElement is RadTextBoxControlElement)
            {
                var datatypeXpathEditor = (RadTextBoxControlEditor)activeEditor;
                var element = (RadTextBoxControlElement)datatypeXpathEditor.EditorElement;

                element.AutoCompleteMode = AutoCompleteMode.Suggest;
                PopulateDataTypeXPathAutoComplete(datatypeXpathEditor.Value, element.AutoCompleteItems, specificationDefinition);
                SetAutoCompleteDropDownSize(element.AutoCompleteDropDown, element.Size.Width, element.AutoCompleteItems.Count);

                datatypeXpathEditor.ValueChanged -= textBoxControlEditorValueChangedEventHandler;
                datatypeXpathEditor.ValueChanged += textBoxControlEditorValueChangedEventHandler;
            }
        }

        public static void ManageDataTypeTextBoxControlEditorValueChanged(object sender, SpecificationDefinitionXml specificationDefinition)
        {
            if (sender is RadTextBoxControlEditor && ((RadTextBoxControlEditor)sender).EditorElement is RadTextBoxControlElement)
            {
                var datatypeXpathEditor = (RadTextBoxControlEditor)sender;
                var element = (RadTextBoxControlElement)datatypeXpathEditor.EditorElement;

                PopulateDataTypeXPathAutoComplete(datatypeXpathEditor.Value, element.AutoCompleteItems, specificationDefinition);
                SetAutoCompleteDropDownSize(element.AutoCompleteDropDown, element.Size.Width, element.AutoCompleteItems.Count);
            }
        }

        /// <summary>
        /// Reads the control's Text because a standalone RadTextBoxControl has no editor Value. The
        /// TextBoxElement null check guards the element access below.
        /// </summary>
        public static void ManageFieldTextBoxControlValueChanged(object sender, SpecificationDefinitionXml specificationDefinition)
        {
            if (sender is RadTextBoxControl && ((RadTextBoxControl)sender).TextBoxElement != null)
            {
                var xpathTextBoxControl = (RadTextBoxControl)sender;
                var element = xpathTextBoxControl.TextBoxElement;

                PopulateFieldXPathAutoComplete(xpathTextBoxControl.Text, element.AutoCompleteItems, specificationDefinition);
                SetAutoCompleteDropDownSize(element.AutoCompleteDropDown, element.Size.Width, element.AutoCompleteItems.Count);
            }
        }

        /// <summary>
        /// The height allows 18 pixels per item plus 2, so 5 suggestions give 5 * 18 + 2 = 92
        /// pixels; with zero items the drop-down is 2 pixels high. Drop-downs of any other type are
        /// not resized.
        /// </summary>
        public static void SetAutoCompleteDropDownSize(RadPopupControlBase dropDown, int width, int itemCount)
        {
            if (dropDown is RadTextBoxAutoCompleteDropDown)
            {
                var textBoxDropDown = (RadTextBoxAutoCompleteDropDown)dropDown;
                textBoxDropDown.SizingMode = SizingMode.None;
                textBoxDropDown.Size = new Size(width, itemCount * 18 + 2);
            }
        }

        private static void PopulateFieldXPathAutoComplete(object cellValue, RadListDataItemCollection autoCompleteItems, SpecificationDefinitionXml specificationDefinition)
        {
            List<string> xpathAutoCompleteEntries = new List<string>();
            string xpathFragment = cellValue as string;
            // Non-string values, including null, become an empty string. Splitting that yields one
            // segment, so the walk loop is skipped and every root is offered with its attributes
            // and direct children.
            if (!(cellValue is string))
                xpathFragment = string.Empty;

            autoCompleteItems.Clear();

            //Always use the first fragment if autoComplete is used directly from the root element.
            string[] xpathArray = xpathFragment.Split('/');
            foreach (var specificationSchemaReference in specificationDefinition.GetSpecificationSchemaWithRootElement())
            {
                if (specificationSchemaReference.SpecificationSchema != null && specificationSchemaReference.SpecificationSchema.ContainsRootElement)
                {
                    foreach (Element rootElement in specificationSchemaReference.SpecificationSchema.RootElements)
                    {
                        var parentElement = rootElement;
                        string parentName = rootElement.Name;

                        // The loop stops as soon as a segment has no matching child. parentElement
                        // then stays null and that root contributes nothing to the list.
                        for (int t = 1; t < xpathArray.Length - 1 && parentElement != null; t++)
                        {
                            parentElement = GetElementWithName(specificationSchemaReference.SpecificationSchema.GetElementChild(parentElement), xpathArray[t]);

                            if (parentElement != null)
                                parentName = string.Format("{0}/{1}", parentName, parentElement.Name);
                        }

                        if (parentElement != null)
                        {
                            xpathAutoCompleteEntries.Add(parentName);
                            AddAttributesToList(specificationSchemaReference.SpecificationSchema.GetAttributes(parentElement), parentName, ref xpathAutoCompleteEntries);
                            AddChildElementsToListRec(specificationSchemaReference.SpecificationSchema.GetElementChild(parentElement), parentName, ref xpathAutoCompleteEntries);
                        }
                    }
                }
            }

            autoCompleteItems.AddRange(xpathAutoCompleteEntries);
        }

        /// <summary>
        /// Searches depth-first through nested Sequence and Choice particles and returns the first
        /// Element whose Name equals elementName exactly (case-sensitive). Element group references
        /// are not searched, and a non-matching Element is not descended into, so only the children
        /// directly under the given particle can match.
        /// </summary>
        private static Element GetElementWithName(ElementChild baseElementChild, string elementName)
        {
            if (baseElementChild is Sequence)
            {
                var sequence = (Sequence)baseElementChild;
                if (sequence.ContainsChild)
                {
                    foreach (var child in sequence.Children)
                    {
                        Element element = GetElementWithName(child, elementName);
                        if (element != null)
                            return element;
                    }
                }
            }
            else if (baseElementChild is Choice)
            {
                var choice = (Choice)baseElementChild;
                if (choice.ContainsChoice)
                {
                    foreach (var child in choice.Choices)
                    {
                        Element element = GetElementWithName(child, elementName);
                        if (element != null)
                            return element;
                    }
                }
            }
            else if (baseElementChild is ElementGroupReference)
            {
                //Element Group Reference is not supported
            }
            else if (baseElementChild is Element)
            {
                var element = (Element)baseElementChild;
                if (element.Name == elementName)
                {
                    return element;
                }
            }

            return null;
        }

        private static void AddAttributesToList(List<Attribute> attributes, string parentName, ref List<string> results)
        {
            if (attributes != null)
            {
                results.AddRange(attributes.Select(entry => string.Format("{0}/@{1}", parentName, entry.Name)));
            }
        }

        /// <summary>
        /// Flattens nested Sequence and Choice particles but does not recurse into an Element's own
        /// children. Only one level of child names is added under parentName, in schema order.
        /// Duplicate names reached through different branches are all added.
        /// </summary>
        private static void AddChildElementsToListRec(ElementChild baseElementChild, string parentName, ref List<string> results)
        {
            if (baseElementChild is Sequence)
            {
                var sequence = (Sequence)baseElementChild;
                if (sequence.ContainsChild)
                {
                    foreach (var child in sequence.Children)
                    {
                        AddChildElementsToListRec(child, parentName, ref results);
                    }
                }
            }
            else if (baseElementChild is Choice)
            {
                var choice = (Choice)baseElementChild;
                if (choice.ContainsChoice)
                {
                    foreach (var child in choice.Choices)
                    {
                        AddChildElementsToListRec(child, parentName, ref results);
                    }
                }
            }
            else if (baseElementChild is ElementGroupReference)
            {
                //Element Group Reference is not supported
            }
            else if (baseElementChild is Element)
            {
                var element = (Element)baseElementChild;
                results.Add(string.Format("{0}/{1}", parentName, element.Name));
            }
        }


        /// <summary>
        /// The value is normalized the same way as in the field version, and the suggestion list is
        /// cleared before anything else.
        /// </summary>
        private static void PopulateDataTypeXPathAutoComplete(object cellValue, RadListDataItemCollection autoCompleteItems, SpecificationDefinitionXml specificationDefinition)
        {
            string xpathFragment = cellValue as string;
            if (!(cellValue is string))
                xpathFragment = string.Empty;

            autoCompleteItems.Clear();
        }
    }
}
