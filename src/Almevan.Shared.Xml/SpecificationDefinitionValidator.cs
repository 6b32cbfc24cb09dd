/*
 * Checks an XML file on disk against a specification definition in two passes: first against XML
 * schemas generated from the definition, then against each Schematron rule set it carries. Each
 * failure either goes into a caller-supplied error list or, when no list is given, is raised
 * through one of three events; the schema-structure and schema-validation routes throw instead
 * when nobody subscribes. The pass/fail flag and the list live in fields so the
 * XmlDocument.Validate callback can reach them, so concurrent Validate calls on one instance would
 * share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace Almevan.Shared.Xml
{
    public class SpecificationDefinitionValidator
    {
        /// <summary>
        /// Reset to true on each Validate call; any reported failure, from either pass or the
        /// schema callback, sets it false.
        /// </summary>
        private bool _validationResult;
        /// <summary>
        /// The caller's list, kept for the schema callback; null means failures are routed to the
        /// events.
        /// </summary>
        private List<XmlMessageValidationError> _errors;

        public event EventHandler<SchemaStructureErrorEventArgs> SchemaStructureError;
        public event EventHandler<ValidationEventArgs> SchemaValidationError;
        public event EventHandler<SchematronValidatorEventArgs> SchematronValidationError;

        public bool Validate(string pathSource, SpecificationDefinitionXml specificationDefinition)
        {
            List<XmlMessageValidationError> errors = null;
            return Validate(pathSource, specificationDefinition, ref errors);
        }

        public bool Validate(string pathSource, SpecificationDefinitionXml specificationDefinition, ref List<XmlMessageValidationError> errors)
        {
            _validationResult = true;
            _errors = errors;

            // With no path, a missing file or no definition, nothing is checked and true is
            // returned.
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource) && specificationDefinition != null)
            {
                var xmlSchemaReferences = XmlSchemaWriter.WriteHL7Schema(specificationDefinition);

                if (xmlSchemaReferences.Count > 0)
                {
                    try
                    {
                        var xmlSchemaSet = new XmlSchemaSet();
                        // A schema the set rejects is dropped without notice and the rest are
                        // still used; if none were accepted, the schema pass is skipped.
                        foreach (var xmlSchemaReference in xmlSchemaReferences)
                        {
                            try
                            {
                                xmlSchemaSet.Add(xmlSchemaReference.XmlSchema);
                            }
                            catch
                            {
                                // ignored
                            }
                        }

                        if (xmlSchemaSet.Count > 0)
                        {
                            using (var xmlReader = XmlReader.Create(pathSource))
                            {
                                var xmlDocument = new XmlDocument { Schemas = xmlSchemaSet };
                                xmlDocument.Load(xmlReader);
                                // Schema problems go to the handler below rather than being thrown
                                // by Validate; the handler itself rethrows when there is no list
                                // and no SchemaValidationError subscriber.
                                xmlDocument.Validate(XmlReader_ValidationEventHandler);
                            }
                        }
                    }
                    catch (XmlSchemaValidationException xmlSchemaValidationException)
                    {
                        // Reached when a schema validation exception escapes, including one
                        // rethrown by the handler if it is of this type; schema checking stops
                        // there. Other exceptions, such as XmlException on malformed input, are
                        // not caught and reach the caller.
                        var ea = new SchemaStructureErrorEventArgs(xmlSchemaValidationException, xmlSchemaValidationException.Message);

                        if (errors != null)
                        {
                            errors.Add(new XmlMessageValidationError(ea));
                        }
                        else
                        {
                            OnSchemaStructureError(this, ea);
                        }

                        _validationResult = false;
                    }
                }

                // The Schematron pass runs whatever the schema pass found, and also when no
                // schemas were produced.
                if (specificationDefinition.SchematronLibrary.ContainsSchematron)
                {
                    foreach (var schematron in specificationDefinition.SchematronLibrary.Schematrons)
                    {
                        var xmlDocument = new XmlDocument();
                        // The file is loaded afresh for each schematron, so each rule set works on
                        // its own document.
                        xmlDocument.Load(pathSource);

                        var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                        // The xsi prefix is always bound and a schematron may bind one more; a
                        // rule context or test using any other prefix makes Select or Evaluate
                        // throw.
                        namespaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                        if (schematron.Namespace != null)
                        {
                            namespaceManager.AddNamespace(schematron.Namespace.Prefix, schematron.Namespace.Uri);
                        }

                        var xPathNavigator = xmlDocument.CreateNavigator();

                        foreach (var phase in schematron.Phases)
                        {
                            foreach (var pattern in phase.Patterns)
                            {
                                // Holds nodes already claimed by a rule in this pattern so that,
                                // as Schematron requires, only the first rule whose context
                                // matches a node tests it; it is reset for each pattern.
                                var processed = new HashSet<XPathNavigator>();

                                if (pattern.ContainsParam)
                                {
                                    foreach (var param in pattern.Params)
                                    {
                                        if (!string.IsNullOrEmpty(param.Name))
                                        {
                                            xPathNavigator.MoveToRoot();
                                            param.GetNormalizedValue();
                                        }
                                    }
                                }

                                foreach (var rule in pattern.Rules)
                                {
                                    // Rewinding first makes each rule context evaluate from the
                                    // document root, whatever earlier steps moved the navigator
                                    // to.
                                    xPathNavigator.MoveToRoot();
                                    var normalizedContext = rule.GetNormalizedContext();
                                    var xPathNodeIterator = xPathNavigator.Select(normalizedContext, namespaceManager);
                                    var newXPathNavigators = new List<XPathNavigator>();

                                    while(xPathNodeIterator.MoveNext())
                                    {
                                        // Clone is needed because the iterator's Current navigator
                                        // is repositioned by MoveNext; without it each stored
                                        // entry would end up on the last node.
                                        var newXPathNavigator = xPathNodeIterator.Current.Clone();

                                        // Compared by IsSamePosition against each navigator
                                        // already in the set, since separate clones of one node
                                        // are distinct objects.
                                        if (!processed.Any(p => p.IsSamePosition(newXPathNavigator)))
                                        {
                                            newXPathNavigators.Add(newXPathNavigator);
                                            processed.Add(newXPathNavigator);
                                        }
                                    }

                                    if (newXPathNavigators.Count > 0)
                                    {
                                        // Entries form the outer loop, so errors are grouped per
                                        // entry and, within it, follow the order Select returned
                                        // the nodes.
                                        foreach (var ruleEntry in rule.Entries)
                                        {
                                            foreach (var newXPathNavigator in newXPathNavigators)
                                            {
                                                if (rule.ContainsLet)
                                                {
                                                    foreach (var let in rule.Lets)
                                                    {
                                                        if (!string.IsNullOrEmpty(let.Name))
                                                        {
                                                            xPathNavigator.MoveToRoot();
                                                            let.GetNormalizedValue();
                                                        }
                                                    }
                                                }

                                                // Entries with no test, or the bare context test
                                                // ".", are not evaluated.
                                                if (!string.IsNullOrEmpty(ruleEntry.Test) && ruleEntry.Test != ".")
                                                {
                                                    var normalizedTest = ruleEntry.GetNormalizedTest();

                                                    // False means the assert failed or the report fired
                                                    // for this node; one error is recorded per failing
                                                    // node and entry.
                                                    if (!EvaluateAssertAndReport(newXPathNavigator, normalizedTest, ruleEntry.Type, namespaceManager))
                                                    {
                                                        var ea = new SchematronValidatorEventArgs(schematron, phase, pattern, rule, ruleEntry, newXPathNavigator);

                                                        if (errors != null)
                                                        {
                                                            errors.Add(new XmlMessageValidationError(ea));
                                                        }
                                                        else
                                                        {
                                                            // With no subscriber this failure is dropped
                                                            // silently, though the overall result still becomes
                                                            // false.
                                                            OnSchematronValidationError(this, ea);
                                                        }

                                                        _validationResult = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return _validationResult;
        }

        /// <summary>
        /// Called by XmlDocument.Validate for each schema problem; whatever the severity, including
        /// warnings, the result becomes false.
        /// </summary>
        public void XmlReader_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (_errors != null)
            {
                _errors.Add(new XmlMessageValidationError(e));
            }
            else
            {
                OnSchemaValidationError(this, e);
            }

            _validationResult = false;
        }

        /// <summary>
        /// With no subscriber the exception is rethrown from inside the catch block, so it ends
        /// Validate.
        /// </summary>
        protected void OnSchemaStructureError(object sender, SchemaStructureErrorEventArgs e)
        {
            if (SchemaStructureError != null)
            {
                SchemaStructureError(sender, e);
            }
            else
            {
                throw e.Exception;
            }
        }

        protected void OnSchemaValidationError(object sender, ValidationEventArgs e)
        {
            if (SchemaValidationError != null)
            {
                SchemaValidationError(sender, e);
            }
            else
            {
                throw e.Exception;
            }
        }

        protected void OnSchematronValidationError(object sender, SchematronValidatorEventArgs e)
        {
            if (SchematronValidationError != null)
            {
                SchematronValidationError(sender, e);
            }
        }

        /// <summary>
        /// Returns true when the node passes. For a boolean test an assert passes on true and a
        /// report on false: count(x) &gt; 0 giving true passes an Assert and fails a Report. An
        /// empty node set fails an assert and passes a report; a non-empty node set, number or
        /// string passes an assert and fails a report.
        /// </summary>
        private static bool EvaluateAssertAndReport(XPathNavigator xPathNavigator, string test, SchematronRuleEntryType type, XmlNamespaceManager namespaceManager)
        {
            // Compile is used only to learn the result type; Evaluate runs the test with the
            // navigator's current node as context and the namespace bindings.
            var expression = xPathNavigator.Compile(test);
            var result = xPathNavigator.Evaluate(test, namespaceManager);

            if (expression.ReturnType == XPathResultType.Boolean)
            {
                return (bool)result == (type == SchematronRuleEntryType.Assert);
            }

            if (expression.ReturnType == XPathResultType.NodeSet)
            {
                if ((result as XPathNodeIterator).Count == 0)
                {
                    return type != SchematronRuleEntryType.Assert;
                }
            }

            return type == SchematronRuleEntryType.Assert;
        }

        /// <summary>
        /// Renders an XPath result as text: booleans as True or False, numbers truncated toward
        /// zero (2.7 gives "2", -2.7 gives "-2"), strings unchanged, a non-empty node set as
        /// "Node", and anything else, including an empty node set, as an empty string.
        /// </summary>
        private static string EvaluateExpression(XPathNavigator xPathNavigator, string expression, XmlNamespaceManager namespaceManager)
        {
            var exp = xPathNavigator.Compile(expression);
            var result = xPathNavigator.Evaluate(expression, namespaceManager);

            if (exp.ReturnType == XPathResultType.Boolean)
            {
                return ((bool)result).ToString();
            }

            if (exp.ReturnType == XPathResultType.Number)
            {
                return ((int)(double)result).ToString();
            }

            if (exp.ReturnType == XPathResultType.String)
            {
                return result as string;
            }

            if (exp.ReturnType == XPathResultType.NodeSet)
            {
                if ((result as XPathNodeIterator).Count > 0)
                {
                    return "Node";
                }
            }

            return string.Empty;
        }
    }
}
