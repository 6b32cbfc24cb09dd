/*
 * Event data for one Schematron validation hit. It carries the schema, phase, pattern, rule, rule
 * entry and the XPath navigator of the checked node, and GetMessage builds readable text from the
 * pattern title and rule entry.
 */
using System;
using System.Xml.XPath;
using System.Text;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Resources;

namespace Almevan.Shared.Xml {
public class SchematronValidatorEventArgs : EventArgs {
    public SchematronValidatorEventArgs() { }

    public SchematronValidatorEventArgs(Schematron schematron, SchematronPhase phase, SchematronPattern pattern, SchematronRule rule, SchematronRuleEntry ruleEntry, XPathNavigator contextNode){
        Schematron = schematron;
        Phase = phase;
        Pattern = pattern;
        Rule = rule;
        RuleEntry = ruleEntry;
        ContextNode = contextNode;
    }

    public Schematron Schematron { get; set; }

    public SchematronPhase Phase { get; set; }

    public SchematronPattern Pattern { get; set; }

    public SchematronRule Rule { get; set; }

    public SchematronRuleEntry RuleEntry { get; set; }

    public XPathNavigator ContextNode { get; set; }

    #region "Methods"

    /// <summary>
    /// The pattern resource text is used as a format string with the title as its argument, and ":
    /// " plus the rule entry's message follows. With no title the result starts with ": ", and with
    /// neither part it is empty.
    /// </summary>
    public string GetMessage() {
        StringBuilder stringBuilder = new StringBuilder();

        if (Pattern != null && !string.IsNullOrEmpty(Pattern.Title)) {
            stringBuilder.AppendFormat(ResourceUtil.GetResource(Resource.ResourceManager, "lblXmlMessageValidationError_PatternTitle"), Pattern.Title);
        }

        if (RuleEntry != null) {
            stringBuilder.AppendFormat(": {0}", RuleEntry.GetMessage());
        }

        return stringBuilder.ToString();
    }
        #endregion
    }

}
